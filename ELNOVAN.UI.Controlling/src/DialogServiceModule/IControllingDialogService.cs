using ELNOVAN.Common.Banking;
using System.Collections.Generic;

namespace ELNOVAN.UI.Controlling.DialogServiceModule
{
    public interface IControllingDialogService
    {
        /// <summary>
        /// Shows a selection dialog for the given payment connections and returns the chosen one,
        /// or null when the dialog is cancelled.
        /// </summary>
        Zahlungsverbindung ShowSelectZahlungsverbindungDialog(IEnumerable<Zahlungsverbindung> zahlungsverbindungs);
        QrPaymentAddress ShowSelectQrPaymentAddressDialog(IEnumerable<QrPaymentAddress> qrPaymentAddresses);
    }
}
