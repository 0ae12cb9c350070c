using ELNOVAN.Common.Banking;
using ELNOVAN.CP.Banking;
using ELNOVAN.UI.Banking.Commands.SubmitPayments;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.Model;
using log4net;
using ELNOVAN.UI.Banking.Reports;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.ViewModels;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Text;
using Telerik.Reporting;
using Telerik.ReportViewer.Common;
using Telerik.Windows.Controls;
using Telerik.Windows.Diagrams.Core;
using ELNOVAN.UI.Banking.DialogService;

namespace ELNOVAN.UI.Banking.ViewModels.SubmitPayments
{
    using Hausbank = ELNOVAN.Common.Banking.Hausbank;
    /// <summary>
    /// Represents the payments report view model.
    /// </summary>
    /// <seealso cref="ELNOVAN.UI.Banking.ViewModels.Common.BankingViewModelBase" />
    /// <seealso cref="ELNOVAN.UI.Banking.ViewModels.SubmitPayments.ISubmitPaymentsViewModel" />
    public class PaymentsReportViewModel : BankingViewModelBase, ISubmitPaymentsViewModel
    {
        #region Properties

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly SubmitPaymentsViewModel parentViewModel;

        /// <summary>
        /// Gets or sets the report source.
        /// </summary>
        /// <value>
        /// The report source.
        /// </value>
        public ReportSource ReportSource
        {
            get { return this.reportSource; }
            set { Set(() => this.ReportSource, ref this.reportSource, value); }
        }
        private Telerik.Reporting.ReportSource reportSource;

        private readonly ObservableCollection<Reports.PaymentsSubmitData> paymentDataList = new ObservableCollection<PaymentsSubmitData>();

        /// <summary>
        /// Gets or sets the selected hausbank.
        /// </summary>
        /// <value>
        /// The selected hausbank.
        /// </value>
        public Hausbank SelectedHausbank
        {
            get { return selectedHausbank; }
            set { Set(() => SelectedHausbank, ref selectedHausbank, value); }
        }
        private Hausbank selectedHausbank;

        /// <summary>
        /// Gets or sets the selected zahlungen.
        /// </summary>
        /// <value>
        /// The selected zahlungen.
        /// </value>
        public ObservableCollection<IPayment> SelectedZahlungen
        {
            get { return selectedZahlungen; }
            set { Set(() => SelectedZahlungen, ref selectedZahlungen, value); }
        }
        private ObservableCollection<IPayment> selectedZahlungen = new ObservableCollection<IPayment>();

        /// <summary>
        /// Gets the payment data list.
        /// </summary>
        /// <value>
        /// The payment data list.
        /// </value>
        public ObservableCollection<PaymentsSubmitData> PaymentDataList
        {
            get { return paymentDataList; }
        }

        /// <summary>
        /// Gets or sets the cancel command
        /// </summary>
        /// <value>
        /// The cancel command.
        /// </value>
        public ICommand CancelCommand
        {
            get { return this.cancelCommand; }
            private set { Set(() => CancelCommand, ref this.cancelCommand, value); }
        }
        private ICommand cancelCommand;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PaymentsReportViewModel" /> class.
        /// </summary>
        /// <param name="bankingViewModel">The banking viewmodel.</param>
        /// <param name="parentViewModel">The parent viewmodel.</param>
        public PaymentsReportViewModel(BankingViewModel bankingViewModel, SubmitPaymentsViewModel parentViewModel)
            : base(bankingViewModel)
        {
            this.parentViewModel = parentViewModel;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Implements the <see cref="BankingViewModelBase" /> or the <see cref="ViewModelBase" /> tasks to be executed
        /// when the view model is activated. Should execute only when the view model was deactivated prior.
        /// </summary>
        public override void Activated()
        {
            base.Activated();

            // The cancel command is created again on each activation, since it is bound to the
            // parent view model that switches views.
            this.CancelCommand = new CancelSubmitPaymentsCommand(this.parentViewModel);

            // The shared menu is cleared before this screen's items are added, so entries from the
            // previous screen do not remain; deactivation clears it again.
            this.BankingViewModel.Menu.Clear();
            // The handler is async void through the lambda; failures inside
            // TransmitTransactionsAsync are caught there, so none reach the command.
            this.SetMenuItem(BankingLocalization.ZahlungenDatenÜbermitteln, new RelayCommand(async p => await this.TransmitTransactionsAsync()), true);
            this.SetMenuItem(BankingLocalization.Cancel, this.CancelCommand, true);

            this.SetReportSource();
        }

        /// <summary>
        /// Implements the <see cref="BankingViewModelBase" /> or the <see cref="ViewModelBase" /> tasks to be executed
        /// when the view model is deactivated. Should execute only when the view model was activated prior.
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();

            this.BankingViewModel.Menu.Clear();
        }

