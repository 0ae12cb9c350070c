/*
 * Declares the banking dialogs that a view model can open without knowing the windows behind them.
 * The selection dialogs synchronously return the chosen bank, payment connection or QR address.
 * The informational dialogs return nothing. The bank-institute dialogs run asynchronously and
 * report the user's choice as an enum value.
 */
using System.Threading.Tasks;
using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Banking.Model;
using ELNOVAN.UI.Banking.ViewModels;
using ELNOVAN.UI.Banking.ViewModels.Hausbank;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.BankingAddressChangedDialog;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.SelectQrPaymentAddressDialog;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.SelectZahlungsverbindungDialog;

namespace ELNOVAN.UI.Banking.DialogService
{
    public interface IBankingDialogService
    {
        Bankenstamm ShowSelectBankenstammDialog(ISelectBankenstammViewModel viewModel);

        Zahlungsverbindung ShowSelectZahlungsverbindungDialog(SelectZahlungsverbindungDialogViewModel viewModel);

        QrPaymentAddress ShowSelectQrPaymentAddressDialog(SelectQrPaymentAddressDialogViewModel viewModel);

        void ShowQrCode(string qrCodeText);

        void ShowBankingAddressesChangedDialog(BankingAddressChangedDialogViewModel viewModel);

        void ShowPaymentFileCreatedDialog(string fileName);

        /// <summary>
        /// Returns a Task with no result, so callers can await completion but get no outcome back.
        /// </summary>
        Task EditZahlungsverbindungDialog(Zahlungsverbindung zahlungsverbindung);

        /// <summary>
        /// Takes the banking view model along with the reconciliation bank, while the payment
        /// variant needs only the house bank.
        /// </summary>
        Task<BankInstituteDialogResult> ShowBankInstituteDialogAsync(KontoabgleichBank kontoabgleichBank, BankingViewModel bankingViewModel);

        Task<bool> ShowBankInstituteFileDownloadDialogAsync(string bankUrl);

        Task<PaymentBankInstituteDialogResult> ShowPaymentBankInstituteDialogAsync(Hausbank hausbank);
    }
}
