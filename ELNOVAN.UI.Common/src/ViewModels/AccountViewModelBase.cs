using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Helper;
using ELNOVAN.Common.Interfaces;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Helper;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.Model;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Common.ViewModels
{
    /// <summary>
    /// Base of the booking-entry screens: the bookings of a finance account in a grid and the one
    /// being edited, with its contra account, cost unit and VAT selections kept in step with it.
    /// Choosing another booking while the current one has unsaved changes parks the choice in
    /// CurrentAccountEntryTemp and calls SaveAndSwitchBooking; the subclass saves and reports the
    /// outcome through RaiseEditingFinished, and on success the parked booking becomes current.
    /// </summary>
    public abstract class AccountViewModelBase<TEntry, TModule> : BaseViewModel, IAccountViewModelBase
        where TEntry : BusinessObject, IBooking, new()
        where TModule : class
    {
        private readonly ObservableCollection<TEntry> accountingEntries = new ObservableCollection<TEntry>();
        private readonly ObservableCollection<Sachkonto> allAccounts = new ObservableCollection<Sachkonto>();
        private readonly ObservableCollection<Kostenkonto> allCostUnits = new ObservableCollection<Kostenkonto>();
        private readonly ObservableCollection<Mehrwertsteuer> allVatCodes = new ObservableCollection<Mehrwertsteuer>();
        private readonly ObservableCollection<BuchungVorlage> allBookingTemplates = new ObservableCollection<BuchungVorlage>();
        private readonly ObservableCollection<AccountEntryKindModel> accountEntryKinds = new ObservableCollection<AccountEntryKindModel>();

        private TEntry currentAccountEntry;
        private TEntry lastAccountEntry;
        private Sachkonto financialAccount;
        private Sachkonto selectedContraAccount;
        private string selectedContraAccountNr;
        private Kostenkonto selectedCostUnit;
        private string selectedCostUnitNr;
        private Mehrwertsteuer selectedVat;
        private AccountEntryKindModel selectedAccountEntryKind;
        private string contraAccountText;
        private string costUnitText;
        private BuchungVorlage selectedBookingTemplate;
        private string selectBookingTemplateFilterText;
        private decimal totalBalance;
        private decimal unmodifiedTotalBalance;
        private decimal restBalance;
        private decimal totalAmountChf;
        private string totalAmountHeader;
        private SaldoViewType saldoViewType;
        private bool ignoreUpdatingCurrentAccountEntry;
        private bool ignoreUpdatingCurrentAccountEntryOnce;
        private bool isAccountEntryDateFocused;
        private bool isBookingTemplateDialogShown;
        private bool isNewBookingTemplateVisible;
        private bool canEditBookingDate;
        private bool shouldCreateNewBookingTemplate;
        private bool selectFirstEntry = true;
        private ICommand newCommand;
        private ICommand saveCommand;
        private ICommand deleteCommand;
        private ICommand cancelCommand;
        private ICommand showBookingTemplatesCommand;
        private ICommand clearVatSelectionCommand;
        private ICommand repeatDataFromLastAccountEntryCommand;
        private ICommand selectBookingTemplateCommand;
        private ICommand cancelSelectBookingTemplateCommand;

        /// <summary>
        /// Set while a booking is loaded into the selectors, so filling them does not write back into
        /// the booking or count as an edit.
        /// </summary>
        private bool isLoadingEntry;

        protected AccountViewModelBase(TModule moduleViewModel)
        {
            ModuleViewModel = moduleViewModel;
        }

        public TModule ModuleViewModel { get; private set; }

        public event EventHandler<CompletedEventArgs> FinishedEditing;

        #region Bookings

        public ObservableCollection<TEntry> AccountingEntries => accountingEntries;

        /// <summary>
        /// The booking being edited. Setting it switches to that booking: directly when the current
        /// one has no unsaved changes, otherwise through SaveAndSwitchBooking. While
        /// IgnoreUpdatingCurrentAccountEntry is set (a list being refilled) the value is dropped, and
        /// IgnoreUpdatingCurrentAccountEntryOnce drops the next value only.
        /// </summary>
        public TEntry CurrentAccountEntry
        {
            get { return currentAccountEntry; }
            set
            {
                if (IgnoreUpdatingCurrentAccountEntry)
                {
                    return;
                }

                if (IgnoreUpdatingCurrentAccountEntryOnce)
                {
                    IgnoreUpdatingCurrentAccountEntryOnce = false;
                    return;
                }

                if (ReferenceEquals(value, currentAccountEntry))
                {
                    return;
                }

                CurrentAccountEntryTemp = value;
                if (currentAccountEntry != null && currentAccountEntry.HasChanges && !IsReadOnly)
                {
                    SaveAndSwitchBooking();
                }
                else
                {
                    SetCurrentAccountEntry(value);
                    CurrentAccountEntryTemp = null;
                }
            }
        }

        /// <summary>
        /// The booking chosen while the current one still had to be saved.
        /// </summary>
        public TEntry CurrentAccountEntryTemp { get; set; }

        public IBooking CurrentBooking => CurrentAccountEntry;

        public TEntry LastAccountEntry
        {
            get { return lastAccountEntry; }
            set { Set(() => LastAccountEntry, ref lastAccountEntry, value); }
        }

        /// <summary>
        /// The date short inputs ("5", "5.3") are completed from: the last booking's date, else the
        /// start of the accounting period.
        /// </summary>
        public DateTime LastAccountEntryDate =>
            LastAccountEntry?.Buchungsdatum ?? SecurityUserCache.Current?.CurrentAccountingDateBegin ?? DateTime.Today;

        public Sachkonto FinancialAccount
        {
            get { return financialAccount; }
            set { Set(() => FinancialAccount, ref financialAccount, value); }
        }

        /// <summary>
        /// An exported booking is final and can no longer be changed.
        /// </summary>
        public bool IsReadOnly => CurrentAccountEntry != null && CurrentAccountEntry.ExportBuchungRunId.HasValue;

        public bool IgnoreUpdatingCurrentAccountEntry
        {
            get { return ignoreUpdatingCurrentAccountEntry; }
            set { Set(() => IgnoreUpdatingCurrentAccountEntry, ref ignoreUpdatingCurrentAccountEntry, value); }
        }

        public bool IgnoreUpdatingCurrentAccountEntryOnce
        {
            get { return ignoreUpdatingCurrentAccountEntryOnce; }
            set { Set(() => IgnoreUpdatingCurrentAccountEntryOnce, ref ignoreUpdatingCurrentAccountEntryOnce, value); }
        }

        public RadGridView Grid { get; set; }

        /// <summary>
        /// Whether the view selects the first booking of the grid when it loads.
        /// </summary>
        public bool SelectFirstEntry
        {
            get { return selectFirstEntry; }
            set { Set(() => SelectFirstEntry, ref selectFirstEntry, value); }
        }

        #endregion

        #region Selections

        public ObservableCollection<Sachkonto> AllAccounts => allAccounts;

        public ObservableCollection<Kostenkonto> AllCostUnits => allCostUnits;

        public ObservableCollection<Mehrwertsteuer> AllVatCodes => allVatCodes;

        public ObservableCollection<BuchungVorlage> AllBookingTemplates => allBookingTemplates;

        public ObservableCollection<AccountEntryKindModel> AccountEntryKinds => accountEntryKinds;

        /// <summary>
        /// With the kinds shown, the contra accounts offered are those of the chosen kind.
        /// </summary>
        public AccountEntryKindModel SelectedAccountEntryKind
        {
            get { return selectedAccountEntryKind; }
            set
            {
                if (Set(() => SelectedAccountEntryKind, ref selectedAccountEntryKind, value))
                {
                    FillAccounts();
                }
            }
        }

        /// <summary>
        /// Choosing a contra account writes its number into the booking and, when the account names
        /// a default cost unit and the booking has none, chooses that cost unit.
        /// </summary>
        public Sachkonto SelectedContraAccount
        {
            get { return selectedContraAccount; }
            set
            {
                if (Set(() => SelectedContraAccount, ref selectedContraAccount, value) && !isLoadingEntry && CurrentAccountEntry != null)
                {
                    CurrentAccountEntry.Gegenkonto = value?.KontoNr;
                    SelectedContraAccountNr = value?.KontoNr;
                    if (value != null && ShowCostUnit && !string.IsNullOrEmpty(value.DefaultKostenkontoNr) && string.IsNullOrEmpty(CurrentAccountEntry.Kostenträger))
                    {
                        SelectedCostUnit = AllCostUnits.FirstOrDefault(c => c.KostenkontoNr == value.DefaultKostenkontoNr);
                    }
                }
            }
        }

        public string SelectedContraAccountNr
        {
            get { return selectedContraAccountNr; }
            set { Set(() => SelectedContraAccountNr, ref selectedContraAccountNr, value); }
        }

        public Kostenkonto SelectedCostUnit
        {
            get { return selectedCostUnit; }
            set
            {
                if (Set(() => SelectedCostUnit, ref selectedCostUnit, value) && !isLoadingEntry && CurrentAccountEntry != null)
                {
                    CurrentAccountEntry.Kostenträger = value?.KontoNr;
                    SelectedCostUnitNr = value?.KontoNr;
                }
            }
        }

        public string SelectedCostUnitNr
        {
            get { return selectedCostUnitNr; }
            set { Set(() => SelectedCostUnitNr, ref selectedCostUnitNr, value); }
        }

        /// <summary>
        /// Choosing a VAT code writes its kind, code and rate into the booking and computes the VAT
        /// amount; clearing it clears them.
        /// </summary>
        public Mehrwertsteuer SelectedVat
        {
            get { return selectedVat; }
            set
            {
                if (Set(() => SelectedVat, ref selectedVat, value) && !isLoadingEntry && CurrentAccountEntry != null)
                {
                    CurrentAccountEntry.SteuerArt = value?.Art;
                    CurrentAccountEntry.SteuerCode = value?.Code;
                    CurrentAccountEntry.SteuerSatz = value?.Satz;
                    CalculateVat();
                }
            }
        }

        /// <summary>
        /// The text typed into the contra account field; saved as the contra account when no account
        /// was chosen.
        /// </summary>
        public string ContraAccountText
        {
            get { return contraAccountText; }
            set { Set(() => ContraAccountText, ref contraAccountText, value); }
        }

        public string CostUnitText
        {
            get { return costUnitText; }
            set { Set(() => CostUnitText, ref costUnitText, value); }
        }

        public bool ShowAccountKind => SecurityUserCache.Current?.ShowAccountKind ?? false;

        public bool ShowCostUnit => SecurityUserCache.Current?.CurrentMandant?.ShowCostUnit ?? false;

        public bool ShowVatCode => SecurityUserCache.Current?.CurrentMandant?.ShowVatCode ?? false;

        #endregion

        #region Booking templates

        public BuchungVorlage SelectedBookingTemplate
        {
            get { return selectedBookingTemplate; }
            set { Set(() => SelectedBookingTemplate, ref selectedBookingTemplate, value); }
        }

        public string SelectBookingTemplateFilterText
        {
            get { return selectBookingTemplateFilterText; }
            set { Set(() => SelectBookingTemplateFilterText, ref selectBookingTemplateFilterText, value); }
        }

        public ICommand SelectBookingTemplateCommand
        {
            get { return selectBookingTemplateCommand; }
            set { Set(() => SelectBookingTemplateCommand, ref selectBookingTemplateCommand, value); }
        }

        public ICommand CancelSelectBookingTemplateCommand
        {
            get { return cancelSelectBookingTemplateCommand; }
            set { Set(() => CancelSelectBookingTemplateCommand, ref cancelSelectBookingTemplateCommand, value); }
        }

        public bool IsBookingTemplateDialogShown
        {
            get { return isBookingTemplateDialogShown; }
            set { Set(() => IsBookingTemplateDialogShown, ref isBookingTemplateDialogShown, value); }
        }

        public bool IsNewBookingTemplateVisible
        {
            get { return isNewBookingTemplateVisible; }
            set { Set(() => IsNewBookingTemplateVisible, ref isNewBookingTemplateVisible, value); }
        }

        /// <summary>
        /// Whether saving the booking also stores it as a new booking template.
        /// </summary>
        public bool ShouldCreateNewBookingTemplate
        {
            get { return shouldCreateNewBookingTemplate; }
            set { Set(() => ShouldCreateNewBookingTemplate, ref shouldCreateNewBookingTemplate, value); }
        }

        #endregion

        #region Balances

        /// <summary>
        /// The balance of the finance account, including the unsaved amounts of the current booking.
        /// </summary>
        public decimal TotalBalance
        {
            get { return totalBalance; }
            set { Set(() => TotalBalance, ref totalBalance, value); }
        }

        /// <summary>
        /// The balance of the finance account as the server returned it.
        /// </summary>
        public decimal UnmodifiedTotalBalance
        {
            get { return unmodifiedTotalBalance; }
            set { Set(() => UnmodifiedTotalBalance, ref unmodifiedTotalBalance, value); }
        }

        /// <summary>
        /// What is left of TotalAmountChf to book (see CalculateRestBalance).
        /// </summary>
        public decimal RestBalance
        {
            get { return restBalance; }
            set { Set(() => RestBalance, ref restBalance, value); }
        }

        /// <summary>
        /// The amount being split into bookings (a debit is positive, a credit negative).
        /// </summary>
        public decimal TotalAmountChf
        {
            get { return totalAmountChf; }
            set { Set(() => TotalAmountChf, ref totalAmountChf, value); }
        }

        public string TotalAmountHeader
        {
            get { return totalAmountHeader; }
            set { Set(() => TotalAmountHeader, ref totalAmountHeader, value); }
        }

        public SaldoViewType SaldoViewType
        {
            get { return saldoViewType; }
            set { Set(() => SaldoViewType, ref saldoViewType, value); }
        }

        public virtual bool ShowSaldo => false;

        public virtual bool CanShowAccountBalance => true;

        public virtual bool IsPaymentGridVisible => true;

        #endregion

        #region View state and commands

        public bool IsAccountEntryDateFocused
        {
            get { return isAccountEntryDateFocused; }
            set { Set(() => IsAccountEntryDateFocused, ref isAccountEntryDateFocused, value); }
        }

        public bool CanEditBookingDate
        {
            get { return canEditBookingDate; }
            set { Set(() => CanEditBookingDate, ref canEditBookingDate, value); }
        }

        public ICommand NewCommand
        {
            get { return newCommand; }
            set { Set(() => NewCommand, ref newCommand, value); }
        }

        public ICommand SaveCommand
        {
            get { return saveCommand; }
            set { Set(() => SaveCommand, ref saveCommand, value); }
        }

        public ICommand DeleteCommand
        {
            get { return deleteCommand; }
            set { Set(() => DeleteCommand, ref deleteCommand, value); }
        }

        public ICommand CancelCommand
        {
            get { return cancelCommand; }
            set { Set(() => CancelCommand, ref cancelCommand, value); }
        }

        public ICommand ShowBookingTemplatesCommand
        {
            get { return showBookingTemplatesCommand; }
            set { Set(() => ShowBookingTemplatesCommand, ref showBookingTemplatesCommand, value); }
        }

        public ICommand ClearVatSelectionCommand
        {
            get { return clearVatSelectionCommand; }
            set { Set(() => ClearVatSelectionCommand, ref clearVatSelectionCommand, value); }
        }

        public ICommand RepeatDataFromLastAccountEntryCommand
        {
            get { return repeatDataFromLastAccountEntryCommand; }
            set { Set(() => RepeatDataFromLastAccountEntryCommand, ref repeatDataFromLastAccountEntryCommand, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Detaches the handlers the subclasses attach in Activated, so activating again does not
        /// add them twice.
        /// </summary>
        public override void Deactivated()
        {
            if (SecurityUserCache.Current != null)
            {
                SecurityUserCache.Current.PropertyChanged -= OnSecurityUserPropertyChanged;
                if (SecurityUserCache.Current.CurrentMandant != null)
                {
                    SecurityUserCache.Current.CurrentMandant.PropertyChanged -= OnCurrentMandantPropertyChanged;
                }
            }

            FinishedEditing -= OnFinishedEditing;
            base.Deactivated();
        }

        /// <summary>
        /// A new booking dated like the last one, of the chosen kind, with the next document number.
        /// It counts as unchanged until the user edits it.
        /// </summary>
        public TEntry CreateNewAccountEntry()
        {
            var entry = new TEntry
            {
                Buchungsdatum = LastAccountEntry?.Buchungsdatum ?? CurrentAccountEntry?.Buchungsdatum
            };

            if (entry is Buchung buchung)
            {
                buchung.MandantID = SecurityUserCache.Current.CurrentMandantID;
                buchung.Konto = FinancialAccount?.SachkontoNr;
                buchung.CurrentFinanzkonto = FinancialAccount?.SachkontoNr;
                if (SelectedAccountEntryKind != null)
                {
                    buchung.AccountEntryKind = SelectedAccountEntryKind.AccountEntryKind;
                }
            }

            CreateNewBuchungsnummer(entry);
            entry.ResetChanges();
            return entry;
        }

        /// <summary>
        /// With automatic document numbers, a new booking takes the highest numeric document number
        /// of the bookings shown plus one (1 when there is none).
        /// </summary>
        protected virtual void CreateNewBuchungsnummer(TEntry entry)
        {
            if (SecurityUserCache.Current == null || !SecurityUserCache.Current.AutoUpdateBelegNummer)
            {
                return;
            }

            long highest = 0;
            foreach (var booking in AccountingEntries)
            {
                if (long.TryParse(booking.Belegnummer, out long number) && number > highest)
                {
                    highest = number;
                }
            }

            entry.Belegnummer = (highest + 1).ToString();
        }

        /// <summary>
        /// Makes the booking current without the save check of the CurrentAccountEntry setter, and
        /// fills the selectors from it.
        /// </summary>
        public void SetCurrentAccountEntry(TEntry entry)
        {
            if (currentAccountEntry != null)
            {
                currentAccountEntry.PropertyChanged -= OnAccountEntryPropertyChanged;
            }

            isLoadingEntry = true;
            try
            {
                currentAccountEntry = entry;
                OnPropertyChanged(GetPropertyName(() => CurrentAccountEntry));
                OnPropertyChanged(GetPropertyName(() => CurrentBooking));
                OnPropertyChanged(GetPropertyName(() => IsReadOnly));

                SelectCurrentAccountEntryKind();
                SelectedContraAccount = entry == null ? null : AllAccounts.FirstOrDefault(a => a.KontoNr == entry.Gegenkonto);
                SelectedContraAccountNr = entry?.Gegenkonto ?? string.Empty;
                ContraAccountText = string.Empty;
                SelectedCostUnit = entry == null ? null : AllCostUnits.FirstOrDefault(c => c.KontoNr == entry.Kostenträger);
                SelectedCostUnitNr = entry?.Kostenträger ?? string.Empty;
                CostUnitText = string.Empty;
                SelectedVat = entry == null || string.IsNullOrEmpty(entry.SteuerCode) ? null : AllVatCodes.FirstOrDefault(v => v.Code == entry.SteuerCode);
            }
            finally
            {
                isLoadingEntry = false;
            }

            if (entry != null)
            {
                entry.PropertyChanged += OnAccountEntryPropertyChanged;
            }

            UpdateTotalBalance();
        }

        /// <summary>
        /// Chooses the kind of the current booking: its own kind, a balance booking's kind, or the
        /// kind of its contra account; a new booking keeps the kind chosen so far. Falls back to the
        /// first kind.
        /// </summary>
        public void SelectCurrentAccountEntryKind()
        {
            if (AccountEntryKinds.Count == 0)
            {
                return;
            }

            var entry = CurrentAccountEntry;
            AccountEntryKindModel kind = null;
            if (entry != null && entry.IsNew && SelectedAccountEntryKind != null && AccountEntryKinds.Contains(SelectedAccountEntryKind))
            {
                kind = SelectedAccountEntryKind;
            }
            else if (entry != null)
            {
                kind = AccountEntryKinds.FirstOrDefault(k => k.AccountEntryKind == entry.AccountEntryKind)
                    ?? (entry.Saldobuchung ? AccountEntryKinds.FirstOrDefault(k => k.AccountEntryKind == AccountEntryKind.AccountBalance) : null);
                if (kind == null && !string.IsNullOrEmpty(entry.Gegenkonto))
                {
                    var contraAccount = AccountsCache.AllActiveNominalAccounts?.Find(a => a.KontoNr == entry.Gegenkonto);
                    kind = contraAccount == null ? null : AccountEntryKinds.FirstOrDefault(k => k.AccountEntryKind == contraAccount.AccountEntryKind);
                }
            }

            SelectedAccountEntryKind = kind ?? AccountEntryKinds.FirstOrDefault();
        }

        /// <summary>
        /// Fills Saldo (the running balance) and TagesSaldo (the balance at the end of each day) of
        /// the bookings shown, in date and document-number order, starting from the balance of the
        /// finance account before the first booking's day. Soll adds, Haben subtracts.
        /// </summary>
        public async Task CalculateBalanceAsync()
        {
            var ordered = AccountingEntries.Where(a => a.Buchungsdatum.HasValue)
                                           .OrderBy(a => a.Buchungsdatum)
                                           .ThenBy(a => a.BelegnummerSortable)
                                           .ToList();
            if (ordered.Count == 0 || FinancialAccount == null)
            {
                return;
            }

            var cashbook = new ELNOVAN.CP.Cashbook.Cashbook();
            var securityUser = SecurityUserCache.Current;
            var firstDay = ordered[0].Buchungsdatum.Value.Date;
            decimal openingBalance = await Task.Run(() => cashbook.GetTotalBalanceFirstDay(securityUser, securityUser.CurrentMandantID, firstDay.AddSeconds(-1.0), FinancialAccount.SachkontoNr));

            ApplyRunningBalances(ordered, openingBalance);
        }

        /// <summary>
        /// The running and day balances over bookings already in date order.
        /// </summary>
        private static void ApplyRunningBalances(System.Collections.Generic.IList<TEntry> orderedEntries, decimal openingBalance)
        {
            decimal balance = openingBalance;
            foreach (var day in orderedEntries.GroupBy(a => a.Buchungsdatum.Value.Date))
            {
                decimal dayBalance = balance + day.Sum(a => a.Soll.GetValueOrDefault() - a.Haben.GetValueOrDefault());
                foreach (var entry in day)
                {
                    balance += entry.Soll.GetValueOrDefault() - entry.Haben.GetValueOrDefault();
                    entry.Saldo = balance;
                    entry.TagesSaldo = dayBalance;
                }
            }
        }

        /// <summary>
        /// RestBalance is TotalAmountChf plus the debits and less the credits of the bookings shown:
        /// 0 when the amount is fully booked.
        /// </summary>
        public virtual void CalculateRestBalance()
        {
            RestBalance = TotalAmountChf
                          + AccountingEntries.Sum(b => b.Soll.GetValueOrDefault())
                          - AccountingEntries.Sum(b => b.Haben.GetValueOrDefault());
        }

        /// <summary>
        /// Gives the booking what is left to book: a negative rest as debit, a positive one as credit.
        /// </summary>
        public void SetRestBalance(TEntry entry)
        {
            if (entry == null)
            {
                return;
            }

            entry.Soll = RestBalance < 0 ? -RestBalance : 0m;
            entry.Haben = RestBalance > 0 ? RestBalance : 0m;
        }

        /// <summary>
        /// Writes the grid to an Excel file the user chooses.
        /// </summary>
        public async Task ExportAsExcelAsync()
        {
            if (Grid == null)
            {
                return;
            }

            string extension = "xlsx";
            string fileName = ELNOVAN.UI.Common.DialogService.DialogService.Current.SaveFileDialog(CommonLocalization.ExportAsExcelSaveDialogTitle,
                DateTime.Now.ToString("yyyyMMddHHmmss") + "_Export.xlsx", extension, string.Format(CommonLocalization.ExportAsExcelSaveDialogFilter, extension), 0);
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }

            using (Stream stream = File.Open(fileName, FileMode.Create))
            {
                Grid.ExportToXlsx(stream, new GridViewDocumentExportOptions
                {
                    ShowColumnFooters = true,
                    ShowColumnHeaders = true,
                    ShowGroupFooters = true
                });
            }
        }

        /// <summary>
        /// Saves the current booking and then switches to CurrentAccountEntryTemp through
        /// RaiseEditingFinished; a screen that does not switch this way leaves it empty.
        /// </summary>
        protected abstract void SaveAndSwitchBooking();

        /// <summary>
        /// Fills the current booking from SelectedBookingTemplate.
        /// </summary>
        protected virtual void SetBookingTemplate()
        {
            BookingTemplateHelper.SetBookingTemplate(this);
        }

        protected void RaiseEditingFinished(bool success)
        {
            FinishedEditing?.Invoke(this, new CompletedEventArgs(success));
        }

        /// <summary>
        /// After a successful save the parked booking becomes current.
        /// </summary>
        protected void OnFinishedEditing(object sender, CompletedEventArgs e)
        {
            if (!e.Success)
            {
                return;
            }

            var next = CurrentAccountEntryTemp;
            CurrentAccountEntryTemp = null;
            if (next != null)
            {
                SetCurrentAccountEntry(next);
            }
        }

        protected void OnSecurityUserPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(GetPropertyName(() => ShowAccountKind));
            FillAccounts();
        }

        /// <summary>
        /// A cost unit or VAT field the client no longer shows is cleared; a new VAT rounding
        /// recomputes the VAT amount.
        /// </summary>
        protected void OnCurrentMandantPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(GetPropertyName(() => ShowCostUnit));
            OnPropertyChanged(GetPropertyName(() => ShowVatCode));

            if (!ShowCostUnit)
            {
                SelectedCostUnit = null;
                SelectedCostUnitNr = string.Empty;
            }

            if (!ShowVatCode)
            {
                SelectedVat = null;
            }

            if (e.PropertyName == "VatRounding")
            {
                CalculateVat();
            }
        }

        /// <summary>
        /// The contra accounts offered: with the kinds shown, those the chosen kind's filter lets
        /// through; else all active ones. A chosen account that is no longer offered is cleared.
        /// </summary>
        private void FillAccounts()
        {
            var source = AccountsCache.AllActiveNominalAccounts;
            if (source == null)
            {
                return;
            }

            AllAccounts.Clear();
            foreach (var account in ShowAccountKind && SelectedAccountEntryKind != null ? source.Where(SelectedAccountEntryKind.Filter) : source)
            {
                AllAccounts.Add(account);
            }

            if (SelectedContraAccount != null && !AllAccounts.Contains(SelectedContraAccount))
            {
                SelectedContraAccount = null;
            }
        }

        /// <summary>
        /// The VAT amount of the current booking: the chosen rate on its debit, else on its credit,
        /// with the client's VAT rounding.
        /// </summary>
        private void CalculateVat()
        {
            var entry = CurrentAccountEntry;
            if (entry == null || SelectedVat == null)
            {
                if (entry != null && SelectedVat == null)
                {
                    entry.SteuerBetrag = null;
                }

                return;
            }

            decimal amount = entry.Soll > 0m ? entry.Soll.Value : (entry.Haben > 0m ? entry.Haben.Value : 0m);
            var mandant = SecurityUserCache.Current?.CurrentMandant;
            entry.SteuerBetrag = mandant == null ? VatHelper.CalculateVat(SelectedVat, amount) : VatHelper.CalculateVat(SelectedVat, amount, mandant.VatRounding);
        }

        /// <summary>
        /// TotalBalance follows the unsaved amounts of the current booking: the server balance less
        /// the booking's saved amount plus its amount now.
        /// </summary>
        private void UpdateTotalBalance()
        {
            var entry = CurrentAccountEntry;
            TotalBalance = entry == null
                ? UnmodifiedTotalBalance
                : UnmodifiedTotalBalance - entry.UnmodifiedBalance + entry.Soll.GetValueOrDefault() - entry.Haben.GetValueOrDefault();
        }

        /// <summary>
        /// Debit and credit exclude each other: a positive amount on one side sets the other to 0.
        /// Each amount change recomputes the VAT and the balance.
        /// </summary>
        private void OnAccountEntryPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var entry = CurrentAccountEntry;
            if (entry == null || isLoadingEntry)
            {
                return;
            }

            if (e.PropertyName == "Soll" && entry.Soll > 0m && entry.Haben.GetValueOrDefault() != 0m)
            {
                entry.Haben = 0m;
            }
            else if (e.PropertyName == "Haben" && entry.Haben > 0m && entry.Soll.GetValueOrDefault() != 0m)
            {
                entry.Soll = 0m;
            }

            if (e.PropertyName == "Soll" || e.PropertyName == "Haben")
            {
                CalculateVat();
                UpdateTotalBalance();
            }
        }

        #endregion
    }
}
