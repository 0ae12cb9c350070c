/*
 * Keeps the template being edited and four selectors (contra account, cost unit, VAT code and
 * entry kind) in sync in both directions. Setting CurrentBookingTemplate moves the PropertyChanged
 * handler to the new template and calls LoadSelectors, which fills the selectors from the template
 * while isLoadingTemplate is set. Picking in a selector afterwards writes the pick back into the
 * template. Activated must run first, because it fills the pick lists that LoadSelectors searches,
 * builds the commands and replaces the module menu's entries. A change to debit or credit
 * reassigns SelectedVat so that the VAT amount is recomputed.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Helper;
using ELNOVAN.UI.Cashbook.Commands.BookingTemplates;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.Model;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Cashbook.ViewModels.BookingTemplates
{
    /// <summary>
    /// The cash book's booking-template list: the templates of the client and the one being
    /// edited, whose contra account, cost unit and VAT code are picked from the cached lists.
    /// OpenBookingTemplatesCommand fills the list before the screen is shown; save, delete,
    /// export and import are the commands of the module menu. The Controlling module holds its
    /// own version of this screen (ELNOVAN.UI.Controlling.ViewModels.BookingTemplates).
    /// </summary>
    public class BookingTemplatesViewModel : BaseViewModel
    {
        private BuchungVorlage currentBookingTemplate;
        private BuchungVorlage lastBookingTemplate;
        private AccountEntryKindModel selectedAccountEntryKind;
        private Sachkonto selectedContraAccount;
        private Kostenkonto selectedCostUnit;
        private Mehrwertsteuer selectedVat;
        private string contraAccountText;
        private string costUnitText;
        private bool ignoreUpdatingCurrentAccountEntry;

        /// <summary>
        /// Set while the selectors are filled from a template, so they do not write back into it.
        /// </summary>
        private bool isLoadingTemplate;

        public BookingTemplatesViewModel(CashbookViewModel cashbookViewModel)
        {
            this.CashbookViewModel = cashbookViewModel;
        }

        public CashbookViewModel CashbookViewModel { get; }

        public ObservableCollection<BuchungVorlage> BookingTemplates { get; } = new ObservableCollection<BuchungVorlage>();

        public ObservableCollection<Sachkonto> AllAccounts { get; } = new ObservableCollection<Sachkonto>();

        public ObservableCollection<Kostenkonto> AllCostUnits { get; } = new ObservableCollection<Kostenkonto>();

        public ObservableCollection<Mehrwertsteuer> AllVatCodes { get; } = new ObservableCollection<Mehrwertsteuer>();

        public ObservableCollection<AccountEntryKindModel> AccountEntryKinds { get; } = new ObservableCollection<AccountEntryKindModel>();

        /// <summary>
        /// The template being edited. Dropped while IgnoreUpdatingCurrentAccountEntry is set (the
        /// list being refilled).
        /// </summary>
        public BuchungVorlage CurrentBookingTemplate
        {
            get { return this.currentBookingTemplate; }
            set
            {
                // Returning here leaves the old template, its handler and the selectors as they
                // were, so a binding that pushes null or another item while the list is refilled
                // changes nothing.
                if (this.IgnoreUpdatingCurrentAccountEntry)
                {
                    return;
                }

                // The old template is unhooked first. Otherwise a debit or credit change on a
                // template that is no longer shown would run the handler, and that would rewrite
                // the VAT fields of the current template.
                if (this.currentBookingTemplate != null)
                {
                    this.currentBookingTemplate.PropertyChanged -= this.OnCurrentBookingTemplatePropertyChanged;
                }

                this.Set(() => this.CurrentBookingTemplate, ref this.currentBookingTemplate, value);
                if (value != null)
                {
                    value.PropertyChanged += this.OnCurrentBookingTemplatePropertyChanged;
                }

                // This also runs for null, which sets both typed texts to null.
                this.LoadSelectors();
            }
        }

        public BuchungVorlage LastBookingTemplate
        {
            get { return this.lastBookingTemplate; }
            set { this.Set(() => this.LastBookingTemplate, ref this.lastBookingTemplate, value); }
        }

        public bool IgnoreUpdatingCurrentAccountEntry
        {
            get { return this.ignoreUpdatingCurrentAccountEntry; }
            set { this.Set(() => this.IgnoreUpdatingCurrentAccountEntry, ref this.ignoreUpdatingCurrentAccountEntry, value); }
        }

        public AccountEntryKindModel SelectedAccountEntryKind
        {
            get { return this.selectedAccountEntryKind; }
            set { this.Set(() => this.SelectedAccountEntryKind, ref this.selectedAccountEntryKind, value); }
        }

        public Sachkonto SelectedContraAccount
        {
            get { return this.selectedContraAccount; }
            set
            {
                this.Set(() => this.SelectedContraAccount, ref this.selectedContraAccount, value);
                // Without the flag, loading a template whose Gegenkonto "9999" is not in
                // AllAccounts would find no account, set the selector to null and write null back,
                // erasing "9999".
                if (!this.isLoadingTemplate && this.CurrentBookingTemplate != null)
                {
                    this.CurrentBookingTemplate.Gegenkonto = value?.SachkontoNr;
                }
            }
        }

        public Kostenkonto SelectedCostUnit
        {
            get { return this.selectedCostUnit; }
            set
            {
                this.Set(() => this.SelectedCostUnit, ref this.selectedCostUnit, value);
                if (!this.isLoadingTemplate && this.CurrentBookingTemplate != null)
                {
                    // The same guard applies here: a loaded cost unit missing from AllCostUnits
                    // must not be overwritten with null.
                    this.CurrentBookingTemplate.Kostenträger = value?.KostenkontoNr;
                }
            }
        }

        public Mehrwertsteuer SelectedVat
        {
            get { return this.selectedVat; }
            set
            {
                this.Set(() => this.SelectedVat, ref this.selectedVat, value);
                if (!this.isLoadingTemplate && this.CurrentBookingTemplate != null)
                {
                    var template = this.CurrentBookingTemplate;
                    // Art, code and rate are copied from the picked VAT entry. Picking none clears
                    // all of them and the amount as well.
                    template.SteuerArt = value?.Art;
                    template.SteuerCode = value?.Code;
                    template.SteuerSatz = value?.Satz;
                    // The base is Soll when it is positive, otherwise Haben, otherwise 0. For
                    // example, Soll 0 and Haben 100 give a base of 100, and Soll 50 gives 50. A
                    // null Soll fails the "> 0" test, so Haben is used. The mandant's VatRounding
                    // rounds the result.
                    template.SteuerBetrag = value == null ? (decimal?)null
                        : VatHelper.CalculateVat(value, (template.Soll > 0 ? template.Soll : template.Haben) ?? 0, SecurityUserCache.Current.CurrentMandant.VatRounding);
                }
            }
        }

        /// <summary>
        /// Typed contra account; the save takes it over when no account was picked.
        /// </summary>
        public string ContraAccountText
        {
            get { return this.contraAccountText; }
            set { this.Set(() => this.ContraAccountText, ref this.contraAccountText, value); }
        }

        /// <summary>
        /// Typed cost unit; the save takes it over when no cost unit was picked.
        /// </summary>
        public string CostUnitText
        {
            get { return this.costUnitText; }
            set { this.Set(() => this.CostUnitText, ref this.costUnitText, value); }
        }

        public bool ShowAccountKind => SecurityUserCache.Current.ShowAccountKind;

        public bool ShowCostUnit => SecurityUserCache.Current.CurrentMandant.ShowCostUnit;

        public bool ShowVatCode => SecurityUserCache.Current.CurrentMandant.ShowVatCode;

        public ICommand NewCommand { get; private set; }

        public ICommand SaveCommand { get; private set; }

        public ICommand DeleteCommand { get; private set; }

        public ICommand ExportCommand { get; private set; }

        public ICommand ImportAndAppendCommand { get; private set; }

        public ICommand ImportAndDeleteCommand { get; private set; }

        /// <summary>
        /// Fills the pick lists from the caches and puts the template commands into the module menu.
        /// </summary>
        public override void Activated()
        {
            base.Activated();

            // Each list is cleared before it is refilled, so repeated activations do not add
            // duplicates. Where the cache holds no list, the "?." leaves the pick list empty.
            AllAccounts.Clear();
            AccountsCache.AllActiveNominalAccounts?.ForEach(AllAccounts.Add);
            AllCostUnits.Clear();
            AccountsCache.AllActiveCostUnits?.ForEach(AllCostUnits.Add);
            AllVatCodes.Clear();
            AccountsCache.AllActiveVatCodes?.ForEach(AllVatCodes.Add);

            AccountEntryKinds.Clear();
            // The third argument is a predicate that tests the Konto or Title flag matching the
            // kind. The AccountBalance predicate returns false for every input.
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.Unspecified, CommonLocalization.AccountEntryTypeUnspecified, s => s.IsKontoUnbestimmt || s.IsTitleUnbestimmt));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.AccountBalance, CommonLocalization.AccountEntryTypeAccountBalance, s => false));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.EarningsExpenses, CommonLocalization.AccountEntryTypeEarningsExpenses, s => s.IsKontoErfolg || s.IsTitleErfolg));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.PrivateExpenses, CommonLocalization.AccountEntryTypePrivateExpenses, s => s.IsKontoPrivat || s.IsTitlePrivat));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.FinancialTransactions, CommonLocalization.AccountEntryTypeFinancialTransactions, s => s.IsKontoFinanz || s.IsTitleFinanz));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.Investigations, CommonLocalization.AccountEntryTypeInvestigations, s => s.IsKontoInvestition || s.IsTitleInvestition));
            // A template set before activation was matched against empty lists. Loading the
            // selectors again here matches it against the filled ones.
            this.LoadSelectors();

            // New only makes a blank template current, and through LoadSelectors that also resets
            // the selectors to match it.
            NewCommand = new RelayCommand(p => CurrentBookingTemplate = new BuchungVorlage());
            SaveCommand = new SaveBookingTemplateCommand(this);
            DeleteCommand = new DeleteBookingTemplateCommand(this);
            ExportCommand = new ExportCommand(this);
            // The bool tells ImportCommand which menu entry it serves: false for ImportAndAppend,
            // true for ImportAndDelete.
            ImportAndAppendCommand = new ImportCommand(this, false);
            ImportAndDeleteCommand = new ImportCommand(this, true);

            // The menu belongs to the shared CashbookViewModel, so clearing it drops the entries
            // of the previously active screen before this screen's entries are added.
            CashbookViewModel.Menu.Clear();
            CashbookViewModel.Menu.Add(new MenuViewModel(CashbookLocalization.New, NewCommand, "Ctrl+N"));
            CashbookViewModel.Menu.Add(new MenuViewModel(CashbookLocalization.Save, SaveCommand, "Ctrl+S") { Tag = CommonLocalization.Save });
            CashbookViewModel.Menu.Add(new MenuViewModel(CashbookLocalization.Delete, DeleteCommand, "Ctrl+D"));
            CashbookViewModel.Menu.Add(new MenuViewModel(CashbookLocalization.ExportBookingTemplates, ExportCommand));
            CashbookViewModel.Menu.Add(new MenuViewModel(CashbookLocalization.ImportAndAppend, ImportAndAppendCommand));
            CashbookViewModel.Menu.Add(new MenuViewModel(CashbookLocalization.ImportAndDelete, ImportAndDeleteCommand));
        }

        /// <summary>
        /// Sets the selectors to the current template's contra account, cost unit, VAT code and
        /// kind (a balance booking, else the contra account's kind).
        /// </summary>
        private void LoadSelectors()
        {
            var template = this.CurrentBookingTemplate;
            // While this is set, the selector setters below only change the selection and write
            // nothing into the template.
            this.isLoadingTemplate = true;
            SelectedContraAccount = AllAccounts.FirstOrDefault(a => a.SachkontoNr == template?.Gegenkonto);
            SelectedCostUnit = AllCostUnits.FirstOrDefault(c => c.KostenkontoNr == template?.Kostenträger);
            SelectedVat = AllVatCodes.FirstOrDefault(v => v.Code == template?.SteuerCode);
            ContraAccountText = template?.Gegenkonto;
            CostUnitText = template?.Kostenträger;
            // A template with Saldobuchung set gets AccountBalance whatever its account is.
            // Otherwise the contra account's kind is used, and with no account found the kind is
            // EarningsExpenses.
            var kind = template != null && template.Saldobuchung ? AccountEntryKind.AccountBalance
                : SelectedContraAccount?.AccountEntryKind ?? AccountEntryKind.EarningsExpenses;
            // When no kind matches, the first entry is used, which is Unspecified in the order
            // Activated adds them. Before Activated the list is empty, so the kind stays null.
            SelectedAccountEntryKind = AccountEntryKinds.FirstOrDefault(k => k.AccountEntryKind == kind) ?? AccountEntryKinds.FirstOrDefault();
            this.isLoadingTemplate = false;
        }

        /// <summary>
        /// A changed debit or credit recomputes the VAT amount of the chosen VAT code, as choosing it does.
        /// </summary>
        private void OnCurrentBookingTemplatePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((e.PropertyName == nameof(BuchungVorlage.Soll) || e.PropertyName == nameof(BuchungVorlage.Haben)) && this.SelectedVat != null)
            {
                // The self-assignment runs the setter's write-back with the new Soll or Haben.
                // That write-back changes only the VAT fields, which this handler ignores, so it
                // does not loop.
                this.SelectedVat = this.SelectedVat;
            }
        }
    }
}
