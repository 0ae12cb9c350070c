namespace ELNOVAN.Common.NovaPrivateService {
    /// <summary>
    /// Defines the initial state (5 possibilities).
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="InitStateDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public enum InitStateDTO {
        
        /// <summary>
        /// Initialization has successfully be executed.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ok = 0,
        
        /// <summary>
        /// Initialization has failed.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failed = 1,
        
        /// <summary>
        /// Initialization should be executed.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 2,
        
        /// <summary>
        /// Initialization is not done within this session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotApplicable = 3,
        
        /// <summary>
        /// Initialization was partially successful (at least one init was sucessful, others have failed).
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Partial = 4,

        
        // Names used by the bank contract wizard: Ok is complete, Partial is initialised with one or both
        
        // letters still to confirm
        
        Ready = Ok,
        
        State1InitAck = Partial,
        
        State2InitAck = Partial
        
    }
    
    /// <summary>
    /// Defines the different types of job states.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="JobStates", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Scheduler.Service.DataContrac" +
        "ts.Enums")]
    public enum JobStates {
        
        /// <summary>
        /// New session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        New = 0,
        
        /// <summary>
        /// Successfully finished.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Finished = 1,
        
        /// <summary>
        /// Pending on service to execute the script.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Pending = 2,
        
        /// <summary>
        /// Session is running in unattended mode.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RunUnattended = 7,
        
        /// <summary>
        /// Session is running.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RunAttended = 3,
        
        /// <summary>
        /// Session is stopped.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Stopped = 4,
        
        /// <summary>
        /// Session needs input from client.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NeedsInput = 5,
        
        /// <summary>
        /// Session is waiting for the waiting period to end after the task has been finished or waiting for the interrupted task to be repeated, but the session is closed.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionIdle = 6,

        
        // Names used by the payment transmission
        
        Ended = Finished,
        
        WaitForInput = NeedsInput
        
    }
    
    /// <summary>
    /// Defines the different types of session groups.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SessionGroupDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public enum SessionGroupDTO {
        
        /// <summary>
        /// Incoming AccountData session group.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InAccountData = 0,
        
        /// <summary>
        /// Incoming protocol session group.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InProtocol = 1,
        
        /// <summary>
        /// Incoming collection data session group.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InCollectionData = 2,
        
        /// <summary>
        /// Incoming EDoc session group.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEDoc = 3,
        
        /// <summary>
        /// Incoming exchange rates session group.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InExchangeRates = 4,
        
        /// <summary>
        /// Incoming MT3xx session group.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMT3xx = 5,
        
        /// <summary>
        /// Incoming MT5xx session group.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMT5xx = 6,
        
        /// <summary>
        /// Incoming MT900/910 session group.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMT900910 = 7,
        
        /// <summary>
        /// Incoming other session group.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InOther = 8,
        
        /// <summary>
        /// Outgoing payment session group.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutPayment = 9,
        
        /// <summary>
        /// Outgoing direct debit session group.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutDebitDirect = 10,
        
        /// <summary>
        /// Outgoing other session group.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutOther = 11,
        
        /// <summary>
        /// Session group can not be determined.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Other = 12,
    }
    
    /// <summary>
    /// Defines session type code.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SessionTypeDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts")]
    public enum SessionTypeDTO {
        
        /// <summary>
        /// Outgoing DTA session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutDta = 100,
        
        /// <summary>
        /// Outgoing MT10x session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutMt10X = 101,

        /// <summary>
        /// Outgoing Ezag session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEzag = 102,
        
        /// <summary>
        /// Outgoing Direct debit file session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutDdPf = 103,
        
        /// <summary>
        /// Outgoing LSV session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutLsv = 105,
        
        /// <summary>
        /// Outgoing free format session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutFrei = 110,

        /// <summary>
        /// Outgoing DTA EIL session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutDtaEil = 111,

        /// <summary>
        /// Outgoing Ezag prio session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEzagPrio = 112,
        
        /// <summary>
        /// Outgoing Ezag express session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEzagExp = 113,
        
        /// <summary>
        /// Outgoing DTA session (without advisory).
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutDtaOhne = 114,
        
        /// <summary>
        /// Outgoing dispo session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutDtaDispo = 115,
        
        /// <summary>
        /// Outgoing wage session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEzagLohn = 116,

        /// <summary>
        /// Outgoing wage express session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEzagLohnExp = 117,
        
        /// <summary>
        /// Outgoing single payment DTA session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutDtaEinzel = 118,

        /// <summary>
        /// Outgoing single payment DTA EIL session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutDtaEinzelEil = 119,
        
        /// <summary>
        /// Outgoing DTA session (test).
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutDtaTest = 120,

        /// <summary>
        /// Outgoing Ezag session (test).
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEzagTest = 122,

        /// <summary>
        /// Outgoing P008 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutP008 = 128,
        
        /// <summary>
        /// Outgoing P001 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutP001 = 130,
        
        /// <summary>
        /// Outgoing Direct debit file session (test).
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutDdPfTest = 133,
        
        /// <summary>
        /// Outgoing GT836 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutGt836 = 141,
        
        /// <summary>
        /// Outgoing MtD10 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutMtD10 = 142,
        
        /// <summary>
        /// Incoming MT940 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt940 = 200,
        
        /// <summary>
        /// Incoming ESR session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEsr = 201,
        
        /// <summary>
        /// Incoming direct debit session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InDdPf = 203,
        
        /// <summary>
        /// Incoming MT571 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt571 = 204,
        
        /// <summary>
        /// Incoming Euro-ESR session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEuroEsr = 205,
        
        /// <summary>
        /// Incoming direct debit advice session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InAvisPf = 207,

        /// <summary>
        /// Incoming free format session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InFrei = 210,

        /// <summary>
        /// Incoming exchange rates session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InExch = 211,

        /// <summary>
        /// Incoming Euro-ESR2 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEuroEsr2 = 215,

        /// <summary>
        /// Incoming DTA-PTK (advisory) session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InDtaPtk = 216,

        /// <summary>
        /// Incoming IPI (investment program information) session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InIpi = 217,

        /// <summary>
        /// Incoming MT942 intra-day session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt942Intra = 218,
        
        /// <summary>
        /// Incoming account information session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InKtoXml = 219,
        
        /// <summary>
        /// Incoming MT942 VM session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt942Vm = 220,

        /// <summary>
        /// Incoming electronic documents session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEDoc = 221,

        /// <summary>
        /// Incoming xml direct debit session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InLsvXml = 222,
        
        /// <summary>
        /// Incoming MT messages session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMtXxx = 223,
        
        /// <summary>
        /// Incoming XML document session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InXmlDoc = 224,

        /// <summary>
        /// Incoming MT513 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt513 = 228,
        
        /// <summary>
        /// Incoming MT515 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt515 = 229,
        
        /// <summary>
        /// Incoming MT535 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt535 = 230,
        
        /// <summary>
        /// Incoming MT536 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt536 = 231,
        
        /// <summary>
        /// Incoming MT537 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt537 = 232,
        
        /// <summary>
        /// Incoming MT940 multi session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt940Multi = 233,
        
        /// <summary>
        /// Incoming MT942 multi session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt942Multi = 234,
        
        /// <summary>
        /// Incoming REC:BLE format (private session type)
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InRecBle = 235,
        
        /// <summary>
        /// Incoming DocOverview (private session type)
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InDocOv = 236,
        
        /// <summary>
        /// Incoming document session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InSendFiles = 237,
        
        /// <summary>
        /// Incoming mail messages (private session type).
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMailMsgs = 238,
        
        /// <summary>
        /// Incoming protocol multiple data session (private session type).
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InProtMulti = 239,
        
        /// <summary>
        /// Incoming xml direct debit session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InIpILsvXml = 240,
        
        /// <summary>
        /// Incoming P002 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InP002 = 241,
        
        /// <summary>
        /// Incoming EInv session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEInv = 242,
        
        /// <summary>
        /// Incoming C053 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InC053 = 243,
        
        /// <summary>
        /// Incoming C054 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InC054 = 244,
        
        /// <summary>
        /// Incoming message session of bank documents.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InBankdocCat = 245,
        
        /// <summary>
        /// Incoming message session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMsgs = 246,
        
        /// <summary>
        /// Incoming C052 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InC052 = 247,
        
        /// <summary>
        /// Incoming LSV+ESR session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InLsvPlusEsr = 248,
        
        /// <summary>
        /// Incoming MT566 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt566 = 249,
        
        /// <summary>
        /// Incoming MT320 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt320 = 250,
        
        /// <summary>
        /// Incoming ACK session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InAck = 251,
        
        /// <summary>
        /// Incoming MT330 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt330 = 252,
        
        /// <summary>
        /// Incoming MT350 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt350 = 253,
        
        /// <summary>
        /// Incoming MT590 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt590 = 254,
        
        /// <summary>
        /// Incoming MT900 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt900 = 255,
        
        /// <summary>
        /// Incoming MT910 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt910 = 256,
        
        /// <summary>
        /// Incoming MT300 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InMt300 = 257,

        /// <summary>
        /// Incoming ShipListWithNumber session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InShipList = 300,

        /// <summary>
        /// Incoming Bill session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InBill = 301,

        /// <summary>
        /// Outgoing Bill session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutBill = 400,

        /// <summary>
        /// Incoming HPD session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEbicsHPD = 500,

        /// <summary>
        /// Incoming HTD session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEbicsHTD = 501,

        /// <summary>
        /// Incoming HKD session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEbicsHKD = 502,

        /// <summary>
        /// Incoming HAA session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEbicsHAA = 503,

        /// <summary>
        /// Incoming HEV session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEbicsHEV = 504,

        /// <summary>
        /// Incoming HAC session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEbicsHAC = 505,

        /// <summary>
        /// Incoming PTK session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEbicsPTK = 506,

        /// <summary>
        /// Incoming HVU session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEbicsHVU = 507,

        /// <summary>
        /// Incoming HVZ session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEbicsHVZ = 508,

        /// <summary>
        /// Incoming HVD session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEbicsHVD = 509,

        /// <summary>
        /// Incoming HVT session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEbicsHVT = 510,

        /// <summary>
        /// Incoming BKA session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEbicsBKA = 511,

        /// <summary>
        /// Incoming AOT session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InEbicsAOT = 520,

        /// <summary>
        /// Outgoing HVE session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsHVE = 600,

        /// <summary>
        /// Outgoing HVS session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsHVS = 601,

        /// <summary>
        /// Outgoing PUB session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsPUB = 602,

        /// <summary>
        /// Outgoing HCS session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsHCS = 603,
        
        /// <summary>
        /// Outgoing CCC session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsCCC = 605,

        /// <summary>
        /// Outgoing CCM session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsCCM = 606,

        /// <summary>
        /// Outgoing CCT session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsCCT = 607,

        /// <summary>
        /// Outgoing CCU session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsCCU = 608,

        /// <summary>
        /// Outgoing DTE session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsDTE = 609,

        /// <summary>
        /// Outgoing C1C session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsC1C = 610,

        /// <summary>
        /// Outgoing C2C session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsC2C = 611,

        /// <summary>
        /// Outgoing CDB session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsCDB = 612,

        /// <summary>
        /// Outgoing CDC session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsCDC = 613,

        /// <summary>
        /// Outgoing CD1 session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsCD1 = 614,

        /// <summary>
        /// Outgoing CDD session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsCDD = 615,

        /// <summary>
        /// Outgoing AZV session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsAZV = 616,

        /// <summary>
        /// Outgoing XSA session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsXSA = 617,

        /// <summary>
        /// Outgoing HSA session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsHSA = 618,

        /// <summary>
        /// Outgoing XVE session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsXVE = 619,

        /// <summary>
        /// Outgoing AOT session.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutEbicsAOT = 620,
        
        /// <summary>
        /// Special session for password change
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        XPwdCh = 904,
        
        /// <summary>
        /// Special session for locking/unlocking FTX functionality at the bank server
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        XCtrLock = 906,
        
        /// <summary>
        /// Special session for client upload initialization
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        XInitUpld = 910,
        
        /// <summary>
        /// Special session for client download initialization
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        XInitDnld = 920,
        
        /// <summary>
        /// Special session for initialization
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        XInit = 950,
        
        /// <summary>
        /// Session listing the accounts of a contract
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Account_list = 960,
    }
}