        private void SetReportSource()
        {
            // The report is created from its type name at render time, so a rename of the report
            // class or assembly must be reflected in this string.
            var reportSource = new TypeReportSource()
            {
                TypeName = "ELNOVAN.UI.Banking.Reports.PaymentsReport, ELNOVAN.UI.Banking"
            };

            var mandantNumber = SecurityUserCache.Current.CurrentMandant.MandantNumber;
            var sprache = SecurityUserCache.Current.CurrentMandant.Sprache;
            // A client without a language falls back to the current thread culture, and only the
            // two-letter code is used, so "fr-CH" becomes "fr". Every language other than "fr"
            // gets the German texts.
            var mandantLanguage = System.Globalization.CultureInfo.CreateSpecificCulture(sprache ?? System.Threading.Thread.CurrentThread.CurrentCulture.Name).TwoLetterISOLanguageName;

            reportSource.Parameters.Add("sprache", mandantLanguage);
            reportSource.Parameters.Add("mandantNumber", mandantNumber);

            var paymentDataList = this.PaymentDataList;
            // The header describes a single house bank: it is taken from the first entry, so all
            // entries are expected to share it.
            if (paymentDataList != null && paymentDataList.Count > 0)
            {
                var hausbank = paymentDataList[0].SelectedHausbank;

                reportSource.Parameters.Add("titel", (mandantLanguage == "fr" ? "Ordre de paiement" : "Zahlungsauftrag"));
                reportSource.Parameters.Add("auftraggeberBank", (mandantLanguage == "fr" ? "Banque du donneur d'ordre" : "Finanzinstitut des Auftraggebers"));
                reportSource.Parameters.Add("auftraggeberNr", string.Format(mandantLanguage == "fr" ? "Format de transmission: {0}" : "Übermittlungsformat: {0}", hausbank.DtaTeilnehmer));

                var builder = new StringBuilder();
                if (!string.IsNullOrWhiteSpace(hausbank.AuftraggeberName))
                {
                    builder.AppendLine(hausbank.AuftraggeberName.ToString());
                }

                if (!string.IsNullOrWhiteSpace(hausbank.AuftraggeberAdresse))
                {
                    builder.AppendLine(hausbank.AuftraggeberAdresse.ToString());
                }

                // Postcode and place share one line; the trim drops the separating blank when
                // either part is missing, and both missing give an empty line.
                var secondaryLine = hausbank.AuftraggeberPlzNeu.HasValue ? hausbank.AuftraggeberPlzNeu.ToString() : string.Empty;
                secondaryLine += " ";
                secondaryLine += !string.IsNullOrWhiteSpace(hausbank.AuftraggeberOrt) ? hausbank.AuftraggeberOrt.ToString() : string.Empty;

                // Append rather than AppendLine, so the address ends without a trailing line
                // break.
                builder.Append(secondaryLine.Trim());

                var bankAddressBuilder = new StringBuilder();
                if (!string.IsNullOrWhiteSpace(hausbank.BankInstitut))
                {
                    bankAddressBuilder.AppendLine(hausbank.BankInstitut.ToString());
                }

                secondaryLine = !string.IsNullOrWhiteSpace(hausbank.BankPLZ) ? hausbank.BankPLZ.ToString() : string.Empty;
                secondaryLine += " ";
                secondaryLine += !string.IsNullOrWhiteSpace(hausbank.BankOrt) ? hausbank.BankOrt.ToString() : string.Empty;

                bankAddressBuilder.Append(secondaryLine.Trim());

                reportSource.Parameters.Add("auftraggeberAdresse", builder.ToString());
                reportSource.Parameters.Add("auftraggeberKonto", string.Format(mandantLanguage == "fr" ? "Compte: {0}" : "Konto: {0}", hausbank.BankKonto));
                reportSource.Parameters.Add("auftraggeberBankAdresse", bankAddressBuilder.ToString());
                reportSource.Parameters.Add("übermittlungsdatum", string.Format(mandantLanguage == "fr" ? "Date d'établissement: {0}" : "Erstellungsdatum: {0}", paymentDataList[0].Übermittlungsdatum.Date.ToLongDateString()));
            }
            else
            {
                reportSource.Parameters.Add("titel", (mandantLanguage == "fr" ? "Ordre de paiement" : "Vergütungsauftrag"));
                reportSource.Parameters.Add("auftraggeberBank", string.Empty);
                reportSource.Parameters.Add("auftraggeberAdresse", string.Empty);
                reportSource.Parameters.Add("auftraggeberKonto", string.Format(mandantLanguage == "fr" ? "Compte: {0}" : "Konto: {0}", string.Empty));
                reportSource.Parameters.Add("auftraggeberNr", string.Empty);
                reportSource.Parameters.Add("auftraggeberBankAdresse", string.Empty);
                reportSource.Parameters.Add("übermittlungsdatum", string.Format(mandantLanguage == "fr" ? "Date d'établissement: {0}" : "Erstellungsdatum: {0}", string.Empty));
            }

            // Set from the payments held by ReportManager, not from SelectedZahlungen; false when
            // that list is null or none of its execution dates lie before the current moment.
            reportSource.Parameters.Add("hasChangedExecutionDate", ReportManager.Payments?.Any(p => p.ExecutionDate < DateTime.Now) ?? false);

            this.ReportSource = reportSource;
        }

