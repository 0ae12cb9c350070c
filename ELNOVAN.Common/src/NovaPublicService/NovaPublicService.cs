namespace ELNOVAN.Common.NovaPublicService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://melbetra.com/services/Nova/", ConfigurationName="NovaPublicService.INovaAccessPublicService")]
    public interface INovaAccessPublicService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melbetra.com/services/Nova/INovaAccessPublicService/ExistsLoginDomain", ReplyAction="http://melbetra.com/services/Nova/INovaAccessPublicService/ExistsLoginDomainResp" +
            "onse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPublicService.ServiceExceptionDTO), Action="http://melbetra.com/services/Nova/INovaAccessPublicService/ExistsLoginDomainServiceEx" +
            "ceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        bool ExistsLoginDomain(string domainName, string adminDomain, string adminUser, string adminPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melbetra.com/services/Nova/INovaAccessPublicService/ExistsLoginDomain", ReplyAction="http://melbetra.com/services/Nova/INovaAccessPublicService/ExistsLoginDomainResp" +
            "onse")]
        System.Threading.Tasks.Task<bool> ExistsLoginDomainAsync(string domainName, string adminDomain, string adminUser, string adminPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melbetra.com/services/Nova/INovaAccessPublicService/CreateDomain", ReplyAction="http://melbetra.com/services/Nova/INovaAccessPublicService/CreateDomainResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPublicService.ServiceExceptionDTO), Action="http://melbetra.com/services/Nova/INovaAccessPublicService/CreateDomainServiceException" +
            "DTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        System.Guid CreateDomain(string licenseKey, string adminDomain, string adminUser, string adminPass, string domainName, string domainPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melbetra.com/services/Nova/INovaAccessPublicService/CreateDomain", ReplyAction="http://melbetra.com/services/Nova/INovaAccessPublicService/CreateDomainResponse")]
        System.Threading.Tasks.Task<System.Guid> CreateDomainAsync(string licenseKey, string adminDomain, string adminUser, string adminPass, string domainName, string domainPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melbetra.com/services/Nova/INovaAccessPublicService/CreateDomainWithUser", ReplyAction="http://melbetra.com/services/Nova/INovaAccessPublicService/CreateDomainWithUserResp" +
            "onse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPublicService.ServiceExceptionDTO), Action="http://melbetra.com/services/Nova/INovaAccessPublicService/CreateDomainWithUserServic" +
            "eExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        System.Guid CreateDomainWithUser(string licenseKey, string adminDomain, string adminUser, string adminPass, string domainName, string domainUser, string domainPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melbetra.com/services/Nova/INovaAccessPublicService/CreateDomainWithUser", ReplyAction="http://melbetra.com/services/Nova/INovaAccessPublicService/CreateDomainWithUserResp" +
            "onse")]
        System.Threading.Tasks.Task<System.Guid> CreateDomainWithUserAsync(string licenseKey, string adminDomain, string adminUser, string adminPass, string domainName, string domainUser, string domainPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melbetra.com/services/Nova/INovaAccessPublicService/GetDomainRegistrationSta" +
            "te", ReplyAction="http://melbetra.com/services/Nova/INovaAccessPublicService/GetDomainRegistrationSta" +
            "teResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPublicService.ServiceExceptionDTO), Action="http://melbetra.com/services/Nova/INovaAccessPublicService/GetDomainRegistrationSta" +
            "teServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPublicService.LoginDomainRegistrationDTO GetDomainRegistrationState(System.Guid regId, string adminDomain, string adminUser, string adminPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melbetra.com/services/Nova/INovaAccessPublicService/GetDomainRegistrationSta" +
            "te", ReplyAction="http://melbetra.com/services/Nova/INovaAccessPublicService/GetDomainRegistrationSta" +
            "teResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPublicService.LoginDomainRegistrationDTO> GetDomainRegistrationStateAsync(System.Guid regId, string adminDomain, string adminUser, string adminPass);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melbetra.com/services/Nova/INovaAccessPublicService/DeleteDomain", ReplyAction="http://melbetra.com/services/Nova/INovaAccessPublicService/DeleteDomainRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPublicService.ServiceExceptionDTO), Action="http://melbetra.com/services/Nova/INovaAccessPublicService/DeleteDomainServiceExceptio" +
            "nDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void DeleteDomain(string adminDomain, string adminUser, string adminPass, string domainName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melbetra.com/services/Nova/INovaAccessPublicService/DeleteDomain", ReplyAction="http://melbetra.com/services/Nova/INovaAccessPublicService/DeleteDomainRespo" +
            "nse")]
        System.Threading.Tasks.Task DeleteDomainAsync(string adminDomain, string adminUser, string adminPass, string domainName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melbetra.com/services/Nova/INovaAccessPublicService/Login", ReplyAction="http://melbetra.com/services/Nova/INovaAccessPublicService/LoginResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPublicService.ServiceExceptionDTO), Action="http://melbetra.com/services/Nova/INovaAccessPublicService/LoginServiceExceptionDTOFa" +
            "ult", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        string Login(string domainName, string password, System.Nullable<System.Guid> mandatorId, string culture);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melbetra.com/services/Nova/INovaAccessPublicService/Login", ReplyAction="http://melbetra.com/services/Nova/INovaAccessPublicService/LoginResponse")]
        System.Threading.Tasks.Task<string> LoginAsync(string domainName, string password, System.Nullable<System.Guid> mandatorId, string culture);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melbetra.com/services/Nova/INovaAccessPublicService/LoginWithUser", ReplyAction="http://melbetra.com/services/Nova/INovaAccessPublicService/LoginWithUserResp" +
            "onse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPublicService.ServiceExceptionDTO), Action="http://melbetra.com/services/Nova/INovaAccessPublicService/LoginWithUserServiceExcep" +
            "tionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        string LoginWithUser(string domainName, string userName, string password, System.Nullable<System.Guid> mandatorId, string culture);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://melbetra.com/services/Nova/INovaAccessPublicService/LoginWithUser", ReplyAction="http://melbetra.com/services/Nova/INovaAccessPublicService/LoginWithUserResp" +
            "onse")]
        System.Threading.Tasks.Task<string> LoginWithUserAsync(string domainName, string userName, string password, System.Nullable<System.Guid> mandatorId, string culture);
    }
    
    /// <summary>
    /// Defines the process state of the import/export process.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProcessState", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.Constants")]
    public enum ProcessState {
        
        /// <summary>
        /// Defines the status of a new process to do.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ToDo = 0,
        
        /// <summary>
        /// Defines the status of a process in working state.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Working = 1,
        
        /// <summary>
        /// Defines the status of the process in succeeded state.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Succeeded = 2,
        
        /// <summary>
        /// Defines the status of the process in failed state.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failed = 3,
        
        /// <summary>
        /// Defines the status of the sessions that belongs to a previous process that after that are inactive.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inactive = 4,
    }
}
