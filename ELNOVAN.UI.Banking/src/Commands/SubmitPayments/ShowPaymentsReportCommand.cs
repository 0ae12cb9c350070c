/*
 * Builds the payment file for the selected Zahlungen and, on success, moves the submit-payments
 * flow to the payments report view. ExecuteAsync asks the banking layer to create the file and
 * folds the outcome into a ShowPaymentsReportCommandResult. On success it copies the payments, the
 * Hausbank and the file data into the parent's PaymentsReportViewModel and ReportManager. On
 * failure it shows an alert with the collected validation messages. HasErrors records which of the
 * two outcomes the last run produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.DTA;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.Reports;
using ELNOVAN.UI.Banking.ViewModels;
using ELNOVAN.UI.Banking.ViewModels.SubmitPayments;

namespace ELNOVAN.UI.Banking.Commands.SubmitPayments
{
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService;

    public class ShowPaymentsReportCommand : BaseAsyncCommand
    {
        /// <summary>
        /// viewModel supplies the selection (Hausbank and Zahlungen), while parentViewModel
        /// receives the report data and has its view type switched.
        /// </summary>
        private SelectPaymentsViewModel viewModel;
        private SubmitPaymentsViewModel parentViewModel;

        public ShowPaymentsReportCommand(SelectPaymentsViewModel viewModel, SubmitPaymentsViewModel parentViewModel)
        {
            this.viewModel = viewModel;
            this.parentViewModel = parentViewModel;
        }

        /// <summary>
        /// Set only by a run that passed CanExecute: false when the report view was opened, true
        /// when an alert was shown. A run that fails CanExecute leaves it unchanged.
        /// </summary>
        public bool HasErrors { get; set; }

        public override bool CanExecute(object parameter)
        {
            // Needs a selected Hausbank and at least one selected Zahlung; ExecuteAsync checks
            // this again itself.
            return this.viewModel != null && this.viewModel.SelectedHausbank != null && this.viewModel.SelectedZahlungen.Any();
        }

        public override async Task ExecuteAsync(object parameter)
        {
            this.viewModel.BankingViewModel.IsBusy = true;

            if (CanExecute(parameter))
            {
                ShowPaymentsReportCommandResult result = new ShowPaymentsReportCommandResult();

                var bankingBase = new CP.Banking.Banking();

                // Snapshot of the selection, used both for creating the file and later for
                // ReportManager.Payments.
                List<IPayment> zahlungen = this.viewModel.SelectedZahlungen.ToList();

                // The file date defaults to now. If the first payment has at least one
                // PaymentStack, that stack's UebermittlungsDatum is used instead, because the ?.
                // chain yields null only when PaymentStacks is null or empty. So only payment [0]
                // decides the date.
                DateTime erstellungsdatum = DateTime.Now;
                if (zahlungen.Count > 0 && zahlungen[0].PaymentStacks?.FirstOrDefault()?.UebermittlungsDatum != null)
                {
                    erstellungsdatum = zahlungen[0].PaymentStacks.FirstOrDefault().UebermittlungsDatum;
                }

                // The current security user and the selected Hausbank go in with the payments. The
                // returned object carries either ValidationErrors or the file content and
                // transmission data.
                ZahlungUebermittlungResultat zahlungUebermittlungResult = await bankingBase.CreatePaymentFileAsync(SecurityUserCache.Current, zahlungen, this.viewModel.SelectedHausbank, erstellungsdatum, true);

                // Success needs a returned result whose ValidationErrors list is null or empty; a
                // null result counts as failure.
                result.IsSuccess = zahlungUebermittlungResult != null && (zahlungUebermittlungResult.ValidationErrors == null || zahlungUebermittlungResult.ValidationErrors.Count == 0);

                if (!result.IsSuccess)
                {
                    StringBuilder sb = new StringBuilder();

                    // ValidationErrors is enumerated only when the result itself is present;
                    // otherwise no error lines are listed.
                    foreach (ZahlungUebermittlungError bankingError in zahlungUebermittlungResult?.ValidationErrors ?? Enumerable.Empty<ZahlungUebermittlungError>())
                    {
                        sb.AppendLine("- " + bankingError.ErrorMessage);
                    }

                    // Each validation error becomes a "- message" line, placed into the localized
                    // error text together with the error title.
                    result.Message = string.Format(BankingLocalization.ExportPaymentsForTransferErrorData, BankingLocalization.ErrorTile, sb.ToString());                    
                }
                else if (zahlungUebermittlungResult.FileContent == null || string.IsNullOrWhiteSpace(zahlungUebermittlungResult.FileContent.ToString()))
                {
                    // A result without validation errors but with null or whitespace FileContent
                    // is also treated as a failure, with the no-data message.
                    result.Message = BankingLocalization.ExportPaymentsForTransferErrorNoData;
                    result.IsSuccess = false;
                }
                else
                {
                    result.FileFormat = zahlungUebermittlungResult.ZahlungsFormat;
                    result.FileContent = zahlungUebermittlungResult.FileContent;
                    result.Pain001Content = zahlungUebermittlungResult.Pain001Content;
                    result.DTATransactions = zahlungUebermittlungResult.DTATransactions;
                    result.Übermittlungsdatum = erstellungsdatum;
                    result.AuftragNummer = zahlungUebermittlungResult.AuftragNummer;
                    // IsVertrag is true when the selected Hausbank has a non-blank Bankschluessel.
                    result.IsVertrag = !string.IsNullOrWhiteSpace(this.viewModel.SelectedHausbank.Bankschluessel);
                }

                // The report's selection is cleared on every run that passed CanExecute, including
                // a failed one, so after a failure the report holds no payments.
                this.parentViewModel.PaymentsReportViewModel.SelectedZahlungen.Clear();

                this.viewModel.BankingViewModel.IsBusy = false;

                if (result != null)
                {
                    if (result.IsSuccess)
                    {
                        this.HasErrors = false;

                        // The report receives the same Zahlungen and Hausbank that were used to
                        // build the file.
                        this.viewModel.SelectedZahlungen.ToList().ForEach(this.parentViewModel.PaymentsReportViewModel.SelectedZahlungen.Add);
                        this.parentViewModel.PaymentsReportViewModel.SelectedHausbank = this.viewModel.SelectedHausbank;

                        // The report gets exactly one PaymentsSubmitData entry, which replaces
                        // whatever PaymentDataList held before.
                        List<PaymentsSubmitData> data = new List<PaymentsSubmitData>
                        {
                            new PaymentsSubmitData
                            {
                                PaymentsFileContent = result.FileContent,
                                Pain001Content = result.Pain001Content,
                                DTATransactions = result.DTATransactions,
                                PaymentsFileFormat = result.FileFormat,
                                SelectedHausbank = this.viewModel.SelectedHausbank,
                                Übermittlungsdatum = result.Übermittlungsdatum,
                                AuftragNummer = result.AuftragNummer,
                                IsVertrag = result.IsVertrag
                            }
                        };

                        this.parentViewModel.PaymentsReportViewModel.PaymentDataList.Clear();

                        if (data != null)
                        {
                            data.ForEach(this.parentViewModel.PaymentsReportViewModel.PaymentDataList.Add);
                        }

                        // ReportManager is set through static members, so these values are shared
                        // with anything that reads ReportManager afterwards.
                        ReportManager.Payments = zahlungen;
                        
                        ReportManager.ChangeExecutionDate = true;

                        // The view type is switched last, after all the report data is in place.
                        this.parentViewModel.SubmitPaymentsViewType = SubmitPaymentsViewType.PaymentsReport;
                    }
                    else
                    {
                        this.HasErrors = true;
                        // The alert shows either the validation list or the no-data message built
                        // above.
                        DialogService.Current.Alert(result.Message, BankingLocalization.ErrorTile, true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Carries the outcome of one ExecuteAsync run from building the file to updating the views.
    /// </summary>
    class ShowPaymentsReportCommandResult
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public string FileName { get; set; }
        public string FileContent { get; set; }
        public string Pain001Content { get; set; }
        public List<DTATransactionResult> DTATransactions { get; set; }
        public ZahlungsFormat FileFormat { get; set; }
        public DateTime Übermittlungsdatum { get; set; }
        public int AuftragNummer { get; set; }
        public bool IsVertrag { get; set; }
    }
}
