/*
 * Sends a stack of archived payments again. After confirmation, every payment in the archive list
 * is copied into the report selection of the submit-payments view model. The report is built for
 * the Hausbank of the first payment, and the banking view switches to the SubmitPayments report.
 * LoadDataWhenActivated is turned off while the views switch and turned on again afterwards.
 */
using ELNOVAN.UI.Banking.ViewModels;

namespace ELNOVAN.UI.Banking.Commands.PaymentArchive
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Threading.Tasks;

    using ELNOVAN.Common.Banking.PaymentArchive;
    using ELNOVAN.UI.Banking.Commands.SubmitPayments;
    using ELNOVAN.UI.Banking.Localization;
    using ELNOVAN.UI.Banking.ViewModels.PaymentArchive;
    using ELNOVAN.UI.Banking.ViewModels.SubmitPayments;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.DialogService;

    using log4net;

    public class RetransmitPaymentsCommand : BaseAsyncCommand
    {
        private readonly PaymentArchiveViewModel viewModel;

        private readonly ShowPaymentsReportCommand showPaymentReportCommand;

        public RetransmitPaymentsCommand(PaymentArchiveViewModel viewModel)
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
            // Enabled only for the stack filter with a selected stack and a non-empty payment
            // list.
            return (this.viewModel != null) && (this.viewModel.SelectedFilter != null)
                    && (this.viewModel.SelectedFilter.FilterType == PaymentArchiveFilterType.Stack) && (this.viewModel.SelectedStapel != null) && (this.viewModel.ZahlungList.Any());
        }

        public override async Task ExecuteAsync(object parameter)
        {
            // The confirmation dialog is shown only when CanExecute holds, because the && operator
            // short-circuits.
            if (this.CanExecute(parameter)
                && DialogService.Current.Confirm(BankingLocalization.ConfirmRetransmitPayment, BankingLocalization.ConfirmRetransmitPaymentTitle))
            {
                log.Debug("RetransmitPaymentsCommand started");
                SubmitPaymentsViewModel submitPaymentsViewModel = this.viewModel.BankingViewModel.SubmitPaymentsViewModel;

                // The report selection is cleared first, so it afterwards holds exactly the
                // archive list's payments.
                submitPaymentsViewModel.PaymentsReportViewModel.SelectedZahlungen.Clear();
                this.viewModel.ZahlungList.ToList().ForEach(submitPaymentsViewModel.PaymentsReportViewModel.SelectedZahlungen.Add);

                // Logs the three list counts so that mismatches between archive list, selection
                // and report can be traced.
                log.Debug($"RetransmitPaymentsCommand => ZahlungList.Count: {this.viewModel.ZahlungList.Count}, SelectPaymentsViewModel.SelectedZahlungen: {submitPaymentsViewModel.SelectPaymentsViewModel.SelectedZahlungen.Count}, PaymentsReportViewModel.SelectedZahlungen: {submitPaymentsViewModel.PaymentsReportViewModel.SelectedZahlungen.Count}");

                // Marks the archive as the origin view and asks for a direct switch to the report.
                submitPaymentsViewModel.CommingFromViewType = BankingViewType.PaymentArchive;
                submitPaymentsViewModel.SwitchDirectlyToReport = true;
                // The Hausbank of the first payment is used for the whole report. The ?. operator
                // keeps this from throwing on an empty list, although CanExecute already rules
                // that out.
                await submitPaymentsViewModel.SelectPaymentsViewModel.ShowPaymentsReportAsync(
                    this.viewModel.ZahlungList.FirstOrDefault()?.Hausbank,
                    this.viewModel.ZahlungList.ToList());

               
               // LoadDataWhenActivated is false only while the banking view and the
               // submit-payments sub-view are switched. It is set back to true right after.
               this.viewModel.BankingViewModel.SubmitPaymentsViewModel.SelectPaymentsViewModel.LoadDataWhenActivated = false;
                this.viewModel.BankingViewModel.BankingViewType = BankingViewType.SubmitPayments;
                this.viewModel.BankingViewModel.SubmitPaymentsViewModel.SubmitPaymentsViewType = SubmitPaymentsViewType.PaymentsReport;
                this.viewModel.BankingViewModel.SubmitPaymentsViewModel.SelectPaymentsViewModel.LoadDataWhenActivated = true;
            }
        }
        /// <summary>
        /// Logger named after this class, used for the debug trace.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion
    }
}
