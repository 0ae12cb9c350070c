using ELNOVAN.Common.Banking;
using System.Collections.Generic;

namespace ELNOVAN.UI.Controlling.DialogServiceModule
{
    public interface IControllingDialogService
    {
        /// <summary>
        /// Shows a selection dialog for the given payment connections with one preselected, and
        /// returns the chosen one.
        /// </summary>
        Zahlungsverbindung ShowSelectZahlungsverbindungDialog(List<Zahlungsverbindung> zahlungsverbindungs, Zahlungsverbindung selectedZahlungsverbindung);
        QrPaymentAddress ShowSelectQrPaymentAddressDialog(List<QrPaymentAddress> qrPaymentAddresses, QrPaymentAddress qrPaymentAddress);
    }
}
