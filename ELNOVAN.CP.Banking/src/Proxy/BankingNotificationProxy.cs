/*
 * Relays banking notification calls to a duplex WCF channel that Connect opens with the caller's
 * callback, so the service can call back into the client. Connect must run first, because
 * RegisterClient and SendScannedZahlung both use the channel it stores.
 */
namespace ELNOVAN.CP.Banking.Proxy
{
    using ELNOVAN.Common.BankingNotification;
    using System;
    using System.ServiceModel;
    public class BankingNotificationProxy : IBankingNotificationService, IBankingNotificationServiceProxy
    {
        /// <summary>
        /// Stays null until Connect runs, so calling either forwarding method first throws a
        /// NullReferenceException.
        /// </summary>
        private IBankingNotificationService service;

        public void RegisterClient(Guid sessionID)
        {            
            this.service.RegisterClient(sessionID);
        }

        public void SendScannedZahlung(Guid sessionID, Guid zahlungID)
        {
            this.service.SendScannedZahlung(sessionID, zahlungID);
        }

        public void Connect(IBankingNotificationCallback callback)
        {
            DuplexChannelFactory<IBankingNotificationService> channelFactory =
                new DuplexChannelFactory<IBankingNotificationService>(
                    new InstanceContext(callback), "WSDualHttpBinding_IBankingNotificationService");
            this.service = channelFactory.CreateChannel();   
        }
    }
}
