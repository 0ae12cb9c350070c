/*
 * Backs the dialog that edits one stored QR payee address: the dialog binds to QrPaymentAddress,
 * and SaveAsync writes it back through the banking service for the current security user.
 * Activation does no work and completes at once.
 */
using System.Threading.Tasks;

using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.EditQrPaymentAddressDialog
{
    /// <summary>
    /// Edits a stored QR payee address; OK saves it.
    /// </summary>
    public class EditQrPaymentAddressDialogViewModel : BaseViewModel
    {
        private QrPaymentAddress qrPaymentAddress;

        public QrPaymentAddress QrPaymentAddress
        {
            get => qrPaymentAddress;
            set => Set(() => QrPaymentAddress, ref qrPaymentAddress, value);
        }

        public Task ActivateAsync()
        {
            return Task.CompletedTask;
        }

        public async Task SaveAsync()
        {
            // With no address set, nothing is written and the task ends at once.
            if (QrPaymentAddress != null)
            {
                await new CP.Banking.Banking().SavePaymentAddressAsync(SecurityUserCache.Current, QrPaymentAddress);
            }
        }
    }
}
