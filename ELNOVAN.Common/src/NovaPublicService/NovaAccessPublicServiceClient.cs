namespace ELNOVAN.Common.NovaPublicService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class NovaAccessPublicServiceClient : System.ServiceModel.ClientBase<ELNOVAN.Common.NovaPublicService.INovaAccessPublicService>, ELNOVAN.Common.NovaPublicService.INovaAccessPublicService {
        public NovaAccessPublicServiceClient() {
        }
        
        public NovaAccessPublicServiceClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
        }
        
        public NovaAccessPublicServiceClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
        }
        
        public NovaAccessPublicServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
        }
        
        public NovaAccessPublicServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
        }
        
        public bool ExistsLoginDomain(string domainName, string adminDomain, string adminUser, string adminPass) {
            return base.Channel.ExistsLoginDomain(domainName, adminDomain, adminUser, adminPass);
        }
        
        public System.Threading.Tasks.Task<bool> ExistsLoginDomainAsync(string domainName, string adminDomain, string adminUser, string adminPass) {
            return base.Channel.ExistsLoginDomainAsync(domainName, adminDomain, adminUser, adminPass);
        }
        
        public System.Guid CreateDomain(string licenseKey, string adminDomain, string adminUser, string adminPass, string domainName, string domainPass) {
            return base.Channel.CreateDomain(licenseKey, adminDomain, adminUser, adminPass, domainName, domainPass);
        }
        
        public System.Threading.Tasks.Task<System.Guid> CreateDomainAsync(string licenseKey, string adminDomain, string adminUser, string adminPass, string domainName, string domainPass) {
            return base.Channel.CreateDomainAsync(licenseKey, adminDomain, adminUser, adminPass, domainName, domainPass);
        }
        
        public System.Guid CreateDomainWithUser(string licenseKey, string adminDomain, string adminUser, string adminPass, string domainName, string domainUser, string domainPass) {
            return base.Channel.CreateDomainWithUser(licenseKey, adminDomain, adminUser, adminPass, domainName, domainUser, domainPass);
        }
        
        public System.Threading.Tasks.Task<System.Guid> CreateDomainWithUserAsync(string licenseKey, string adminDomain, string adminUser, string adminPass, string domainName, string domainUser, string domainPass) {
            return base.Channel.CreateDomainWithUserAsync(licenseKey, adminDomain, adminUser, adminPass, domainName, domainUser, domainPass);
        }
        
        public LoginDomainRegistrationDTO GetDomainRegistrationState(System.Guid regId, string adminDomain, string adminUser, string adminPass) {
            return base.Channel.GetDomainRegistrationState(regId, adminDomain, adminUser, adminPass);
        }
        
        public System.Threading.Tasks.Task<LoginDomainRegistrationDTO> GetDomainRegistrationStateAsync(System.Guid regId, string adminDomain, string adminUser, string adminPass) {
            return base.Channel.GetDomainRegistrationStateAsync(regId, adminDomain, adminUser, adminPass);
        }
        
        public void DeleteDomain(string adminDomain, string adminUser, string adminPass, string domainName) {
            base.Channel.DeleteDomain(adminDomain, adminUser, adminPass, domainName);
        }
        
        public System.Threading.Tasks.Task DeleteDomainAsync(string adminDomain, string adminUser, string adminPass, string domainName) {
            return base.Channel.DeleteDomainAsync(adminDomain, adminUser, adminPass, domainName);
        }
        
        public string Login(string domainName, string password, System.Nullable<System.Guid> mandatorId, string culture) {
            return base.Channel.Login(domainName, password, mandatorId, culture);
        }
        
        public System.Threading.Tasks.Task<string> LoginAsync(string domainName, string password, System.Nullable<System.Guid> mandatorId, string culture) {
            return base.Channel.LoginAsync(domainName, password, mandatorId, culture);
        }
        
        public string LoginWithUser(string domainName, string userName, string password, System.Nullable<System.Guid> mandatorId, string culture) {
            return base.Channel.LoginWithUser(domainName, userName, password, mandatorId, culture);
        }
        
        public System.Threading.Tasks.Task<string> LoginWithUserAsync(string domainName, string userName, string password, System.Nullable<System.Guid> mandatorId, string culture) {
            return base.Channel.LoginWithUserAsync(domainName, userName, password, mandatorId, culture);
        }
    }
}
