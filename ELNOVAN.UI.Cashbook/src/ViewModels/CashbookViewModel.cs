/*
 * Coordinates the cash book module: the constructor eagerly builds one child view model per view
 * type, each given this object as parent so it can fill the shared Menu. Activated attaches
 * handlers to this object's own PropertyChanging and PropertyChanged events, builds the side menu
 * and runs the finance account load. Setting CashbookViewType then drives the switch: the changing
 * handler deactivates the child that GetViewModel returns for the old value, and the changed
 * handler activates the child for the new one. For example, going from NominalAccountList to
 * VatList deactivates NominalAccountsListViewModel, stores the value, then activates
 * VatListViewModel, which refills Menu. IsBusy is forwarded to a busy view model resolved from the
 * container.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using ELNOVAN.UI.Cashbook.Commands.BookingTemplates;
using ELNOVAN.UI.Cashbook.Commands.FinanceAccountCashbook;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Cashbook.Model;
using ELNOVAN.UI.Cashbook.ViewModels.BookingTemplates;
using ELNOVAN.UI.Cashbook.ViewModels.CostUnit;
using ELNOVAN.UI.Cashbook.ViewModels.CostUnitInformation;
using ELNOVAN.UI.Cashbook.ViewModels.FinanceAccountCashbook;
using ELNOVAN.UI.Cashbook.ViewModels.Menu;
using ELNOVAN.UI.Cashbook.ViewModels.NominalAccounts;
using ELNOVAN.UI.Cashbook.ViewModels.Reporting;
using ELNOVAN.UI.Cashbook.ViewModels.Vat;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Cashbook.ViewModels
{
    /// <summary>
    /// Main view model of the cash book module: owns the side menu, the module menu and one view
    /// model per view type, and activates the one belonging to CashbookViewType.
    /// </summary>
    public class CashbookViewModel : BaseViewModel, IModuleViewModel
    {
        /// <summary>
        /// Resolved once in the constructor; IsBusy checks it for null before forwarding, so a
        /// missing busy view model only loses the indicator.
        /// </summary>
        private readonly IBusyContentViewModel busyContentViewModel;
        /// <summary>
        /// Shared by every child view model: the shown children clear it and add their own entries
        /// when activated, so it holds the entries of the view activated last.
        /// </summary>
        private readonly ObservableCollection<MenuViewModel> menu = new ObservableCollection<MenuViewModel>();
        /// <summary>
        /// Starts at the enum's default value; values that GetViewModel does not map, such as None,
        /// select no child view model.
        /// </summary>
        private CashbookViewType cashbookViewType;
        private bool isBusy;
        /// <summary>
        /// Starts as true, so it reports success until a view has been left.
        /// </summary>
        private bool couldDeactivateLastView = true;

        /// <summary>
        /// Children are only created here; none is activated until CashbookViewType selects it, and
        /// each keeps its state between visits because the same instance is reused.
        /// </summary>
        public CashbookViewModel(UnityContainer container)
        {
            this.busyContentViewModel = container.Resolve<IBusyContentViewModel>();
            this.SideMenuViewModel = new SideMenuViewModel();
            this.FinanceAccountCashbookViewModel = new FinanceAccountCashbookViewModel(this);
            this.CreateNewFinanceAccountViewModel = new CreateNewFinanceAccountViewModel(this);
            this.NominalAccountsListViewModel = new NominalAccountsListViewModel(this);
            this.CostUnitListViewModel = new CostUnitListViewModel(this);
            this.CostUnitInformationViewModel = new CostUnitInformationViewModel(this);
            this.VatListViewModel = new VatListViewModel(this);
            this.BookingTemplatesViewModel = new BookingTemplatesViewModel(this);
            // The two flags are the cost-unit and VAT variant switches of ReportingViewModel: this
            // family has both, so with both client settings on it shows "JournalReportCostsVats".
            this.JournalReportingViewModel = new ReportingViewModel(this, "JournalReport", true, true);
            this.CostUnitReportingViewModel = new ReportingViewModel(this, "CostUnitReport", false, true);
            this.VatCodeJournalReportingViewModel = new ReportingViewModel(this, "VatJournalReport", true, false);
            this.StatementOfAccountReportingViewModel = new ReportingViewModel(this, "AccountsSummaryReport", true, true);
            // Both flags are false, so this family always shows the plain "JournalReportWithSaldo"
            // whatever the client settings are.
            this.JournalWithSaldoReportingViewModel = new ReportingViewModel(this, "JournalReportWithSaldo", false, false);
            this.NominalAccountBasicsReportingViewModel = new NominalAccountBasicsReportingViewModel(this);
            this.CostUnitBasicsReportingViewModel = new CostUnitBasicsReportingViewModel(this);
            this.VatCodeBasicsReportingViewModel = new ReportingViewModel(this, "VatCodesBasicsReport", false, false);
            this.BookingTemplatesBasicsReportingViewModel = new ReportingViewModel(this, "BookingTemplatesBasicsReport", true, true);
        }

        public ObservableCollection<MenuViewModel> Menu => this.menu;

        public SideMenuViewModel SideMenuViewModel { get; }

        public FinanceAccountCashbookViewModel FinanceAccountCashbookViewModel { get; }

        public CreateNewFinanceAccountViewModel CreateNewFinanceAccountViewModel { get; }

        public NominalAccountsListViewModel NominalAccountsListViewModel { get; }

        public CostUnitListViewModel CostUnitListViewModel { get; }

        public CostUnitInformationViewModel CostUnitInformationViewModel { get; }

        public VatListViewModel VatListViewModel { get; }

        public BookingTemplatesViewModel BookingTemplatesViewModel { get; }

        public ReportingViewModel JournalReportingViewModel { get; }

        public ReportingViewModel CostUnitReportingViewModel { get; }

        public ReportingViewModel VatCodeJournalReportingViewModel { get; }

        public ReportingViewModel StatementOfAccountReportingViewModel { get; }

        public ReportingViewModel JournalWithSaldoReportingViewModel { get; }

        public NominalAccountBasicsReportingViewModel NominalAccountBasicsReportingViewModel { get; }

        public CostUnitBasicsReportingViewModel CostUnitBasicsReportingViewModel { get; }

        public ReportingViewModel VatCodeBasicsReportingViewModel { get; }

        public ReportingViewModel BookingTemplatesBasicsReportingViewModel { get; }

        /// <summary>
        /// Setting it deactivates the view model of the view being left and activates the one of
        /// the new view.
        /// </summary>
        public CashbookViewType CashbookViewType
        {
            get { return this.cashbookViewType; }
            // The switch happens only through the handlers attached in Activated; before Activated
            // or after Deactivated, setting this stores the value without deactivating or
            // activating any child.
            set { this.Set(() => this.CashbookViewType, ref this.cashbookViewType, value); }
        }

        /// <summary>
        /// Mirrored to the shell's busy indicator.
        /// </summary>
        public bool IsBusy
        {
            get { return this.isBusy; }
            set
            {
                // The value is stored here first and then copied to the shell's indicator.
                this.Set(() => this.IsBusy, ref this.isBusy, value);
                if (this.busyContentViewModel != null)
                {
                    this.busyContentViewModel.IsBusy = value;
                }
            }
        }

        /// <summary>
        /// Whether the view model of the view left last finished its deactivation successfully.
        /// </summary>
        public bool CouldDeactivateLastView
        {
            get { return this.couldDeactivateLastView; }
            private set { this.Set(() => this.CouldDeactivateLastView, ref this.couldDeactivateLastView, value); }
        }

        /// <summary>
        /// Builds the side menu and loads the finance accounts, which opens the first one.
        /// </summary>
        public override async void Activated()
        {
            // The handlers are attached before the load runs, so a view type that the load sets
            // already activates its view model.
            base.Activated();
            this.PropertyChanging += this.OnPropertyChanging;
            this.PropertyChanged += this.OnPropertyChanged;
            this.InitSideMenu();
            // Activated is async void, so the caller gets control back at the first await and
            // cannot observe when the load finishes or whether it fails.
            await new LoadFinanceAccountsCommand(this).ExecuteAsync(null);
        }

        public override void Deactivated()
        {
            // The handlers are detached first; CashbookViewType keeps its value, so the current
            // child is deactivated directly here instead of through a property change.
            this.PropertyChanged -= this.OnPropertyChanged;
            this.PropertyChanging -= this.OnPropertyChanging;
            // Returns null for unmapped view types, and then no child is deactivated.
            this.GetViewModel()?.Deactivated();
            base.Deactivated();
        }

        private void InitSideMenu()
        {
            var items = this.SideMenuViewModel.SideMenuItems;
            // Clearing first keeps the items from being added twice when the module is activated
            // again.
            items.Clear();
            // None selects no child view model; the booking templates entry below is the only one
            // given an explicit command.
            items.Add(new CashbookSideMenuItem(this, CashbookLocalization.FinanceAccounts, CashbookViewType.None));
            items.Add(new CashbookSideMenuItem(this, CashbookLocalization.NominalAccounts, CashbookViewType.NominalAccountList));
            items.Add(new CashbookSideMenuItem(this, CashbookLocalization.CostUnit, CashbookViewType.CostUnitList));
            items.Add(new CashbookSideMenuItem(this, CashbookLocalization.Vat, CashbookViewType.VatList));
            items.Add(new CashbookSideMenuItem(this, CashbookLocalization.BookingTemplates, CashbookViewType.BookingTemplatesList, new OpenBookingTemplatesCommand(this)));
            items.Add(new CashbookSideMenuItem(this, CashbookLocalization.CostUnitInformation, CashbookViewType.CostUnitInformation));

            // Group header with None; its sub items carry the reporting view types, five here and
            // four in the basics group below.
            var evaluations = new CashbookSideMenuItem(this, CashbookLocalization.MenuReportingEvaluations, CashbookViewType.None);
            evaluations.SubItems.Add(new CashbookSideMenuItem(this, CashbookLocalization.JournalReporting, CashbookViewType.JournalReporting));
            evaluations.SubItems.Add(new CashbookSideMenuItem(this, CashbookLocalization.JournalWithSaldo, CashbookViewType.JournalWithSaldoReporting));
            evaluations.SubItems.Add(new CashbookSideMenuItem(this, CashbookLocalization.StatementOfAccountReporting, CashbookViewType.StatementOfAccountReporting));
            evaluations.SubItems.Add(new CashbookSideMenuItem(this, CashbookLocalization.MenuReportingEvaluationsCostUnits, CashbookViewType.CostUnitReporting));
            evaluations.SubItems.Add(new CashbookSideMenuItem(this, CashbookLocalization.NenuReportingEvaluationsVatCodes, CashbookViewType.VatCodeJournalReporting));
            items.Add(evaluations);

            var basics = new CashbookSideMenuItem(this, CashbookLocalization.MenuReportingBasics, CashbookViewType.None);
            basics.SubItems.Add(new CashbookSideMenuItem(this, CashbookLocalization.MenuReportingBasicsNominalAccounts, CashbookViewType.NominalAccountBasicsReporting));
            basics.SubItems.Add(new CashbookSideMenuItem(this, CashbookLocalization.MenuReportingBasicsCostUnits, CashbookViewType.CostUnitBasicsReporting));
            basics.SubItems.Add(new CashbookSideMenuItem(this, CashbookLocalization.MenuReportingBasicsVatCodes, CashbookViewType.VatCodeBasicsReporting));
            basics.SubItems.Add(new CashbookSideMenuItem(this, CashbookLocalization.MenuReportingBasicsBookingTemplates, CashbookViewType.BookingTemplatesBasicsReporting));
            items.Add(basics);
        }

        /// <summary>
        /// Runs before the value changes, so GetViewModel still returns the view model being left.
        /// </summary>
        private void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == nameof(this.CashbookViewType))
            {
                // Reset before each switch, so a child that never raises DeactivationCompleted
                // counts as a successful deactivation.
                this.CouldDeactivateLastView = true;
                var lastViewModel = this.GetViewModel();
                if (lastViewModel != null)
                {
                    // The handler is attached only for the duration of the Deactivated call, so
                    // only completions raised synchronously inside that call update
                    // CouldDeactivateLastView.
                    lastViewModel.DeactivationCompleted += this.OnLastViewDeactivationCompleted;
                    lastViewModel.Deactivated();
                    lastViewModel.DeactivationCompleted -= this.OnLastViewDeactivationCompleted;
                }
            }
        }

        private void OnLastViewDeactivationCompleted(object sender, CompletedEventArgs e)
        {
            // Only records the outcome; a false value does not undo or block the view type change
            // that follows.
            this.CouldDeactivateLastView = e.Success;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(this.CashbookViewType))
            {
                // Runs after the new value is stored, so GetViewModel returns the child of the
                // view being entered.
                this.GetViewModel()?.Activated();
            }
        }

        private BaseViewModel GetViewModel()
        {
            // Each mapped enum value has its own child instance, while None and any unmapped value
            // yield null, which callers handle with the null-conditional operator.
            switch (this.CashbookViewType)
            {
                case CashbookViewType.FinanceAccountCashbook:
                    return this.FinanceAccountCashbookViewModel;
                case CashbookViewType.CreateNewFinanceAccount:
                    return this.CreateNewFinanceAccountViewModel;
                case CashbookViewType.NominalAccountList:
                    return this.NominalAccountsListViewModel;
                case CashbookViewType.CostUnitList:
                    return this.CostUnitListViewModel;
                case CashbookViewType.CostUnitInformation:
                    return this.CostUnitInformationViewModel;
                case CashbookViewType.VatList:
                    return this.VatListViewModel;
                case CashbookViewType.BookingTemplatesList:
                    return this.BookingTemplatesViewModel;
                case CashbookViewType.JournalReporting:
                    return this.JournalReportingViewModel;
                case CashbookViewType.CostUnitReporting:
                    return this.CostUnitReportingViewModel;
                case CashbookViewType.VatCodeJournalReporting:
                    return this.VatCodeJournalReportingViewModel;
                case CashbookViewType.StatementOfAccountReporting:
                    return this.StatementOfAccountReportingViewModel;
                case CashbookViewType.JournalWithSaldoReporting:
                    return this.JournalWithSaldoReportingViewModel;
                case CashbookViewType.NominalAccountBasicsReporting:
                    return this.NominalAccountBasicsReportingViewModel;
                case CashbookViewType.CostUnitBasicsReporting:
                    return this.CostUnitBasicsReportingViewModel;
                case CashbookViewType.VatCodeBasicsReporting:
                    return this.VatCodeBasicsReportingViewModel;
                case CashbookViewType.BookingTemplatesBasicsReporting:
                    return this.BookingTemplatesBasicsReportingViewModel;
                default:
                    return null;
            }
        }
    }
}
