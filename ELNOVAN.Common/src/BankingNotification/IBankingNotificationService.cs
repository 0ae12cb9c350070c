using System;
using System.ServiceModel;

namespace ELNOVAN.Common.BankingNotification
{
    /// <summary>
    /// Duplex WCF contract: a client registers with its session id, and a payment slip scanned for
    /// that session is announced to it through the callback.
    /// </summary>
    [ServiceContract(CallbackContract = typeof(IBankingNotificationCallback))]
    public interface IBankingNotificationService
    {
        [OperationContract(IsOneWay = true)]
        void RegisterClient(Guid sessionID);

        [OperationContract(IsOneWay = true)]
        void SendScannedZahlung(Guid sessionID, Guid zahlungID);
    }

    /// <summary>
    /// Callback of the client registered for a session.
    /// </summary>
    public interface IBankingNotificationCallback
    {
        [OperationContract(IsOneWay = true)]
        void ScannedZahlungReceived(Guid zahlungID);
    }

    /// <summary>
    /// A notification service reached over a duplex channel, which must be connected with the
    /// callback first.
    /// </summary>
    public interface IBankingNotificationServiceProxy
    {
        void Connect(IBankingNotificationCallback callback);
    }
}
