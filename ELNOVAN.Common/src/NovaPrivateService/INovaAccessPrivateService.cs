namespace ELNOVAN.Common.NovaPrivateService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://crealogix.com/services/Nova/", ConfigurationName="NovaPrivateService.INovaAccessPrivateService")]
    public interface INovaAccessPrivateService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPermissions/GetAllowedMethods", ReplyAction="http://tempuri.org/IPermissions/GetAllowedMethodsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://tempuri.org/IPermissions/GetAllowedMethodsServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.GetAllowedMethodsResponse GetAllowedMethods(ELNOVAN.Common.NovaPrivateService.GetAllowedMethodsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IPermissions/GetAllowedMethods", ReplyAction="http://tempuri.org/IPermissions/GetAllowedMethodsResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GetAllowedMethodsResponse> GetAllowedMethodsAsync(ELNOVAN.Common.NovaPrivateService.GetAllowedMethodsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessBaseService/StartUploadFile", ReplyAction="http://crealogix.com/services/Nova/INovaAccessBaseService/StartUploadFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessBaseService/StartUploadFileServ" +
            "iceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        System.Guid StartUploadFile(string name, string path, bool secure, byte[] data, int dataLen);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessBaseService/StartUploadFile", ReplyAction="http://crealogix.com/services/Nova/INovaAccessBaseService/StartUploadFileResponse")]
        System.Threading.Tasks.Task<System.Guid> StartUploadFileAsync(string name, string path, bool secure, byte[] data, int dataLen);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessBaseService/ContinueUploadFile", ReplyAction="http://crealogix.com/services/Nova/INovaAccessBaseService/ContinueUploadFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessBaseService/ContinueUploadFileServ" +
            "iceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void ContinueUploadFile(System.Guid fileId, byte[] data, int dataLen);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessBaseService/ContinueUploadFile", ReplyAction="http://crealogix.com/services/Nova/INovaAccessBaseService/ContinueUploadFileResponse")]
        System.Threading.Tasks.Task ContinueUploadFileAsync(System.Guid fileId, byte[] data, int dataLen);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessBaseService/DownloadFile", ReplyAction="http://crealogix.com/services/Nova/INovaAccessBaseService/DownloadFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessBaseService/DownloadFileService" +
            "ExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        byte[] DownloadFile(System.Guid fileId, int start, int take);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessBaseService/DownloadFile", ReplyAction="http://crealogix.com/services/Nova/INovaAccessBaseService/DownloadFileResponse")]
        System.Threading.Tasks.Task<byte[]> DownloadFileAsync(System.Guid fileId, int start, int take);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessBaseService/DeleteFile", ReplyAction="http://crealogix.com/services/Nova/INovaAccessBaseService/DeleteFileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessBaseService/DeleteFileServiceE" +
            "xceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void DeleteFile(System.Guid fileId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessBaseService/DeleteFile", ReplyAction="http://crealogix.com/services/Nova/INovaAccessBaseService/DeleteFileResponse")]
        System.Threading.Tasks.Task DeleteFileAsync(System.Guid fileId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/Logout", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/LogoutResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/LogoutServiceExceptio" +
            "nDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void Logout();

        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/Logout", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/LogoutResponse")]
        System.Threading.Tasks.Task LogoutAsync();

        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ChangePassword", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ChangePasswordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ChangePasswordServic" +
            "eExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        bool ChangePassword(string oldPassword, string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ChangePassword", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ChangePasswordResponse")]
        System.Threading.Tasks.Task<bool> ChangePasswordAsync(string oldPassword, string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetMandatorList", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetMandatorListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetMandatorListServi" +
            "ceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.GenericListResult_MandatorDTO GetMandatorList(int skip, int take);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetMandatorList", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetMandatorListResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GenericListResult_MandatorDTO> GetMandatorListAsync(int skip, int take);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetMandator", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetMandatorResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetMandatorServiceExce" +
            "ptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.MandatorDTO GetMandator(System.Guid mandatorId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetMandator", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetMandatorResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.MandatorDTO> GetMandatorAsync(System.Guid mandatorId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateMandator", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateMandatorResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateMandatorServiceEx" +
            "ceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.MandatorDTO CreateMandator(ELNOVAN.Common.NovaPrivateService.MandatorDTO m, bool switchTo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateMandator", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateMandatorResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.MandatorDTO> CreateMandatorAsync(ELNOVAN.Common.NovaPrivateService.MandatorDTO m, bool switchTo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateMandator", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateMandatorResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateMandatorService" +
            "ExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void UpdateMandator(ELNOVAN.Common.NovaPrivateService.MandatorDTO m, bool switchTo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateMandator", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateMandatorResponse")]
        System.Threading.Tasks.Task UpdateMandatorAsync(ELNOVAN.Common.NovaPrivateService.MandatorDTO m, bool switchTo);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteMandator", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteMandatorResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteMandatorService" +
            "ExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void DeleteMandator(System.Guid mandatorId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteMandator", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteMandatorResponse")]
        System.Threading.Tasks.Task DeleteMandatorAsync(System.Guid mandatorId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/SetCurrentMandator", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/SetCurrentMandatorResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/SetCurrentMandatorSer" +
            "viceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void SetCurrentMandator(System.Guid mandatorId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/SetCurrentMandator", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/SetCurrentMandatorResponse")]
        System.Threading.Tasks.Task SetCurrentMandatorAsync(System.Guid mandatorId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractCredentialSettin" +
            "gList", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractCredentialSettin" +
            "gListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractCredentialSettin" +
            "gListServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractCredSettingDTO GetContractCredentialSettingList(int skip, int take);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractCredentialSettin" +
            "gList", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractCredentialSettin" +
            "gListResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractCredSettingDTO> GetContractCredentialSettingListAsync(int skip, int take);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractCredentialSetting" +
            "ById", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractCredentialSetting" +
            "ByIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractCredentialSetting" +
            "ByIdServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO GetContractCredentialSettingById(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractCredentialSetting" +
            "ById", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractCredentialSetting" +
            "ByIdResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO> GetContractCredentialSettingByIdAsync(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindContractCredentialSetti" +
            "ngById", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindContractCredentialSetti" +
            "ngByIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindContractCredentialSetti" +
            "ngByIdServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO FindContractCredentialSettingById(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindContractCredentialSetti" +
            "ngById", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindContractCredentialSetti" +
            "ngByIdResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO> FindContractCredentialSettingByIdAsync(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateContractCredentialSe" +
            "tting", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateContractCredentialSe" +
            "ttingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateContractCredentialSe" +
            "ttingServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO CreateContractCredentialSetting(ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO setting);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateContractCredentialSe" +
            "tting", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateContractCredentialSe" +
            "ttingResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO> CreateContractCredentialSettingAsync(ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO setting);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateContractCredentialSe" +
            "tting", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateContractCredentialSe" +
            "ttingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateContractCredentialSe" +
            "ttingServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void UpdateContractCredentialSetting(ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO setting);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateContractCredentialSe" +
            "tting", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateContractCredentialSe" +
            "ttingResponse")]
        System.Threading.Tasks.Task UpdateContractCredentialSettingAsync(ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO setting);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteContractCredentialSe" +
            "tting", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteContractCredentialSe" +
            "ttingResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteContractCredentialSe" +
            "ttingServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void DeleteContractCredentialSetting(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteContractCredentialSe" +
            "tting", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteContractCredentialSe" +
            "ttingResponse")]
        System.Threading.Tasks.Task DeleteContractCredentialSettingAsync(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/SynchContractCredSetting" +
            "s", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/SynchContractCredSetting" +
            "sResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/SynchContractCredSetting" +
            "sServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractCredSettingDTO SynchContractCredSettings(ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO[] gsList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/SynchContractCredSetting" +
            "s", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/SynchContractCredSetting" +
            "sResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractCredSettingDTO> SynchContractCredSettingsAsync(ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO[] gsList);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetCommunicationPartnerLis" +
            "t", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetCommunicationPartnerLis" +
            "tResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetCommunicationPartnerLis" +
            "tServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.PartnerAndProtocolsDTO GetCommunicationPartnerList();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetCommunicationPartnerLis" +
            "t", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetCommunicationPartnerLis" +
            "tResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.PartnerAndProtocolsDTO> GetCommunicationPartnerListAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractList", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractListServ" +
            "iceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractListItemDTO GetContractList(int skip, int take);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractList", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractListResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractListItemDTO> GetContractListAsync(int skip, int take);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetGlobalContractList", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetGlobalContractListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetGlobalContractList" +
            "ServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractListItemDTO GetGlobalContractList(int skip, int take);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetGlobalContractList", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetGlobalContractListResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractListItemDTO> GetGlobalContractListAsync(int skip, int take);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractDetails", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractDetailsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractDetailsServ" +
            "iceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.ContractFullDetailDTO GetContractDetails(System.Guid contractId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractDetails", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetContractDetailsResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.ContractFullDetailDTO> GetContractDetailsAsync(System.Guid contractId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateContract", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateContractResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateContractServi" +
            "ceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO CreateContract(string partnerId, ELNOVAN.Common.NovaPrivateService.ContractTypeDTO type, ELNOVAN.Common.NovaPrivateService.AuthModeDTO mode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateContract", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateContractResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO> CreateContractAsync(string partnerId, ELNOVAN.Common.NovaPrivateService.ContractTypeDTO type, ELNOVAN.Common.NovaPrivateService.AuthModeDTO mode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/EditContract", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/EditContractResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/EditContractService" +
            "ExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO EditContract(System.Guid contractId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/EditContract", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/EditContractResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO> EditContractAsync(System.Guid contractId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ContinueEditContract", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ContinueEditContractResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ContinueEditContrac" +
            "tServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO ContinueEditContract(ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ContinueEditContract", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ContinueEditContractResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO> ContinueEditContractAsync(ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO data);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/FinishEditContract", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/FinishEditContractResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/FinishEditContrac" +
            "tServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.InitStateDTO FinishEditContract(ELNOVAN.Common.NovaPrivateService.ContractDetailDTO contract, ELNOVAN.Common.NovaPrivateService.MetaDataPageDTO[] metaData, bool overwriteDoubles);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/FinishEditContract", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/FinishEditContractResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.InitStateDTO> FinishEditContractAsync(ELNOVAN.Common.NovaPrivateService.ContractDetailDTO contract, ELNOVAN.Common.NovaPrivateService.MetaDataPageDTO[] metaData, bool overwriteDoubles);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteContract", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteContractResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteContractServ" +
            "iceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void DeleteContract(System.Guid contractId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteContract", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteContractResponse")]
        System.Threading.Tasks.Task DeleteContractAsync(System.Guid contractId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/StartInitContract", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/StartInitContractResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/StartInitContrac" +
            "tServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.InitContractDTO StartInitContract(System.Guid contractId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/StartInitContract", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/StartInitContractResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.InitContractDTO> StartInitContractAsync(System.Guid contractId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ContinueInitContract", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ContinueInitContractResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ContinueInitContra" +
            "ctServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.InitContractDTO ContinueInitContract(System.Guid contractId, ELNOVAN.Common.NovaPrivateService.MetaDataPageDTO metaPage, ELNOVAN.Common.NovaPrivateService.MetaDataChoiceDTO.Item pressedButton, ELNOVAN.Common.NovaPrivateService.MetaDataActivityDTO act);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ContinueInitContract", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ContinueInitContractResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.InitContractDTO> ContinueInitContractAsync(System.Guid contractId, ELNOVAN.Common.NovaPrivateService.MetaDataPageDTO metaPage, ELNOVAN.Common.NovaPrivateService.MetaDataChoiceDTO.Item pressedButton, ELNOVAN.Common.NovaPrivateService.MetaDataActivityDTO act);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsPartnerList", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsPartnerListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsPartnerListS" +
            "erviceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.GenericListResult_EbicsPartnerDTO GetEbicsPartnerList(int skip, int take);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsPartnerList", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsPartnerListResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GenericListResult_EbicsPartnerDTO> GetEbicsPartnerListAsync(int skip, int take);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsPartner", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsPartnerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsPartnerService" +
            "ExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO GetEbicsPartner(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsPartner", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsPartnerResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO> GetEbicsPartnerAsync(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindEbicsPartner", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindEbicsPartnerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindEbicsPartnerServ" +
            "iceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO FindEbicsPartner(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindEbicsPartner", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindEbicsPartnerResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO> FindEbicsPartnerAsync(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ExistsEbicsPartner", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ExistsEbicsPartnerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ExistsEbicsPartnerSe" +
            "rviceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        bool ExistsEbicsPartner(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ExistsEbicsPartner", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ExistsEbicsPartnerResponse")]
        System.Threading.Tasks.Task<bool> ExistsEbicsPartnerAsync(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsPartnerByBicOrIid", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsPartnerByBicOrIidRe" +
            "sponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsPartnerByBicOrIidSe" +
            "rviceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO GetEbicsPartnerByBicOrIid(string bic, string iid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsPartnerByBicOrIid", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsPartnerByBicOrIidRe" +
            "sponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO> GetEbicsPartnerByBicOrIidAsync(string bic, string iid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindEbicsPartnerByBicOrIid", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindEbicsPartnerByBicOrIidR" +
            "esponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindEbicsPartnerByBicOrIid" +
            "ServiceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO FindEbicsPartnerByBicOrIid(string bic, string iid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindEbicsPartnerByBicOrIid", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindEbicsPartnerByBicOrIidR" +
            "esponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO> FindEbicsPartnerByBicOrIidAsync(string bic, string iid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateEbicsPartner", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateEbicsPartnerRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateEbicsPartnerSe" +
            "rviceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO CreateEbicsPartner(ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO ep);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateEbicsPartner", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateEbicsPartnerRespo" +
            "nse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO> CreateEbicsPartnerAsync(ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO ep);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateEbicsPartner", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateEbicsPartnerRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateEbicsPartnerSe" +
            "rviceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void UpdateEbicsPartner(ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO ep);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateEbicsPartner", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateEbicsPartnerRespo" +
            "nse")]
        System.Threading.Tasks.Task UpdateEbicsPartnerAsync(ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO ep);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteEbicsPartner", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteEbicsPartnerRespo" +
            "nse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteEbicsPartnerSe" +
            "rviceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void DeleteEbicsPartner(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteEbicsPartner", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteEbicsPartnerRespo" +
            "nse")]
        System.Threading.Tasks.Task DeleteEbicsPartnerAsync(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsServerList", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsServerListRespon" +
            "se")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsServerListSer" +
            "viceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.GenericListResult_EbicsServerDTO GetEbicsServerList(System.Guid ebicsPartnerId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsServerList", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsServerListRespon" +
            "se")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GenericListResult_EbicsServerDTO> GetEbicsServerListAsync(System.Guid ebicsPartnerId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsServer", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsServerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsServerServic" +
            "eExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.EbicsServerDTO GetEbicsServer(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsServer", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetEbicsServerResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsServerDTO> GetEbicsServerAsync(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindEbicsServer", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindEbicsServerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindEbicsServerService" +
            "ExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.EbicsServerDTO FindEbicsServer(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindEbicsServer", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/FindEbicsServerResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsServerDTO> FindEbicsServerAsync(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ExistsEbicsServer", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ExistsEbicsServerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ExistsEbicsServerServ" +
            "iceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        bool ExistsEbicsServer(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ExistsEbicsServer", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ExistsEbicsServerResponse")]
        System.Threading.Tasks.Task<bool> ExistsEbicsServerAsync(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateEbicsServer", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateEbicsServerRespons" +
            "e")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateEbicsServerServ" +
            "iceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.EbicsServerDTO CreateEbicsServer(ELNOVAN.Common.NovaPrivateService.EbicsServerDTO ebicsServer, System.Guid ebicsPartnerId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateEbicsServer", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/CreateEbicsServerRespons" +
            "e")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsServerDTO> CreateEbicsServerAsync(ELNOVAN.Common.NovaPrivateService.EbicsServerDTO ebicsServer, System.Guid ebicsPartnerId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateEbicsServer", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateEbicsServerRespons" +
            "e")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateEbicsServerServ" +
            "iceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void UpdateEbicsServer(ELNOVAN.Common.NovaPrivateService.EbicsServerDTO ebicsServer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateEbicsServer", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/UpdateEbicsServerRespons" +
            "e")]
        System.Threading.Tasks.Task UpdateEbicsServerAsync(ELNOVAN.Common.NovaPrivateService.EbicsServerDTO ebicsServer);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteEbicsServer", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteEbicsServerRespons" +
            "e")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteEbicsServerServ" +
            "iceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void DeleteEbicsServer(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteEbicsServer", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/DeleteEbicsServerRespons" +
            "e")]
        System.Threading.Tasks.Task DeleteEbicsServerAsync(System.Guid id);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ReceiveData", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ReceiveDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ReceiveDataService" +
            "ExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        System.Guid ReceiveData(string bankId, ELNOVAN.Common.NovaPrivateService.SessionTypeDTO session, string ftxParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ReceiveData", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ReceiveDataResponse")]
        System.Threading.Tasks.Task<System.Guid> ReceiveDataAsync(string bankId, ELNOVAN.Common.NovaPrivateService.SessionTypeDTO session, string ftxParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/SendData", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/SendDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/SendDataServiceE" +
            "xceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        System.Guid SendData(System.Guid fileId, string ftxParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/SendData", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/SendDataResponse")]
        System.Threading.Tasks.Task<System.Guid> SendDataAsync(System.Guid fileId, string ftxParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/SendDataExt", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/SendDataExtResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/SendDataExtServic" +
            "eExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        System.Guid SendDataExt(System.Guid fileId, string bankId, ELNOVAN.Common.NovaPrivateService.SessionTypeDTO session, string ftxParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/SendDataExt", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/SendDataExtResponse")]
        System.Threading.Tasks.Task<System.Guid> SendDataExtAsync(System.Guid fileId, string bankId, ELNOVAN.Common.NovaPrivateService.SessionTypeDTO session, string ftxParam);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/RunJobs", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/RunJobsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/RunJobsServiceEx" +
            "ceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        System.Guid RunJobs(string bankId, bool keepSession);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/RunJobs", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/RunJobsResponse")]
        System.Threading.Tasks.Task<System.Guid> RunJobsAsync(string bankId, bool keepSession);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetBatchState", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetBatchStateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetBatchStateSer" +
            "viceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.BatchStateDTO GetBatchState(System.Guid batchId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetBatchState", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetBatchStateResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.BatchStateDTO> GetBatchStateAsync(System.Guid batchId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/SaveUserInput", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/SaveUserInputResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/SaveUserInputServic" +
            "eExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void SaveUserInput(ELNOVAN.Common.NovaPrivateService.BatchInputDTO input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/SaveUserInput", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/SaveUserInputResponse")]
        System.Threading.Tasks.Task SaveUserInputAsync(ELNOVAN.Common.NovaPrivateService.BatchInputDTO input);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetJobState", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetJobStateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetJobStateServi" +
            "ceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        ELNOVAN.Common.NovaPrivateService.JobStateDTO GetJobState(System.Guid jobId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetJobState", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/GetJobStateResponse")]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.JobStateDTO> GetJobStateAsync(System.Guid jobId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/EndJobs", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/EndJobsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/EndJobsServiceEx" +
            "ceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void EndJobs(string bankId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/EndJobs", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/EndJobsResponse")]
        System.Threading.Tasks.Task EndJobsAsync(string bankId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/EndAllJobs", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/EndAllJobsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/EndAllJobsService" +
            "ExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        void EndAllJobs();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/EndAllJobs", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/EndAllJobsResponse")]
        System.Threading.Tasks.Task EndAllJobsAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ConvertToDTA", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ConvertToDTAResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ConvertToDTAServic" +
            "eExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        System.Guid ConvertToDTA(System.Guid fileId, string dtaId, string senderId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ConvertToDTA", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ConvertToDTAResponse")]
        System.Threading.Tasks.Task<System.Guid> ConvertToDTAAsync(System.Guid fileId, string dtaId, string senderId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ConvertToPain001", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ConvertToPain001Response")]
        [System.ServiceModel.FaultContractAttribute(typeof(ELNOVAN.Common.NovaPrivateService.ServiceExceptionDTO), Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ConvertToPain001Serv" +
            "iceExceptionDTOFault", Name="ServiceExceptionDTO", Namespace="http://schemas.datacontract.org/2004/07/Clx.Epayment.Common.DataContracts")]
        System.Guid ConvertToPain001(System.Guid fileId, string msgId, string senderId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://crealogix.com/services/Nova/INovaAccessPrivateService/ConvertToPain001", ReplyAction="http://crealogix.com/services/Nova/INovaAccessPrivateService/ConvertToPain001Response")]
        System.Threading.Tasks.Task<System.Guid> ConvertToPain001Async(System.Guid fileId, string msgId, string senderId);
    }
}