        #endregion

        #region

        /// <summary>
        /// With add false, the first item with a matching header is removed, and nothing happens if
        /// none matches; headers are compared as plain strings.
        /// </summary>
        private void SetMenuItem(string header, ICommand command, bool add = true)
        {
            if (add)
            {
                this.BankingViewModel.Menu.Add(new MenuViewModel(header, command));
            }
            else if (this.BankingViewModel.Menu.Any(m => m.Header == header))
            {
                this.BankingViewModel.Menu.Remove(this.BankingViewModel.Menu.Find(b => b.Header == header));
            }
        }

        /// <summary>
        /// Checks that bank communication is allowed, moves overdue payments to the next bank
        /// working day, hands the selection and house bank to the transmit view model, then lets
        /// the user choose manual file transfer or a direct bank connection.
        /// </summary>
        private async Task TransmitTransactionsAsync()
        {
            try
            {
                this.BankingViewModel.IsBusy = true;

                var banking = new CP.Banking.Banking();

                Log.Debug("TransmitTransactionsAsync => Check if bank communication is allowed or not.");

                var transactionsAllowed = await banking.IsBankCommunicationAllowedAsync(SecurityUserCache.Current);

                Log.Debug(string.Format("{0} => Finished checking if bank communication is allowed or not. Result: {1}", "TransmitTransactionsAsync", transactionsAllowed));

                // The busy flag is cleared before any dialog is shown, so the user can answer it;
                // the catch block clears it again for failures that happen before this point.
                this.BankingViewModel.IsBusy = false;

                if (transactionsAllowed)
                {
                    //Move every payment whose execution date has passed to the next bank working day
                    if (this.SelectedZahlungen.Any(p => p.ExecutionDate < DateTime.Now))
                    {
                        var payments = await banking.UpdatePaymentsToNextBankWorkingDayAsync(SecurityUserCache.Current, this.SelectedZahlungen.Where(p => p.ExecutionDate < DateTime.Now).ToList());
                        this.SelectedZahlungen.ToList().RemoveAll(p => payments.Any(pp => pp.PaymentId == p.PaymentId));

                        var tmpZahlungenList = new List<IPayment>();

                        // Payments the bank call returned are collected first and removed in a
                        // second loop, because removing from SelectedZahlungen while enumerating
                        // it would throw; they are matched to the returned ones by PaymentId.
                        foreach (var zahlung in this.SelectedZahlungen)
                        {
                            if (payments.Any(p => p.PaymentId == zahlung.PaymentId))
                            {
                                tmpZahlungenList.Add(zahlung);
                            }
                        }
                        foreach (var zahlung in tmpZahlungenList)
                        {
                            this.SelectedZahlungen.Remove(zahlung);
                        }

                        // The returned payments replace the removed entries, so each overdue
                        // payment appears once, carrying its moved execution date, and sits at the
                        // end of the collection.
                        this.SelectedZahlungen.AddRange(payments);
                    }

                    Log.Debug(string.Format("{0} => SelectedZahlungen Count: {1}", "TransmitTransactionsAsync", this.SelectedZahlungen.Count));

                    // The transmit view model receives a fresh copy of the selection: clearing
                    // first keeps payments from an earlier attempt from being carried over.
                    this.parentViewModel.TransmitToFinancialInstituteViewModel.SelectedZahlungen.Clear();
                    this.SelectedZahlungen.ToList().ForEach(this.parentViewModel.TransmitToFinancialInstituteViewModel.SelectedZahlungen.Add);

                    Log.Debug(string.Format("{0} => SelectedZahlungen Count: {1}, TransmitToFinancialInstituteViewModel.SelectedZahlungen.Count: {2}", "TransmitTransactionsAsync", this.SelectedZahlungen.Count, this.parentViewModel.TransmitToFinancialInstituteViewModel.SelectedZahlungen.Count));

                    this.parentViewModel.TransmitToFinancialInstituteViewModel.SelectedHausbank = this.SelectedHausbank;

                    Log.Debug(string.Format("{0} => After Hausbank selected. SelectedZahlungen Count: {1}, TransmitToFinancialInstituteViewModel.SelectedZahlungen.Count: {2}", "TransmitTransactionsAsync", this.SelectedZahlungen.Count, this.parentViewModel.TransmitToFinancialInstituteViewModel.SelectedZahlungen.Count));

                    // Without a bank URL on the house bank, the e-banking URL is looked up by BC
                    // number; a missing institute yields a null URL, which is still handed on for
                    // manual transmission.
                    if (string.IsNullOrEmpty(this.SelectedHausbank.BankURL))
                    {
                        var bankInstitute = await new CP.Banking.Banking().GetByBcNumberAsync(SecurityUserCache.Current, this.SelectedHausbank.BCNummer);

                        var ebankingUrl = bankInstitute?.EbankingUrl;

                        Log.Debug("TransmitTransactionsAsync => Url from BankInstitute-Liste: " + ebankingUrl + " ");

                        var result = await BankingDialogService.Instance.ShowPaymentBankInstituteDialogAsync(this.SelectedHausbank);

                        if (result == PaymentBankInstituteDialogResult.ManualTransmission)
                        {
                            this.CreatePaymentFile(ebankingUrl);
                        }
                        else if (result == PaymentBankInstituteDialogResult.CrealogixTransmission)
                        {
                            await this.OpenCrealogixConnectionAsync();
                        }
                        // Returning here keeps the dialog from being shown a second time for the
                        // same transmission.
                        return;
                    }

                    Log.Debug("TransmitTransactionsAsync => Url from Selected Hausbank: " + this.SelectedHausbank.BankURL + " ");

                    var dialogResult = await BankingDialogService.Instance.ShowPaymentBankInstituteDialogAsync(this.SelectedHausbank);

                    if (dialogResult == PaymentBankInstituteDialogResult.ManualTransmission)
                    {
                        this.CreatePaymentFile(this.SelectedHausbank.BankURL);
                    }
                    else if (dialogResult == PaymentBankInstituteDialogResult.CrealogixTransmission)
                    {
                        await this.OpenCrealogixConnectionAsync();
                    }

                }
                else
                {
                    Log.Warn("TransmitTransactionsAsync => No communication to the financial institutes is allowed at the moment.");
                    ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(BankingLocalization.NoBankCommunicationAllowed, BankingLocalization.NoBankCommunicationAllowedTitle);
                }
            }
            catch (Exception ex)
            {
                Log.Warn("TransmitTransactionsAsync => No communication to the financial institutes is allowed at the moment. Exception: " + ex.Message + ", StackTrace: " + ex.StackTrace);
                this.BankingViewModel.IsBusy = false;
                ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(BankingLocalization.NoBankCommunicationAllowed, BankingLocalization.NoBankCommunicationAllowedTitle);
            }

        }

