namespace ELNOVAN.Common.NovaPrivateService {
    using System.Runtime.Serialization;
    
    
    /// <summary>
    /// A hardware tokens known to NOVA.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="HwTokenDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts"
        )]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum HwTokenDTO : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ClxSentinel = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ZkbIdentyKey = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UbsAccessKey = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EIdentity = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RsaKey = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cardreader = 5,
    }
    
    /// <summary>
    /// Level of confidentiality
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="CredentialLevelDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts"
        )]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum CredentialLevelDTO : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        All = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoPassword = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoCredentials = 2,
    }
    
    /// <summary>
    /// FTX State of new FTX procedure instance.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ExecStateDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts"
        )]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum ExecStateDTO : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        New = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RunAttended = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RunUnattended = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WaitInput = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Done = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failed = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SessionIdle = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ContinueSession = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        EndSession = 8,
    }
    
    /// <summary>
    /// The intended usage of a file
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="FilePurposeDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Ftx.DataContracts"
        )]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public enum FilePurposeDTO : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Internal = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Log = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Data = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Admin = 4,
    }
}
