/*
 * Drives the created-payments screen: on activation it marks the banking view busy, resets the
 * shared menu to a single entry that switches to the Belegleser view, and loads the house banks on
 * a BackgroundWorker. When that load completes, the house bank list is rebuilt with a leading
 * placeholder and the active banks, and its first item is selected. That selection change reaches
 * OnPropertyChanged, which runs LoadZahlungListCommand for the selected bank. Selecting or
 * clearing a payment adds or removes the Edit, Delete and accounting-data menu entries, and
 * Deactivated empties the payment list and drops the property handler.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.CP.Banking;
using ELNOVAN.UI.Banking.Commands.CreatedPayments;
using ELNOVAN.UI.Banking.Commands.Zahlungen;
using ELNOVAN.UI.Banking.Model;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using Telerik.ReportViewer.Common;
using log4net;

namespace ELNOVAN.UI.Banking.ViewModels.CreatedPayments
{
    using Hausbank = ELNOVAN.Common.Banking.Hausbank;
    public class CreatedPaymentsViewModel : BankingViewModelBase, ILoadZahlungViewModel, IDeleteZahlungViewModel, IEditAccountingDataViewModel, IEditZahlungCommandViewModel
    {
        #region Fields

        /// <summary>
        /// Used only to log a warning when loading the house banks fails.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private IPayment selectedZahlung;

        private HausbankListItem selectedHausbankListItem;
        /// <summary>
        /// Readonly, so the bound instance stays the same and its contents are replaced in place on
        /// each load.
        /// </summary>
        private readonly ObservableCollection<HausbankListItem> hausbankItemList = new ObservableCollection<HausbankListItem>();
        private ICommand editPaymentCommand;
        private ICommand editAccountingDataCommand;
        #endregion

        public CreatedPaymentsViewModel(BankingViewModel bankingViewModel) : base(bankingViewModel)
        {
            // Both commands are built once per instance and reused across activations; the edit
            // command is tied to the CreatedPayments view type.
            this.EditPaymentCommand = new EditZahlungCommand(this, BankingViewType.CreatedPayments);
            this.EditAccountingDataCommand = new EditAccountingDataCommand(this);
        }
        
        #region Properties
        public ObservableCollection<IPayment> ZahlungList { get; } = new ObservableCollection<IPayment>();

        public IPayment SelectedZahlung
        {
            get { return this.selectedZahlung; }
            set { this.Set(() => this.SelectedZahlung, ref this.selectedZahlung, value); }
        }

        public ObservableCollection<HausbankListItem> HausbankItemList
        {
            get { return this.hausbankItemList; }
        }

        public HausbankListItem SelectedHausbankListItem
        {
            get { return this.selectedHausbankListItem; }
            set { this.Set(() => this.SelectedHausbankListItem, ref this.selectedHausbankListItem, value); }
        }
        /// <summary>
        /// Always false for this screen.
        /// </summary>
        public bool IsReadOnly => false;

        public ICommand EditPaymentCommand
        {
            get { return this.editPaymentCommand; }
            set { this.Set(() => this.EditPaymentCommand, ref this.editPaymentCommand, value); }
        }

        public ICommand EditAccountingDataCommand
        {
            get { return this.editAccountingDataCommand; }
            set { this.Set(() => this.EditAccountingDataCommand, ref this.editAccountingDataCommand, value); }
        }
        #endregion

        public override void Activated()
        {
            base.Activated();
            this.BankingViewModel.IsBusy = true;
            // Activated and Deactivated must come in pairs: each activation adds one handler and
            // each deactivation removes one, so two activations in a row would load the payment
            // list twice per selection change.
            this.PropertyChanged += this.OnPropertyChanged;
            // Clearing first drops entries left by the previous view, so the menu starts with only
            // the "new" entry added below.
            this.BankingViewModel.Menu.Clear();
            this.SetMenuItem(BankingLocalization.MenuNew, new RelayCommand(obj => { this.BankingViewModel.BankingViewType = BankingViewType.Belegleser; }));
            this.LoadHausbankListAsync();
        }

        public override void Deactivated()
        {
            base.Deactivated();
            this.ZahlungList.Clear();
            this.PropertyChanged -= this.OnPropertyChanged;
        }

        #region IZahlungView

        public void LoadZahlungList()
        {
            // Callers must ensure a house bank item is selected, since its Hausbank is read here;
            // for the placeholder item that Hausbank is null.
            var loadPaymentListCommand = new LoadZahlungListCommand(this, false, this.selectedHausbankListItem.Hausbank);
            loadPaymentListCommand.Execute(null);
        }

        #endregion

        #region private methods

        private void LoadHausbankListAsync()
        {
            var backgroundWorker = new System.ComponentModel.BackgroundWorker();

            // Runs on a worker thread and only fetches the house banks for the current user; the
            // collections are not touched here.
            backgroundWorker.DoWork += (sender, args) =>
            {
                ELNOVAN.CP.Banking.Banking banking = new ELNOVAN.CP.Banking.Banking();
                args.Result = banking.GetAllHausbank(SecurityUserCache.Current);
            };

            // BackgroundWorker raises this on the thread that started it when that thread has a
            // synchronization context, so the bound collection is updated here rather than in
            // DoWork.
            backgroundWorker.RunWorkerCompleted += (sender, args) =>
            {
                // On failure the error is logged, busy is cleared and the list keeps its previous
                // contents.
                if (args.Error != null)
                {
                    log.Warn("CreatedPaymentsViewModel => Exception occured while loading the house banks. Exception: " + args.Error.Message + ", StackTrace: " + args.Error.StackTrace);
                    this.BankingViewModel.IsBusy = false;
                    return;
                }

                // A result that is not a List<Hausbank>, such as null, leaves the list and
                // selection unchanged.
                if (args.Result is List<Hausbank> result)
                {
                    this.HausbankItemList.Clear();
                    // Index 0 is always the "no house bank selected" placeholder, carrying a null
                    // Hausbank.
                    this.HausbankItemList.Add(new HausbankListItem(BankingLocalization.NoHausbankSelected, null));
                    // Deactivated banks are skipped; for example three banks with one deactivated
                    // give three items: the placeholder plus two banks.
                    result.Where(h => !h.Deactivated).ToList().ForEach(r =>
                    {
                        this.HausbankItemList.Add(new HausbankListItem(string.Format(BankingLocalization.HausbankListItemFormat, r.Kurzbezeichnung, r.BankInstitut, r.BankKonto), r));
                    });
                    // This assignment goes through Set, and OnPropertyChanged answers it by
                    // loading the payments for the placeholder.
                    this.SelectedHausbankListItem = this.HausbankItemList[0];
                }
            };

            backgroundWorker.RunWorkerAsync();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.SelectedHausbankListItem))
            {
                // Guards LoadZahlungList, which dereferences the selected item.
                if (this.SelectedHausbankListItem != null)
                {
                    this.LoadZahlungList();
                }
            }

            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.SelectedZahlung))
            {
                // Re-evaluated on every change of SelectedZahlung; a new DeleteZahlungCommand is
                // built each time, but it is only added when no Delete entry exists yet, and
                // LoadZahlungList is handed to it as a delegate.
                this.SetPaymentRelatedMenuItem(BankingLocalization.Edit, this.EditPaymentCommand);
                this.SetPaymentRelatedMenuItem(BankingLocalization.Delete, new DeleteZahlungCommand(this, this.LoadZahlungList));
                this.SetPaymentRelatedMenuItem(BankingLocalization.AccountingDataMenuItem, this.EditAccountingDataCommand);
            }
        }

        /// <summary>
        /// Menu entries are keyed by header: one is added when a payment is selected and the header
        /// is missing, and removed when none is selected and it exists. For example, selecting a
        /// payment adds three entries, selecting another adds none, and clearing the selection
        /// removes all three.
        /// </summary>
        private void SetPaymentRelatedMenuItem(string header, ICommand command)
        {
            if (this.SelectedZahlung != null && !this.BankingViewModel.Menu.Any(m => m.Header == header))
            {
                this.BankingViewModel.Menu.Add(new ELNOVAN.UI.Common.ViewModels.MenuViewModel(header, command));
            }

            if (this.SelectedZahlung == null && this.BankingViewModel.Menu.Any(m => m.Header == header))
            {
                this.BankingViewModel.Menu.Remove(this.BankingViewModel.Menu.Find(b => b.Header == header));
            }
        }

        /// <summary>
        /// With add true the entry is appended without a duplicate check; with add false the first
        /// entry with that header is removed, if any.
        /// </summary>
        private void SetMenuItem(string header, ICommand command, bool add = true)
        {
            if (add)
            {
                this.BankingViewModel.Menu.Add(new ELNOVAN.UI.Common.ViewModels.MenuViewModel(header, command));
            }
            else
            {
                if (this.BankingViewModel.Menu.Any(m => m.Header == header))
                {
                    this.BankingViewModel.Menu.Remove(this.BankingViewModel.Menu.Find(b => b.Header == header));
                }
            }
        }

        #endregion
    }
}
