/*
 * Books every archived payment that has correct booking information and is not yet booked. The
 * booking goes through one service call. The message that comes back decides the outcome. On
 * success the archive filter is run again and a confirmation is shown; otherwise the message
 * itself is shown as an error. The busy flag is cleared before the dialogs and again in a finally
 * block.
 */
using ELNOVAN.UI.Banking.ViewModels;

namespace ELNOVAN.UI.Banking.Commands.PaymentArchive
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;

    using ELNOVAN.Common.Banking;
    using ELNOVAN.UI.Banking.ViewModels.PaymentArchive;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService;

    using log4net;

    public class BookPaymentsCommand : BaseAsyncCommand
    {
        private readonly PaymentArchiveViewModel viewModel;

        public BookPaymentsCommand(PaymentArchiveViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        #region Overrides of BaseAsyncCommand

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <returns>
        /// true if this command can be executed; otherwise, false.
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            if (viewModel != null)
            {
                // The command is enabled only while at least one payment is correctly prepared and
                // still unbooked. The same filter selects the payments to send.
                return viewModel.ZahlungList.Any(z => z.IsBookingInformationCorrect && !z.IsBookedToBooking);
            }

            return false;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            // IsBusy is reset in the finally block, so the view is released on every path.
            viewModel.BankingViewModel.IsBusy = true;

            try
            {
            if (this.CanExecute(parameter))
            {
                var banking = new ELNOVAN.CP.Banking.Banking();

                var result = new BookPaymentsCommandResult
                                 {
                                     Message = await
                                               banking.BookPaymentBookingsToBookingAsync(
                                                   SecurityUserCache.Current,
                                                   viewModel.ZahlungList.Where(z => z.IsBookingInformationCorrect && !z.IsBookedToBooking).ToList()),
                                 }; 

                // The service message is read three ways. A null message is a failure. An empty or
                // whitespace message is success. Any other text, for example "Konto fehlt", is
                // treated as the error to display.
                if (result.Message == null)
                {
                    result.IsSuccess = false;
                }
                else
                {
                    result.IsSuccess = string.IsNullOrWhiteSpace(result.Message);
                }

                // Busy is cleared before the refresh and the dialogs, so the view is already
                // usable when the alert appears.
                viewModel.BankingViewModel.IsBusy = false;

                if (result != null)
                {
                    if (result.IsSuccess)
                    {
                        // The filter is re-run before the alert, so the list already shows the
                        // booked state.
                        await viewModel.ExecuteInitFilterAsync();

                        DialogService.Current.Alert(
                            Localization.BankingLocalization.ZahlungenVerbucht,
                            Localization.BankingLocalization.ConfirmZahlungBuchungVerbuchenTitle,
                            result.Message.Contains("<p>"));
                    }
                    else
                    {
                        // The third argument is true when the message contains a "<p>" tag. It is
                        // guarded against a null message, which reaches this branch as a failure.
                        DialogService.Current.Alert(
                            result.Message,
                            Localization.BankingLocalization.ErrorTile,
                            result.Message != null && result.Message.Contains("<p>"));
                    }
                }
            }
            }
            finally
            {
                viewModel.BankingViewModel.IsBusy = false;
            }
        }

        #endregion
    }

    /// <summary>
    /// Pairs the outcome flag with the raw service message for the alert logic above.
    /// </summary>
    internal class BookPaymentsCommandResult
    {
        public bool IsSuccess { get; set; }

        public string Message { get; set; }
    }
}
