namespace ELNOVAN.Common.NovaPrivateService {
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class NovaAccessPrivateServiceClient : System.ServiceModel.ClientBase<INovaAccessPrivateService>, INovaAccessPrivateService {
        
        public NovaAccessPrivateServiceClient() {
        }
        
        public NovaAccessPrivateServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public NovaAccessPrivateServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public NovaAccessPrivateServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public NovaAccessPrivateServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ELNOVAN.Common.NovaPrivateService.GetAllowedMethodsResponse ELNOVAN.Common.NovaPrivateService.INovaAccessPrivateService.GetAllowedMethods(ELNOVAN.Common.NovaPrivateService.GetAllowedMethodsRequest request) {
            return base.Channel.GetAllowedMethods(request);
        }
        
        public string[] GetAllowedMethods() {
            ELNOVAN.Common.NovaPrivateService.GetAllowedMethodsRequest inValue = new ELNOVAN.Common.NovaPrivateService.GetAllowedMethodsRequest();
            ELNOVAN.Common.NovaPrivateService.GetAllowedMethodsResponse retVal = ((ELNOVAN.Common.NovaPrivateService.INovaAccessPrivateService)(this)).GetAllowedMethods(inValue);
            return retVal.GetAllowedMethodsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GetAllowedMethodsResponse> ELNOVAN.Common.NovaPrivateService.INovaAccessPrivateService.GetAllowedMethodsAsync(ELNOVAN.Common.NovaPrivateService.GetAllowedMethodsRequest request) {
            return base.Channel.GetAllowedMethodsAsync(request);
        }
        
        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GetAllowedMethodsResponse> GetAllowedMethodsAsync() {
            ELNOVAN.Common.NovaPrivateService.GetAllowedMethodsRequest inValue = new ELNOVAN.Common.NovaPrivateService.GetAllowedMethodsRequest();
            return ((ELNOVAN.Common.NovaPrivateService.INovaAccessPrivateService)(this)).GetAllowedMethodsAsync(inValue);
        }

        public System.Guid StartUploadFile(string name, string path, bool secure, byte[] data, int dataLen) {
            return base.Channel.StartUploadFile(name, path, secure, data, dataLen);
        }

        public System.Threading.Tasks.Task<System.Guid> StartUploadFileAsync(string name, string path, bool secure, byte[] data, int dataLen) {
            return base.Channel.StartUploadFileAsync(name, path, secure, data, dataLen);
        }

        public void ContinueUploadFile(System.Guid fileId, byte[] data, int dataLen) {
            base.Channel.ContinueUploadFile(fileId, data, dataLen);
        }

        public System.Threading.Tasks.Task ContinueUploadFileAsync(System.Guid fileId, byte[] data, int dataLen) {
            return base.Channel.ContinueUploadFileAsync(fileId, data, dataLen);
        }
        
        public byte[] DownloadFile(System.Guid fileId, int start, int take) {
            return base.Channel.DownloadFile(fileId, start, take);
        }
 
        public System.Threading.Tasks.Task<byte[]> DownloadFileAsync(System.Guid fileId, int start, int take) {
            return base.Channel.DownloadFileAsync(fileId, start, take);
        }

        public void DeleteFile(System.Guid fileId) {
            base.Channel.DeleteFile(fileId);
        }

        public System.Threading.Tasks.Task DeleteFileAsync(System.Guid fileId) {
            return base.Channel.DeleteFileAsync(fileId);
        }

        public void Logout() {
            base.Channel.Logout();
        }
        
        public System.Threading.Tasks.Task LogoutAsync() {
            return base.Channel.LogoutAsync();
        }

        public bool ChangePassword(string oldPassword, string newPassword) {
            return base.Channel.ChangePassword(oldPassword, newPassword);
        }

        public System.Threading.Tasks.Task<bool> ChangePasswordAsync(string oldPassword, string newPassword) {
            return base.Channel.ChangePasswordAsync(oldPassword, newPassword);
        }

        public ELNOVAN.Common.NovaPrivateService.GenericListResult_MandatorDTO GetMandatorList(int skip, int take) {
            return base.Channel.GetMandatorList(skip, take);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GenericListResult_MandatorDTO> GetMandatorListAsync(int skip, int take) {
            return base.Channel.GetMandatorListAsync(skip, take);
        }

        public ELNOVAN.Common.NovaPrivateService.MandatorDTO GetMandator(System.Guid mandatorId) {
            return base.Channel.GetMandator(mandatorId);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.MandatorDTO> GetMandatorAsync(System.Guid mandatorId) {
            return base.Channel.GetMandatorAsync(mandatorId);
        }

        public ELNOVAN.Common.NovaPrivateService.MandatorDTO CreateMandator(ELNOVAN.Common.NovaPrivateService.MandatorDTO m, bool switchTo) {
            return base.Channel.CreateMandator(m, switchTo);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.MandatorDTO> CreateMandatorAsync(ELNOVAN.Common.NovaPrivateService.MandatorDTO m, bool switchTo) {
            return base.Channel.CreateMandatorAsync(m, switchTo);
        }

        public void UpdateMandator(ELNOVAN.Common.NovaPrivateService.MandatorDTO m, bool switchTo) {
            base.Channel.UpdateMandator(m, switchTo);
        }

        public System.Threading.Tasks.Task UpdateMandatorAsync(ELNOVAN.Common.NovaPrivateService.MandatorDTO m, bool switchTo) {
            return base.Channel.UpdateMandatorAsync(m, switchTo);
        }

        public void DeleteMandator(System.Guid mandatorId) {
            base.Channel.DeleteMandator(mandatorId);
        }

        public System.Threading.Tasks.Task DeleteMandatorAsync(System.Guid mandatorId) {
            return base.Channel.DeleteMandatorAsync(mandatorId);
        }

        public void SetCurrentMandator(System.Guid mandatorId) {
            base.Channel.SetCurrentMandator(mandatorId);
        }

        public System.Threading.Tasks.Task SetCurrentMandatorAsync(System.Guid mandatorId) {
            return base.Channel.SetCurrentMandatorAsync(mandatorId);
        }

        public ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractCredSettingDTO GetContractCredentialSettingList(int skip, int take) {
            return base.Channel.GetContractCredentialSettingList(skip, take);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractCredSettingDTO> GetContractCredentialSettingListAsync(int skip, int take) {
            return base.Channel.GetContractCredentialSettingListAsync(skip, take);
        }

        public ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO GetContractCredentialSettingById(System.Guid id) {
            return base.Channel.GetContractCredentialSettingById(id);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO> GetContractCredentialSettingByIdAsync(System.Guid id) {
            return base.Channel.GetContractCredentialSettingByIdAsync(id);
        }

        public ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO FindContractCredentialSettingById(System.Guid id) {
            return base.Channel.FindContractCredentialSettingById(id);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO> FindContractCredentialSettingByIdAsync(System.Guid id) {
            return base.Channel.FindContractCredentialSettingByIdAsync(id);
        }

        public ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO CreateContractCredentialSetting(ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO setting) {
            return base.Channel.CreateContractCredentialSetting(setting);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO> CreateContractCredentialSettingAsync(ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO setting) {
            return base.Channel.CreateContractCredentialSettingAsync(setting);
        }

        public void UpdateContractCredentialSetting(ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO setting) {
            base.Channel.UpdateContractCredentialSetting(setting);
        }

        public System.Threading.Tasks.Task UpdateContractCredentialSettingAsync(ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO setting) {
            return base.Channel.UpdateContractCredentialSettingAsync(setting);
        }

        public void DeleteContractCredentialSetting(System.Guid id) {
            base.Channel.DeleteContractCredentialSetting(id);
        }

        public System.Threading.Tasks.Task DeleteContractCredentialSettingAsync(System.Guid id) {
            return base.Channel.DeleteContractCredentialSettingAsync(id);
        }

        public ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractCredSettingDTO SynchContractCredSettings(ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO[] gsList) {
            return base.Channel.SynchContractCredSettings(gsList);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractCredSettingDTO> SynchContractCredSettingsAsync(ELNOVAN.Common.NovaPrivateService.ContractCredSettingDTO[] gsList) {
            return base.Channel.SynchContractCredSettingsAsync(gsList);
        }

        public Common.NovaPrivateService.PartnerAndProtocolsDTO GetCommunicationPartnerList() {
            return base.Channel.GetCommunicationPartnerList();
        }

        public System.Threading.Tasks.Task<Common.NovaPrivateService.PartnerAndProtocolsDTO> GetCommunicationPartnerListAsync() {
            return base.Channel.GetCommunicationPartnerListAsync();
        }

        public ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractListItemDTO GetContractList(int skip, int take) {
            return base.Channel.GetContractList(skip, take);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractListItemDTO> GetContractListAsync(int skip, int take) {
            return base.Channel.GetContractListAsync(skip, take);
        }

        public ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractListItemDTO GetGlobalContractList(int skip, int take) {
            return base.Channel.GetGlobalContractList(skip, take);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GenericListResult_ContractListItemDTO> GetGlobalContractListAsync(int skip, int take) {
            return base.Channel.GetGlobalContractListAsync(skip, take);
        }

        public ELNOVAN.Common.NovaPrivateService.ContractFullDetailDTO GetContractDetails(System.Guid contractId) {
            return base.Channel.GetContractDetails(contractId);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.ContractFullDetailDTO> GetContractDetailsAsync(System.Guid contractId) {
            return base.Channel.GetContractDetailsAsync(contractId);
        }

        public ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO CreateContract(string partnerId, ELNOVAN.Common.NovaPrivateService.ContractTypeDTO type, ELNOVAN.Common.NovaPrivateService.AuthModeDTO mode) {
            return base.Channel.CreateContract(partnerId, type, mode);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO> CreateContractAsync(string partnerId, ELNOVAN.Common.NovaPrivateService.ContractTypeDTO type, ELNOVAN.Common.NovaPrivateService.AuthModeDTO mode) {
            return base.Channel.CreateContractAsync(partnerId, type, mode);
        }

        public ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO EditContract(System.Guid contractId) {
            return base.Channel.EditContract(contractId);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO> EditContractAsync(System.Guid contractId) {
            return base.Channel.EditContractAsync(contractId);
        }

        public ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO ContinueEditContract(ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO data) {
            return base.Channel.ContinueEditContract(data);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO> ContinueEditContractAsync(ELNOVAN.Common.NovaPrivateService.EditMetaDataPageDTO data) {
            return base.Channel.ContinueEditContractAsync(data);
        }

        public ELNOVAN.Common.NovaPrivateService.InitStateDTO FinishEditContract(ELNOVAN.Common.NovaPrivateService.ContractDetailDTO contract, ELNOVAN.Common.NovaPrivateService.MetaDataPageDTO[] metaData, bool overwriteDoubles) {
            return base.Channel.FinishEditContract(contract, metaData, overwriteDoubles);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.InitStateDTO> FinishEditContractAsync(ELNOVAN.Common.NovaPrivateService.ContractDetailDTO contract, ELNOVAN.Common.NovaPrivateService.MetaDataPageDTO[] metaData, bool overwriteDoubles) {
            return base.Channel.FinishEditContractAsync(contract, metaData, overwriteDoubles);
        }

        public void DeleteContract(System.Guid contractId) {
            base.Channel.DeleteContract(contractId);
        }

        public System.Threading.Tasks.Task DeleteContractAsync(System.Guid contractId) {
            return base.Channel.DeleteContractAsync(contractId);
        }

        public ELNOVAN.Common.NovaPrivateService.InitContractDTO StartInitContract(System.Guid contractId) {
            return base.Channel.StartInitContract(contractId);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.InitContractDTO> StartInitContractAsync(System.Guid contractId) {
            return base.Channel.StartInitContractAsync(contractId);
        }

        public ELNOVAN.Common.NovaPrivateService.InitContractDTO ContinueInitContract(System.Guid contractId, ELNOVAN.Common.NovaPrivateService.MetaDataPageDTO metaPage, ELNOVAN.Common.NovaPrivateService.MetaDataChoiceDTO.Item pressedButton, ELNOVAN.Common.NovaPrivateService.MetaDataActivityDTO act) {
            return base.Channel.ContinueInitContract(contractId, metaPage, pressedButton, act);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.InitContractDTO> ContinueInitContractAsync(System.Guid contractId, ELNOVAN.Common.NovaPrivateService.MetaDataPageDTO metaPage, ELNOVAN.Common.NovaPrivateService.MetaDataChoiceDTO.Item pressedButton, ELNOVAN.Common.NovaPrivateService.MetaDataActivityDTO act) {
            return base.Channel.ContinueInitContractAsync(contractId, metaPage, pressedButton, act);
        }

        public ELNOVAN.Common.NovaPrivateService.GenericListResult_EbicsPartnerDTO GetEbicsPartnerList(int skip, int take) {
            return base.Channel.GetEbicsPartnerList(skip, take);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GenericListResult_EbicsPartnerDTO> GetEbicsPartnerListAsync(int skip, int take) {
            return base.Channel.GetEbicsPartnerListAsync(skip, take);
        }

        public ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO GetEbicsPartner(System.Guid id) {
            return base.Channel.GetEbicsPartner(id);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO> GetEbicsPartnerAsync(System.Guid id) {
            return base.Channel.GetEbicsPartnerAsync(id);
        }

        public ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO FindEbicsPartner(System.Guid id) {
            return base.Channel.FindEbicsPartner(id);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO> FindEbicsPartnerAsync(System.Guid id) {
            return base.Channel.FindEbicsPartnerAsync(id);
        }

        public bool ExistsEbicsPartner(System.Guid id) {
            return base.Channel.ExistsEbicsPartner(id);
        }

        public System.Threading.Tasks.Task<bool> ExistsEbicsPartnerAsync(System.Guid id) {
            return base.Channel.ExistsEbicsPartnerAsync(id);
        }

        public ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO GetEbicsPartnerByBicOrIid(string bic, string iid) {
            return base.Channel.GetEbicsPartnerByBicOrIid(bic, iid);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO> GetEbicsPartnerByBicOrIidAsync(string bic, string iid) {
            return base.Channel.GetEbicsPartnerByBicOrIidAsync(bic, iid);
        }

        public ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO FindEbicsPartnerByBicOrIid(string bic, string iid) {
            return base.Channel.FindEbicsPartnerByBicOrIid(bic, iid);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO> FindEbicsPartnerByBicOrIidAsync(string bic, string iid) {
            return base.Channel.FindEbicsPartnerByBicOrIidAsync(bic, iid);
        }

        public ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO CreateEbicsPartner(ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO ep) {
            return base.Channel.CreateEbicsPartner(ep);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO> CreateEbicsPartnerAsync(ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO ep) {
            return base.Channel.CreateEbicsPartnerAsync(ep);
        }

        public void UpdateEbicsPartner(ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO ep) {
            base.Channel.UpdateEbicsPartner(ep);
        }

        public System.Threading.Tasks.Task UpdateEbicsPartnerAsync(ELNOVAN.Common.NovaPrivateService.EbicsPartnerDTO ep) {
            return base.Channel.UpdateEbicsPartnerAsync(ep);
        }

        public void DeleteEbicsPartner(System.Guid id) {
            base.Channel.DeleteEbicsPartner(id);
        }

        public System.Threading.Tasks.Task DeleteEbicsPartnerAsync(System.Guid id) {
            return base.Channel.DeleteEbicsPartnerAsync(id);
        }

        public ELNOVAN.Common.NovaPrivateService.GenericListResult_EbicsServerDTO GetEbicsServerList(System.Guid ebicsPartnerId) {
            return base.Channel.GetEbicsServerList(ebicsPartnerId);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.GenericListResult_EbicsServerDTO> GetEbicsServerListAsync(System.Guid ebicsPartnerId) {
            return base.Channel.GetEbicsServerListAsync(ebicsPartnerId);
        }

        public ELNOVAN.Common.NovaPrivateService.EbicsServerDTO GetEbicsServer(System.Guid id) {
            return base.Channel.GetEbicsServer(id);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsServerDTO> GetEbicsServerAsync(System.Guid id) {
            return base.Channel.GetEbicsServerAsync(id);
        }

        public ELNOVAN.Common.NovaPrivateService.EbicsServerDTO FindEbicsServer(System.Guid id) {
            return base.Channel.FindEbicsServer(id);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsServerDTO> FindEbicsServerAsync(System.Guid id) {
            return base.Channel.FindEbicsServerAsync(id);
        }

        public bool ExistsEbicsServer(System.Guid id) {
            return base.Channel.ExistsEbicsServer(id);
        }

        public System.Threading.Tasks.Task<bool> ExistsEbicsServerAsync(System.Guid id) {
            return base.Channel.ExistsEbicsServerAsync(id);
        }

        public ELNOVAN.Common.NovaPrivateService.EbicsServerDTO CreateEbicsServer(ELNOVAN.Common.NovaPrivateService.EbicsServerDTO ebicsServer, System.Guid ebicsPartnerId) {
            return base.Channel.CreateEbicsServer(ebicsServer, ebicsPartnerId);
        }

        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.EbicsServerDTO> CreateEbicsServerAsync(ELNOVAN.Common.NovaPrivateService.EbicsServerDTO ebicsServer, System.Guid ebicsPartnerId) {
            return base.Channel.CreateEbicsServerAsync(ebicsServer, ebicsPartnerId);
        }

        public void UpdateEbicsServer(ELNOVAN.Common.NovaPrivateService.EbicsServerDTO ebicsServer) {
            base.Channel.UpdateEbicsServer(ebicsServer);
        }

        public System.Threading.Tasks.Task UpdateEbicsServerAsync(ELNOVAN.Common.NovaPrivateService.EbicsServerDTO ebicsServer) {
            return base.Channel.UpdateEbicsServerAsync(ebicsServer);
        }

        public void DeleteEbicsServer(System.Guid id) {
            base.Channel.DeleteEbicsServer(id);
        }

        public System.Threading.Tasks.Task DeleteEbicsServerAsync(System.Guid id) {
            return base.Channel.DeleteEbicsServerAsync(id);
        }
        
        public System.Guid ReceiveData(string bankId, ELNOVAN.Common.NovaPrivateService.SessionTypeDTO session, string ftxParam) {
            return base.Channel.ReceiveData(bankId, session, ftxParam);
        }

        public System.Threading.Tasks.Task<System.Guid> ReceiveDataAsync(string bankId, ELNOVAN.Common.NovaPrivateService.SessionTypeDTO session, string ftxParam) {
            return base.Channel.ReceiveDataAsync(bankId, session, ftxParam);
        }

        public System.Guid SendData(System.Guid fileId, string ftxParam) {
            return base.Channel.SendData(fileId, ftxParam);
        }
        
        public System.Threading.Tasks.Task<System.Guid> SendDataAsync(System.Guid fileId, string ftxParam) {
            return base.Channel.SendDataAsync(fileId, ftxParam);
        }
        
        public System.Guid SendDataExt(System.Guid fileId, string bankId, ELNOVAN.Common.NovaPrivateService.SessionTypeDTO session, string ftxParam) {
            return base.Channel.SendDataExt(fileId, bankId, session, ftxParam);
        }
        
        public System.Threading.Tasks.Task<System.Guid> SendDataExtAsync(System.Guid fileId, string bankId, ELNOVAN.Common.NovaPrivateService.SessionTypeDTO session, string ftxParam) {
            return base.Channel.SendDataExtAsync(fileId, bankId, session, ftxParam);
        }
        
        public System.Guid RunJobs(string bankId, bool keepSession) {
            return base.Channel.RunJobs(bankId, keepSession);
        }
        
        public System.Threading.Tasks.Task<System.Guid> RunJobsAsync(string bankId, bool keepSession) {
            return base.Channel.RunJobsAsync(bankId, keepSession);
        }
        
        public ELNOVAN.Common.NovaPrivateService.BatchStateDTO GetBatchState(System.Guid batchId) {
            return base.Channel.GetBatchState(batchId);
        }
        
        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.BatchStateDTO> GetBatchStateAsync(System.Guid batchId) {
            return base.Channel.GetBatchStateAsync(batchId);
        }
        
        public void SaveUserInput(ELNOVAN.Common.NovaPrivateService.BatchInputDTO input) {
            base.Channel.SaveUserInput(input);
        }
        
        public System.Threading.Tasks.Task SaveUserInputAsync(ELNOVAN.Common.NovaPrivateService.BatchInputDTO input) {
            return base.Channel.SaveUserInputAsync(input);
        }
        
        public ELNOVAN.Common.NovaPrivateService.JobStateDTO GetJobState(System.Guid jobId) {
            return base.Channel.GetJobState(jobId);
        }
        
        public System.Threading.Tasks.Task<ELNOVAN.Common.NovaPrivateService.JobStateDTO> GetJobStateAsync(System.Guid jobId) {
            return base.Channel.GetJobStateAsync(jobId);
        }
        
        public void EndJobs(string bankId) {
            base.Channel.EndJobs(bankId);
        }
        
        public System.Threading.Tasks.Task EndJobsAsync(string bankId) {
            return base.Channel.EndJobsAsync(bankId);
        }
        
        public void EndAllJobs() {
            base.Channel.EndAllJobs();
        }
        
        public System.Threading.Tasks.Task EndAllJobsAsync() {
            return base.Channel.EndAllJobsAsync();
        }
        
        public System.Guid ConvertToDTA(System.Guid fileId, string dtaId, string senderId) {
            return base.Channel.ConvertToDTA(fileId, dtaId, senderId);
        }
        
        public System.Threading.Tasks.Task<System.Guid> ConvertToDTAAsync(System.Guid fileId, string dtaId, string senderId) {
            return base.Channel.ConvertToDTAAsync(fileId, dtaId, senderId);
        }
        
        public System.Guid ConvertToPain001(System.Guid fileId, string msgId, string senderId) {
            return base.Channel.ConvertToPain001(fileId, msgId, senderId);
        }
        
        public System.Threading.Tasks.Task<System.Guid> ConvertToPain001Async(System.Guid fileId, string msgId, string senderId) {
            return base.Channel.ConvertToPain001Async(fileId, msgId, senderId);
        }
    }
}
