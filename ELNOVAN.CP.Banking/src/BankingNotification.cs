namespace ELNOVAN.CP.Banking
{
    using ELNOVAN.Common.BankingNotification;
    using System;

    /// <summary>
    /// A common banking service for banking notification management. 
    /// The service is configured to be a WCF using a factory pattern.
    /// Service enables client to register itself.
    /// </summary>
    public class BankingNotification
    {
        #region IService Members

        /// <summary>
        /// Registers the client.
        /// </summary>
        /// <param name="clientId">The client id.</param>
        /// <param name="callback">The callback.</param>
        public void RegisterClient(Guid clientId, IBankingNotificationCallback callback)
        {
            // The factory is built per call, but the container behind it is shared and static.
            ServiceFactory serviceFactory = new ServiceFactory();
            var service = serviceFactory.GetBankingNotificationService();

            // Only a proxy implementation has a duplex channel to open. Connect must run before
            // RegisterClient, because the proxy's inner channel is created in Connect and is null
            // until then.
            if (service is IBankingNotificationServiceProxy)
            {
                ((IBankingNotificationServiceProxy)service).Connect(callback);
            }

            // Any IBankingNotificationService that is not a proxy is called directly, without the
            // callback.
            service.RegisterClient(clientId);
        }
        #endregion IService Members
    }
}