        /// <summary>
        /// Switches the parent to the transmit view in manual mode and stores the URL on the house
        /// bank held by that view model, which was set from SelectedHausbank just before.
        /// </summary>
        private void CreatePaymentFile(string bankUrl)
        {
            this.parentViewModel.TransmitToFinancialInstituteViewModel.IsManualTransmission = true;
            this.parentViewModel.TransmitToFinancialInstituteViewModel.SelectedHausbank.BankURL = bankUrl;
            this.parentViewModel.SubmitPaymentsViewType = SubmitPaymentsViewType.TransmitToFinancialInstitute;

            Log.Debug("CreatePaymentFile => After pain-File created. Bank Url: " + bankUrl);
        }

        /// <summary>
        /// A bank key is required for a direct connection; without one the user is alerted with the
        /// account number and the view stays on the report.
        /// </summary>
        private async Task OpenCrealogixConnectionAsync()
        {
            if (!this.SelectedHausbank.BankschluesselId.HasValue)
            {
                ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(string.Format(BankingLocalization.NoBankKeyEntered, this.SelectedHausbank.BankKonto), BankingLocalization.NoBankKeyEnteredTitle);
                return;
            }

            this.parentViewModel.TransmitToFinancialInstituteViewModel.IsManualTransmission = false;
            this.parentViewModel.SubmitPaymentsViewType = SubmitPaymentsViewType.TransmitToFinancialInstitute;

            Log.Debug("CreatePaymentFile => After submitting payments to Crealogix");
        }

        #endregion
    }
}
