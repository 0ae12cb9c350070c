/*
 * View model for one step of payment submission: the user picks a house bank, sees its payments,
 * keeps a selection with running totals per currency, and then either builds a payment file or
 * moves payments to the archive. Activated hooks the handlers and starts loading house banks on a
 * background worker. When that finishes, the first list item is selected, and OnPropertyChanged
 * then reloads the payments and rebuilds the menu. Each change to the selection recomputes the CHF
 * and EUR totals. A successful file build is passed to the parent's report view model, which then
 * replaces this view.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.CP.Banking;
using ELNOVAN.UI.Banking.Commands.CreatedPayments;
using ELNOVAN.UI.Banking.Commands.SubmitPayments;
using ELNOVAN.UI.Banking.Commands.Zahlungen;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.Model;
using ELNOVAN.UI.Banking.Reports;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Banking.ViewModels.SubmitPayments
{
    using UebermittlungsFormat = ELNOVAN.Common.Enums.UebermittlungsFormat;
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    using Hausbank = ELNOVAN.Common.Banking.Hausbank;
    public class SelectPaymentsViewModel : BankingViewModelBase, ILoadZahlungViewModel, ISubmitPaymentsViewModel, IEditAccountingDataViewModel, IEditZahlungCommandViewModel
    {
        public ObservableCollection<IPayment> ZahlungList { get; } = new ObservableCollection<IPayment>();

        public ObservableCollection<HausbankListItem> HausbankItemList { get; } = new ObservableCollection<HausbankListItem>();

        /// <summary>
        /// Activated attaches the totals handler to whatever collection is stored here at that
        /// moment, so the totals follow only that instance.
        /// </summary>
        private ObservableCollection<IPayment> selectedZahlungen = new ObservableCollection<IPayment>();

        private IPayment selectedZahlung;

        private HausbankListItem selectedHausbankListItem;

        private string totalAmountChf;

        private string totalAmountEuro;

        private readonly SubmitPaymentsViewModel parentViewModel;

        /// <summary>
        /// When false, Activated only clears the busy flag. It neither rebuilds the menu nor
        /// reloads house banks and payments.
        /// </summary>
        private bool loadDataWhenActivated = true;

        private ICommand editPaymentCommand;

        private ICommand editAccountingDataCommand;

        public SelectPaymentsViewModel(BankingViewModel bankingViewModel, SubmitPaymentsViewModel parentViewModel)
            : base(bankingViewModel)
        {
            // Kept so a built payment file can be handed to the parent's report view model, and so
            // the parent's view type can be switched.
            this.parentViewModel = parentViewModel;
            this.EditAccountingDataCommand = new EditAccountingDataCommand(this);
            this.EditPaymentCommand = new EditZahlungCommand(this, BankingViewType.SubmitPayments);
        }

        public ObservableCollection<IPayment> SelectedZahlungen
        {
            get
            {
                return this.selectedZahlungen;
            }

            set
            {
                this.Set(() => this.SelectedZahlungen, ref this.selectedZahlungen, value);
            }
        }

        public IPayment SelectedZahlung
        {
            get
            {
                return this.selectedZahlung;
            }

            set
            {
                this.Set(() => this.SelectedZahlung, ref this.selectedZahlung, value);
            }
        }

        public HausbankListItem SelectedHausbankListItem
        {
            get
            {
                return this.selectedHausbankListItem;
            }

            set
            {
                this.Set(() => this.SelectedHausbankListItem, ref this.selectedHausbankListItem, value);
            }
        }

        public string TotalAmountChf
        {
            get
            {
                return this.totalAmountChf;
            }

            set
            {
                this.Set(() => this.TotalAmountChf, ref this.totalAmountChf, value);
            }
        }

        public string TotalAmountEuro
        {
            get
            {
                return this.totalAmountEuro;
            }

            set
            {
                this.Set(() => this.TotalAmountEuro, ref this.totalAmountEuro, value);
            }
        }

        public bool LoadDataWhenActivated
        {
            get
            {
                return this.loadDataWhenActivated;
            }

            set
            {
                this.Set(() => this.LoadDataWhenActivated, ref this.loadDataWhenActivated, value);
            }
        }

        /// <summary>
        /// Null both when nothing is selected and when the placeholder item, whose Hausbank is
        /// null, is selected. The menu commands' CanExecute relies on this.
        /// </summary>
        public Hausbank SelectedHausbank
        {
            get
            {
                if (this.SelectedHausbankListItem == null)
                {
                    return null;
                }

                return this.SelectedHausbankListItem.Hausbank;
            }
        }

        public ICommand EditPaymentCommand
        {
            get
            {
                return this.editPaymentCommand;
            }

            set
            {
                this.Set(() => this.EditPaymentCommand, ref this.editPaymentCommand, value);
            }
        }

        public ICommand EditAccountingDataCommand
        {
            get
            {
                return this.editAccountingDataCommand;
            }

            set
            {
                this.Set(() => this.EditAccountingDataCommand, ref this.editAccountingDataCommand, value);
            }
        }

       /// <summary>
       /// On the loading path this method leaves IsBusy set. Within this file, the worker's
       /// completion handler clears it only when the worker fails.
       /// </summary>
       public override void Activated()
        {
            base.Activated();

            this.BankingViewModel.IsBusy = true;

            // Unsubscribing before subscribing keeps each handler attached exactly once, however
            // often the view is activated.
            this.PropertyChanged -= this.OnPropertyChanged;
            this.PropertyChanged += this.OnPropertyChanged;

            this.SelectedZahlungen.CollectionChanged -= this.SelectedZahlungenOnCollectionChanged;
            this.SelectedZahlungen.CollectionChanged += this.SelectedZahlungenOnCollectionChanged;

            if (this.LoadDataWhenActivated)
            {
                this.SetMenu();

                // Returns at once because the house banks are fetched on a BackgroundWorker. The
                // payments load later, when the worker's completion selects the first item.
                this.LoadHausbankListAsync();
            }
            else
            {
                this.BankingViewModel.IsBusy = false;
            }
        }

        public override void Deactivated()
        {
            base.Deactivated();

            this.BankingViewModel.Menu.Clear();

            // Undoes the subscriptions made in Activated, so a deactivated view no longer reacts
            // to property or selection changes.
            this.SelectedZahlungen.CollectionChanged -= this.SelectedZahlungenOnCollectionChanged;
            this.ZahlungList.Clear();
            this.PropertyChanged -= this.OnPropertyChanged;
        }

        /// <summary>
        /// Requires a selected list item. Its Hausbank may still be null when the placeholder is
        /// selected. The callback runs after the command has filled ZahlungList: it drops payments
        /// with errors and then selects everything that remains.
        /// </summary>
        public void LoadZahlungList()
        {
            LoadZahlungListCommand command = new LoadZahlungListCommand(this, false, this.selectedHausbankListItem.Hausbank, (Action)(() =>
            {
                this.SelectedZahlungen.Clear();

                // Faulty payments are removed unless their bank's DtaTeilnehmer is Giro800. The
                // ToList snapshot lets ZahlungList be changed while this loop runs.
                this.ZahlungList.Where(z => z.HasErrors && z.Hausbank.DtaTeilnehmer != UebermittlungsFormat.Giro800.ToString()).ToList().ForEach(e =>
                    {
                        this.ZahlungList.Remove(this.ZahlungList.Find(z => z.PaymentId == e.PaymentId));
                    });
                // Each Add raises CollectionChanged, so the totals are recomputed once per added
                // payment.
                this.ZahlungList.ToList().ForEach(this.SelectedZahlungen.Add);
            }));

            command.Execute(null);
        }

        public void SetMenu()
        {
            this.BankingViewModel.Menu.Clear();

            // The selection is cleared before everything is added, so no payment is selected
            // twice.
            this.SetMenuItem(BankingLocalization.SelectAll, new RelayCommand(o => { this.SelectedZahlungen.Clear(); this.ZahlungList.ToList().ForEach(this.SelectedZahlungen.Add); }));
            this.SetMenuItem(BankingLocalization.DeselectAll, new RelayCommand(o => { this.SelectedZahlungen.Clear(); }));
            this.SetMenuItem(BankingLocalization.InvertSelection, new RelayCommand(o =>
            {
                // The snapshot is needed because Clear empties the collection that is compared
                // against. Payments are matched by PaymentId, not by reference.
                var currentlySelected = this.SelectedZahlungen.ToList();
                this.SelectedZahlungen.Clear();
                this.ZahlungList.Where(z => !currentlySelected.Any(c => z.PaymentId == c.PaymentId)).ToList().ForEach(this.SelectedZahlungen.Add);
            }));
            this.SetMenuItem(
                BankingLocalization.SubmitPayments,
                new RelayCommand(async p => await this.ShowPaymentsReportAsync(this.SelectedHausbank, this.SelectedZahlungen.ToList()), p => { return this.SelectedHausbank != null && this.SelectedZahlungen.Any(); }));

            // The archive entry is offered only to users who hold the Administrator role.
            if (SecurityUserCache.Current.CheckAccess(Role.Administrator))
            {
                this.SetMenuItem(
                    BankingLocalization.MoveToPaymentArchive,
                    new RelayCommand(async p => await this.MoveToArchiveAsync(this.SelectedHausbank, this.SelectedZahlungen.ToList()), p => { return this.SelectedHausbank != null && this.SelectedZahlungen.Any(); }));
            }
        }

        /// <summary>
        /// Builds a payment file from the given payments. On success it fills the parent's report
        /// view model and switches to the report view. On failure it shows an alert and the view
        /// stays where it is.
        /// </summary>
        public async Task ShowPaymentsReportAsync(Hausbank hausbank, List<IPayment> selectedZahlungList)
        {
            this.BankingViewModel.IsBusy = true;

            var result = new ShowPaymentsReportCommandResult();

            var banking = new CP.Banking.Banking();

            var zahlungen = selectedZahlungList;

            // Defaults to now. If the first payment's first stack already has a transmission date,
            // that date is used instead, so a payment sent before is rebuilt with its original
            // date.
            var erstellungsdatum = DateTime.Now;

            try
            {
            if (zahlungen.Count > 0
                && zahlungen[0].PaymentStacks != null
                && zahlungen[0].PaymentStacks.FirstOrDefault()?.UebermittlungsDatum != null)
            {
                erstellungsdatum = zahlungen[0]?.PaymentStacks.FirstOrDefault()?.UebermittlungsDatum ?? DateTime.MinValue;
            }

            var createPaymentFileResult = await banking.CreatePaymentFileAsync(SecurityUserCache.Current, zahlungen, hausbank, erstellungsdatum, true);

            // Success means a result came back and it has no validation errors. A result that is
            // null counts as a failure.
            result.IsSuccess = createPaymentFileResult != null && (createPaymentFileResult.ValidationErrors == null || createPaymentFileResult.ValidationErrors.Count == 0);

            if (!result.IsSuccess)
            {
                StringBuilder descriptionBuilder = new StringBuilder();

                if (createPaymentFileResult != null)
                {
                    // Each validation error becomes one line of the form "- message". When the
                    // result is null, the description stays empty.
                    foreach (ZahlungUebermittlungError errorEntry in createPaymentFileResult.ValidationErrors)
                    {
                        descriptionBuilder.AppendLine("- " + errorEntry.ErrorMessage);
                    }
                }

                result.Message = string.Format(BankingLocalization.ExportPaymentsForTransferErrorData, BankingLocalization.ErrorTile, descriptionBuilder);
            }
            else if (createPaymentFileResult?.FileContent == null || string.IsNullOrWhiteSpace(createPaymentFileResult.FileContent))
            {
                result.Message = BankingLocalization.ExportPaymentsForTransferErrorNoData;
                result.IsSuccess = false;
            }
            else
            {
                result.FileFormat = createPaymentFileResult.ZahlungsFormat;
                result.FileContent = createPaymentFileResult.FileContent;
                result.Pain001Content = createPaymentFileResult.Pain001Content;
                result.DTATransactions = createPaymentFileResult.DTATransactions;
                result.Übermittlungsdatum = erstellungsdatum;
                result.AuftragNummer = createPaymentFileResult.AuftragNummer;
                // Treated as a contract when the house bank has a non-blank Bankschluessel.
                result.IsVertrag = !string.IsNullOrWhiteSpace(hausbank.Bankschluessel);
            }

            // The report's earlier selection is cleared whether the build succeeded or failed. If
            // an exception is thrown, it is skipped, but the finally block still clears the busy
            // flag before the exception propagates.
            this.parentViewModel.PaymentsReportViewModel.SelectedZahlungen.Clear();
            }
            finally
            {
                this.BankingViewModel.IsBusy = false;
            }

            if (result.IsSuccess)
            {
                // Runs after the busy flag has been cleared. The report receives a copy of the
                // selection, exactly one PaymentsSubmitData entry and the static ReportManager
                // settings before the parent's view type changes.
                selectedZahlungList.ToList().ForEach(this.parentViewModel.PaymentsReportViewModel.SelectedZahlungen.Add);
                this.parentViewModel.PaymentsReportViewModel.SelectedHausbank = hausbank;

                var data = new List<PaymentsSubmitData>();
                data.Add(new PaymentsSubmitData
                {
                    PaymentsFileContent = result.FileContent,
                    Pain001Content = result.Pain001Content,
                    DTATransactions = result.DTATransactions,
                    PaymentsFileFormat = result.FileFormat,
                    SelectedHausbank = hausbank,
                    Übermittlungsdatum = result.Übermittlungsdatum,
                    AuftragNummer = result.AuftragNummer,
                    IsVertrag = result.IsVertrag
                });

                this.parentViewModel.PaymentsReportViewModel.PaymentDataList.Clear();
                data.ForEach(this.parentViewModel.PaymentsReportViewModel.PaymentDataList.Add);
                // These are static fields on ReportManager, so they are shared by every report
                // that reads them afterwards.
                ReportManager.Payments = zahlungen;
                ReportManager.ChangeExecutionDate = true;

                this.parentViewModel.SubmitPaymentsViewType = SubmitPaymentsViewType.PaymentsReport;
            }
            else
            {
                DialogService.Current.Alert(result.Message, BankingLocalization.ErrorTile, true);
            }
        }

        /// <summary>
        /// Archives payments by setting their UebermittlungsDatum to now. Nothing happens unless
        /// the user confirms. The busy flag is not set during this work.
        /// </summary>
        public async Task MoveToArchiveAsync(Hausbank hausbank, List<IPayment> selectedZahlungList)
        {
            if (DialogService.Current.Confirm(BankingLocalization.MoveToPaymentArchiveDescription, BankingLocalization.MoveToPaymentArchiveTitle))
            {
                var banking = new CP.Banking.Banking();

                // Every payment is checked first. If any one of them is not in a stack, an alert
                // shows its execution date and amount, and nothing is saved.
                foreach (var selectedZahlung in selectedZahlungList)
                {
                    if (!await banking.IsInStapelAsync(SecurityUserCache.Current, selectedZahlung.PaymentId))
                    {
                        DialogService.Current.Alert(string.Format(BankingLocalization.CannotMoveToPaymentArchive, selectedZahlung.ExecutionDate.ToShortDateString(), selectedZahlung.Amount), BankingLocalization.CannotMoveToPaymentArchiveTitle, false);
                        return;
                    }
                }

                // Each payment is loaded fresh and saved on the thread pool, one at a time. If a
                // save throws partway through, the payments saved before it stay saved.
                foreach (var selectedZahlung in selectedZahlungList)
                {
                    var existingZahlung = await Task.Run(() => banking.GetZahlungById(SecurityUserCache.Current, selectedZahlung.PaymentId));

                    existingZahlung.UebermittlungsDatum = DateTime.Now;

                    await Task.Run(() => banking.SaveZahlung(SecurityUserCache.Current, existingZahlung));
                }

                // Reloads the payments for the current house bank, so the archived ones drop out
                // of the list.
                this.LoadZahlungList();
            }
        }

        /// <summary>
        /// Not awaitable despite its name: it starts a BackgroundWorker and returns. GetAllHausbank
        /// runs off the UI thread. BackgroundWorker raises the completion handler on the starting
        /// thread's synchronization context, which is why the lists can be touched there.
        /// </summary>
        private void LoadHausbankListAsync()
        {
            var backgroundWorker = new System.ComponentModel.BackgroundWorker();

            backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(
                (sender, args) =>
                {
                    var banking = new CP.Banking.Banking();

                    args.Result = banking.GetAllHausbank(SecurityUserCache.Current);
                });

            backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(
                (sender, args) =>
                {
                    // On failure only the busy flag is cleared. The list, the selection and the
                    // menu keep their previous state.
                    if (args.Error != null)
                    {
                        this.BankingViewModel.IsBusy = false;
                        return;
                    }

                    // If the result is not a List<Hausbank>, nothing is changed at all.
                    var result = args.Result as List<Hausbank>;

                    if (result != null)
                    {
                        this.HausbankItemList.Clear();

                        // The "select house bank" placeholder is added unless the call returned
                        // exactly one active house bank. With a single bank it is preselected directly.
                        // Deactivated banks are not counted, so the list is never left empty.
                        if (result.Count(h => !h.Deactivated) != 1)
                        {
                            this.HausbankItemList.Add(new HausbankListItem(BankingLocalization.SelectHausbank, null));
                        }

                        // Only active banks are listed, each shown as short name, institute and
                        // account number.
                        result.Where(h => !h.Deactivated).ToList().ForEach(r =>
                          {
                              this.HausbankItemList.Add(new HausbankListItem(string.Format(BankingLocalization.HausbankListItemFormat, r.Kurzbezeichnung, r.BankInstitut, r.BankKonto), r));
                          });

                        // Selecting the first item raises PropertyChanged, which loads the
                        // payments.
                        this.SelectedHausbankListItem = this.HausbankItemList[0];
                    }
                });

            backgroundWorker.RunWorkerAsync();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only a change to a non-null SelectedHausbankListItem reacts here. Selecting the
            // placeholder still reloads the payments (with a null bank) but clears the menu, so
            // submitting and archiving are unavailable.
            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.SelectedHausbankListItem) && this.SelectedHausbankListItem != null)
            {
                this.LoadZahlungList();

                if (this.SelectedHausbankListItem.Hausbank == null)
                {
                    this.BankingViewModel.Menu.Clear();
                }
                else
                {
                    this.SetMenu();
                }
            }
        }

        /// <summary>
        /// Both totals are recomputed from the whole selection on every change. For example, 100
        /// CHF and 50.5 CHF give "150.50 Fr." under the current culture. Currencies other than CHF
        /// and EUR are not counted, and a currency with no selected payments shows an empty string.
        /// </summary>
        private void SelectedZahlungenOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            if (this.SelectedZahlungen.Any(z => z.Currency == "CHF"))
            {
                this.TotalAmountChf = string.Format("{0:N2} {1}", this.SelectedZahlungen.Where(z => z.Currency == "CHF").Sum(z => z.Amount), "Fr.");
            }
            else
            {
                this.TotalAmountChf = string.Empty;
            }

            if (this.SelectedZahlungen.Any(z => z.Currency == "EUR"))
            {
                this.TotalAmountEuro = string.Format("{0:N2} {1}", this.SelectedZahlungen.Where(z => z.Currency == "EUR").Sum(z => z.Amount), "€");
            }
            else
            {
                this.TotalAmountEuro = string.Empty;
            }
        }

        /// <summary>
        /// With add left true, an item is appended, even if one with the same header already
        /// exists. With false, the first item with that header is removed. Every call in this class
        /// uses the default.
        /// </summary>
        private void SetMenuItem(string header, ICommand command, bool add = true)
        {
            if (add)
            {
                this.BankingViewModel.Menu.Add(new MenuViewModel(header, command));
            }
            else
            {
                if (this.BankingViewModel.Menu.Any(m => m.Header == header))
                {
                    this.BankingViewModel.Menu.Remove(this.BankingViewModel.Menu.Find(b => b.Header == header));
                }
            }
        }
    }
}
