#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using ELNOVAN.CP.Accounting;
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.CP.Management;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten.Model.InventoryReport;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Localization;
using ELNOVAN.UI.Betriebsdaten.Common;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.Model;
using ELNOVAN.UI.Betriebsdaten.ViewModels.AnimalInventory;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Delivery;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Demands;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Divisors;
using ELNOVAN.UI.Betriebsdaten.ViewModels.GeneralInformation;
using ELNOVAN.UI.Betriebsdaten.ViewModels.LandUse;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Menu;
using ELNOVAN.UI.Betriebsdaten.ViewModels.NeedsToImportFromPreviousYear;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Plot;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Reporting;
using ELNOVAN.UI.Betriebsdaten.ViewModels.StockInventory;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;
using log4net;
using Microsoft.Practices.Unity;

#endregion

namespace ELNOVAN.UI.Betriebsdaten.ViewModels
{
    /// <summary>
    /// Provides a viewmodel for the Betriebsdaten module.
    /// </summary>
    public class BetriebsdatenViewModel : BaseViewModel, IModuleViewModel
    {
        #region Constants and Fields

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private IBusyContentViewModel busyContentViewModel;

        private bool hasDaldaRiaData;
        private bool isBusy;
        private string busyContentName;
        private bool isClientLocked;

        private BetriebsdatenViewType betriebsdatenViewType;
        private SideMenuViewModel sideMenuViewModel;

        #region Embedded ViewModels

        private readonly ObservableCollection<MenuViewModel> menu = new ObservableCollection<MenuViewModel>();
        private DemandsOverviewViewModel demandsOverviewViewModel;
        private DemandsCreateViewModel demandsCreateViewModel;
        private DemandsEditViewModel demandsEditViewModel;

        private AnimalInventoryOverviewViewModel animalInventoryOverviewViewModel;
        private AnimalInventoryCreateViewModel animalInventoryCreateViewModel;
        private AnimalInventoryEditViewModel animalInventoryEditViewModel;

        private StockInventoryOverviewViewModel stockInventoryOverviewViewModel;
        private StockInventoryCreateViewModel stockInventoryCreateViewModel;
        private StockInventoryEditViewModel stockInventoryEditViewModel;

        private GeneralInformationViewModel generalInformationViewModel;

        private PlotOverviewViewModel plotOverviewViewModel;
        private PlotCreateViewModel plotCreateViewModel;
        private PlotEditViewModel plotEditViewModel;

        private LandUseViewModel landUseViewModel;

        private DivisorOverviewViewModel divisorOverviewViewModel;
        private DivisorCreateViewModel divisorCreateViewModel;
        private DivisorEditViewModel divisorEditViewModel;

        private DeliveryOverviewViewModel deliveryOverviewViewModel;
        private DeliveryCreateViewModel deliveryCreateViewModel;
        private DeliveryEditViewModel deliveryEditViewModel;

        private PrintInventorySelectDataViewModel printInventoryListSelectDataViewModel;
        private PrintInventorySelectDataViewModel printCollectionListSelectDataViewModel;
        private PrintInventoryShowDataViewModel printInventoryShowDataViewModel;
        private PrintBetriebsdatenShowInfoViewModel printBetriebsdatenShowInfoViewModel;

        private NeedsToImportFromPreviousYearViewModel needsToImportFromPreviousYearViewModel;

        #endregion

        #endregion


        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the BetriebsdatenViewModel class.
        /// </summary>
        /// <param name="container">
        /// The unity container.
        /// </param>
        public BetriebsdatenViewModel(UnityContainer container)
        {
            busyContentViewModel = container.Resolve<IBusyContentViewModel>();
            SideMenuViewModel = new SideMenuViewModel();
            DemandsOverviewViewModel = new DemandsOverviewViewModel(this);
            DemandsCreateViewModel = new DemandsCreateViewModel(this);
            DemandsEditViewModel = new DemandsEditViewModel(this);

            AnimalInventoryOverviewViewModel = new AnimalInventoryOverviewViewModel(this);
            AnimalInventoryCreateViewModel = new AnimalInventoryCreateViewModel(this);
            AnimalInventoryEditViewModel = new AnimalInventoryEditViewModel(this);

            StockInventoryOverviewViewModel = new StockInventoryOverviewViewModel(this);
            StockInventoryCreateViewModel = new StockInventoryCreateViewModel(this);
            StockInventoryEditViewModel = new StockInventoryEditViewModel(this);

            GeneralInformationViewModel = new GeneralInformationViewModel(this);

            PlotOverviewViewModel = new PlotOverviewViewModel(this);
            PlotCreateViewModel = new PlotCreateViewModel(this);
            PlotEditViewModel = new PlotEditViewModel(this);

            LandUseViewModel = new LandUseViewModel(this);

            DivisorOverviewViewModel = new DivisorOverviewViewModel(this);
            DivisorCreateViewModel = new DivisorCreateViewModel(this);
            DivisorEditViewModel = new DivisorEditViewModel(this);

            DeliveryOverviewViewModel = new DeliveryOverviewViewModel(this);
            DeliveryCreateViewModel = new DeliveryCreateViewModel(this);
            DeliveryEditViewModel = new DeliveryEditViewModel(this);

            PrintInventoryListSelectDataViewModel = new PrintInventorySelectDataViewModel(
                this, PrintInventoryReportType.ListOfInventory);
            PrintCollectionListSelectDataViewModel = new PrintInventorySelectDataViewModel(this,
                PrintInventoryReportType.CollectionList);
            PrintInventoryShowDataViewModel = new PrintInventoryShowDataViewModel(this);
            PrintBetriebsdatenShowInfoViewModel = new PrintBetriebsdatenShowInfoViewModel(this);

            NeedsToImportFromPreviousYearViewModel = new NeedsToImportFromPreviousYearViewModel(this);

            PropertyChanging += OnPropertyChanging;
            PropertyChanged += OnPropertyChanged;
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Gets or sets a flag determining whether an operation is in progress or not.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            set { Set(() => IsBusy, ref isBusy, value); }
        }

        /// <summary>
        /// Gets or sets the busy content name.
        /// </summary>
        public string BusyContentName
        {
            get { return busyContentName; }
            set { Set(() => BusyContentName, ref busyContentName, value); }
        }

        public bool HasDaldaRiaData
        {
            get { return hasDaldaRiaData; }
            internal set { Set(ref hasDaldaRiaData, value); }
        }

        /// <summary>
        /// Gets the collection of topMenuViewModel in the MainView 
        /// </summary>
        public ObservableCollection<MenuViewModel> Menu
        {
            get { return menu; }
        }

        /// <summary>
        /// SideMenu view model
        /// </summary>
        public SideMenuViewModel SideMenuViewModel
        {
            get { return sideMenuViewModel; }
            set { Set(() => SideMenuViewModel, ref sideMenuViewModel, value); }
        }

        /// <summary>
        /// Gets or sets the currently shown view type.
        /// </summary>
        public BetriebsdatenViewType BetriebsdatenViewType
        {
            get { return betriebsdatenViewType; }
            set { Set(() => BetriebsdatenViewType, ref betriebsdatenViewType, value); }
        }

        /// <summary>
        /// Overview of demands.
        /// </summary>
        public DemandsOverviewViewModel DemandsOverviewViewModel
        {
            get { return demandsOverviewViewModel; }
            private set { Set(() => DemandsOverviewViewModel, ref demandsOverviewViewModel, value); }
        }

        public DemandsCreateViewModel DemandsCreateViewModel
        {
            get { return demandsCreateViewModel; }
            set { Set(() => DemandsCreateViewModel, ref demandsCreateViewModel, value); }
        }

        public DemandsEditViewModel DemandsEditViewModel
        {
            get { return demandsEditViewModel; }
            set { Set(() => DemandsEditViewModel, ref demandsEditViewModel, value); }
        }

        public AnimalInventoryOverviewViewModel AnimalInventoryOverviewViewModel
        {
            get { return animalInventoryOverviewViewModel; }
            private set { Set(() => AnimalInventoryOverviewViewModel, ref animalInventoryOverviewViewModel, value); }
        }

        public AnimalInventoryCreateViewModel AnimalInventoryCreateViewModel
        {
            get { return animalInventoryCreateViewModel; }
            set { Set(() => AnimalInventoryCreateViewModel, ref animalInventoryCreateViewModel, value); }
        }

        public AnimalInventoryEditViewModel AnimalInventoryEditViewModel
        {
            get { return animalInventoryEditViewModel; }
            set { Set(() => AnimalInventoryEditViewModel, ref animalInventoryEditViewModel, value); }
        }

        public StockInventoryOverviewViewModel StockInventoryOverviewViewModel
        {
            get { return stockInventoryOverviewViewModel; }
            private set { Set(() => StockInventoryOverviewViewModel, ref stockInventoryOverviewViewModel, value); }
        }

        public StockInventoryCreateViewModel StockInventoryCreateViewModel
        {
            get { return stockInventoryCreateViewModel; }
            set { Set(() => StockInventoryCreateViewModel, ref stockInventoryCreateViewModel, value); }
        }

        public StockInventoryEditViewModel StockInventoryEditViewModel
        {
            get { return stockInventoryEditViewModel; }
            set { Set(() => StockInventoryEditViewModel, ref stockInventoryEditViewModel, value); }
        }

        public GeneralInformationViewModel GeneralInformationViewModel
        {
            get { return generalInformationViewModel; }
            set { Set(() => GeneralInformationViewModel, ref generalInformationViewModel, value); }
        }

        public PlotOverviewViewModel PlotOverviewViewModel
        {
            get { return plotOverviewViewModel; }
            set { Set(() => PlotOverviewViewModel, ref plotOverviewViewModel, value); }
        }

        public PlotCreateViewModel PlotCreateViewModel
        {
            get { return plotCreateViewModel; }
            set { Set(() => PlotCreateViewModel, ref plotCreateViewModel, value); }
        }

        public PlotEditViewModel PlotEditViewModel
        {
            get { return plotEditViewModel; }
            set { Set(() => PlotEditViewModel, ref plotEditViewModel, value); }
        }

        public LandUseViewModel LandUseViewModel
        {
            get { return landUseViewModel; }
            private set { Set(() => LandUseViewModel, ref landUseViewModel, value); }
        }

        public DivisorOverviewViewModel DivisorOverviewViewModel
        {
            get { return divisorOverviewViewModel; }
            set { Set(() => DivisorOverviewViewModel, ref divisorOverviewViewModel, value); }
        }

        public DivisorCreateViewModel DivisorCreateViewModel
        {
            get { return divisorCreateViewModel; }
            set { Set(() => DivisorCreateViewModel, ref divisorCreateViewModel, value); }
        }

        public DivisorEditViewModel DivisorEditViewModel
        {
            get { return divisorEditViewModel; }
            set { Set(() => DivisorEditViewModel, ref divisorEditViewModel, value); }
        }

        public DeliveryOverviewViewModel DeliveryOverviewViewModel
        {
            get { return deliveryOverviewViewModel; }
            set { Set(() => DeliveryOverviewViewModel, ref deliveryOverviewViewModel, value); }
        }

        public DeliveryCreateViewModel DeliveryCreateViewModel
        {
            get { return deliveryCreateViewModel; }
            set { Set(() => DeliveryCreateViewModel, ref deliveryCreateViewModel, value); }
        }

        public DeliveryEditViewModel DeliveryEditViewModel
        {
            get { return deliveryEditViewModel; }
            set { Set(() => DeliveryEditViewModel, ref deliveryEditViewModel, value); }
        }

        public PrintInventorySelectDataViewModel PrintInventoryListSelectDataViewModel
        {
            get { return printInventoryListSelectDataViewModel; }
            private set { Set(ref printInventoryListSelectDataViewModel, value); }
        }

        public PrintInventorySelectDataViewModel PrintCollectionListSelectDataViewModel
        {
            get { return printCollectionListSelectDataViewModel; }
            private set { Set(ref printCollectionListSelectDataViewModel, value); }
        }

        public PrintInventoryShowDataViewModel PrintInventoryShowDataViewModel
        {
            get { return printInventoryShowDataViewModel; }
            private set { Set(ref printInventoryShowDataViewModel, value); }
        }

        public PrintBetriebsdatenShowInfoViewModel PrintBetriebsdatenShowInfoViewModel
        {
            get { return printBetriebsdatenShowInfoViewModel; }
            set { Set(ref printBetriebsdatenShowInfoViewModel, value); }
        }

        public NeedsToImportFromPreviousYearViewModel NeedsToImportFromPreviousYearViewModel
        {
            get { return needsToImportFromPreviousYearViewModel; }
            private set { Set(ref needsToImportFromPreviousYearViewModel, value); }
        }

        /// <summary>
        /// Gets a flag determining whether cost units should be shown or not.
        /// </summary>
        public bool ShowCostUnit
        {
            get { return SecurityUserCache.Current.CurrentMandant.ShowCostUnit; }
        }

        public bool IsClientLocked
        {
            get { return isClientLocked; }
            internal set { Set(ref isClientLocked, value); }
        }

        #endregion


        #region Public Methods and Operators

        /// <summary>
        /// In a viewmodel derived from <see cref="BaseViewModel"/> this method is called when the corresponding view
        /// made visible to the user (e.g. pressing an associated <see cref="MenuViewModel"/>).
        /// </summary>
        public override async void Activated()
        {
            base.Activated();
            // Activated returns at the first await inside ActivateAsync, so the view stays responsive;
            // exceptions thrown inside ActivateAsync are logged and the busy state is cleared.
            try
            {
                await ActivateAsync();
            }
            catch (Exception ex)
            {
                Log.Error("Activating the Betriebsdaten module failed.", ex);
                GeneralInformationViewModel.IsSideMenuLoading = false;
                IsBusy = false;
                BusyContentName = string.Empty;
                DialogService.Current.Alert(ex.Message, string.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Loads farm data for the current year, offers to copy last year's inventory and then
        /// either builds the side menu or shows the copy view. IsBusy stays true until the menu or
        /// the copy view is ready.
        /// </summary>
        private async Task ActivateAsync()
        {
            IsBusy = true;

            // The shared cache holds data for one business year only; when the user has switched
            // years it is emptied before the new year is stored, so no entries from another year
            // are reused.
            if (AtSharedCache.BusinessYear != SecurityUserCache.Current.CurrentYear)
            {
                AtSharedCache.ClearCache();
                AtSharedCache.BusinessYear = SecurityUserCache.Current.CurrentYear;
            }

            GeneralInformationViewModel.IsSideMenuLoading = true;

            BusyContentName = BetriebsdatenLocalization.FarmdataLoading;

            await AtSharedCache.LoadAtEigenschaftAsync();

            var betriebsdaten = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();
            var management = new Management();

            // Two settings sets are read: one for the client as a whole and one for the current
            // year. Lock flags come from the yearly set, the daldaria switches from the general
            // set.
            var mandantSettings = await Task.Run(() => management.GetMandantSettings(SecurityUserCache.Current));
            var mandantSettingsYear = await Task.Run(() => management.GetMandantSettings(SecurityUserCache.Current, SecurityUserCache.Current.CurrentYear));

            IsClientLocked = mandantSettingsYear.GetBoolValue(MandantSettingStrings.ClientUserLocked);
            // Daldaria data counts only if at least one daldaria area is switched on and the
            // year is not locked for profi users; with all switches off the result is false
            // whatever the lock says.
            HasDaldaRiaData = (mandantSettings.GetBoolValue(MandantSettingStrings.AteGrundstücke) ||
                                mandantSettings.GetBoolValue(MandantSettingStrings.AteBetriebsdaten) ||
                                mandantSettings.GetBoolValue(MandantSettingStrings.AteBodennutzung) ||
                                mandantSettings.GetBoolValue(MandantSettingStrings.AteTierregister) ||
                                mandantSettings.GetBoolValue(MandantSettingStrings.AteDivisoren)) &&
                                !mandantSettingsYear.GetBoolValue(MandantSettingStrings.ProfiUserLocked);

            //check if previous years contains data are not copied yet
            var isCopyNecessary = false;
            // In the first financial year there is no previous year to copy from, so the check is
            // skipped and isCopyNecessary stays false.
            if (!SecurityUserCache.Current.IsCurrentYearFirstFinancialYear)
            {
                // Asks whether inventory of the year before (current year minus 1) can still be
                // copied into the current year, e.g. 2023 into 2024.
                isCopyNecessary = await betriebsdaten.CanCopyInventoryDataAsync(SecurityUserCache.Current,
                    SecurityUserCache.Current.CurrentYear - 1, SecurityUserCache.Current.CurrentYear);
            }

            //if data can be copied and user selected yes in dialog, copy them
            if (isCopyNecessary && DialogService.Current.Confirm(string.Format(BetriebsdatenLocalization.NeedsToImportDialogText, SecurityUserCache.Current.CurrentYear - 1), BetriebsdatenLocalization.NeedsToImportDialogTitle))
            {
                // The import dialog lets the user choose which inventory items to copy; if it is
                // cancelled nothing is copied and the copy view is shown.
                var importResult = DialogService.Current.ShowImportFromFinalInventoryDialog(mandantSettings);
                if (importResult.Successful)
                {
                    BusyContentName = BetriebsdatenLocalization.ImportPreviousYearLoading;

                    // Only a successful copy clears isCopyNecessary; a failed copy shows an alert
                    // and also leads to the copy view.
                    if (await betriebsdaten.CopyDataAsync(SecurityUserCache.Current, importResult.SelectedItems, SecurityUserCache.Current.CurrentYear - 1, SecurityUserCache.Current.CurrentYear))
                    {
                        DialogService.Current.Alert(BetriebsdatenLocalization.CopyInventoryDataSuccessful,
                            BetriebsdatenLocalization.CopyInventoryDataSuccessfulTitle);

                        //copy was successful -> no copy necessary anymore
                        isCopyNecessary = false;
                    }
                    else
                    {
                        DialogService.Current.Alert(BetriebsdatenLocalization.CopyInventoryDataUnsuccessful,
                            BetriebsdatenLocalization.CopyInventoryDataUnsuccessfulTitle);
                    }
                }
            }

            //if no copy is necessary, import daldaria data and show menu with inventory entries
            if (!isCopyNecessary)
            {
                // Daldaria import runs only while the year is not locked for profi users,
                // matching the condition used for HasDaldaRiaData.
                if (!mandantSettingsYear.GetBoolValue(MandantSettingStrings.ProfiUserLocked))
                {
                    await DaldaRiaHelper.ImportFromDaldaRiaAsync(this, management, mandantSettings, mandantSettingsYear, betriebsdaten);
                }

                // The view type is set before the menu is built, so the general information view
                // is activated through OnPropertyChanged first; SelectCurrentMenuItem then runs
                // over the menu as it stands at that moment.
                BetriebsdatenViewType = BetriebsdatenViewType.GeneralInformation;
                BusyContentName = BetriebsdatenLocalization.InitMenuLoading;
                await InitMenuAsync();
            }
            //if copy is necessary show view to perform copy operation
            else
            {
                BetriebsdatenViewType = BetriebsdatenViewType.NeedsToImportFromPreviousYear;
            }

            // The side menu loading flag is reset on both paths, after the menu or the copy view
            // has been set up.
            GeneralInformationViewModel.IsSideMenuLoading = false;

            IsBusy = false;
            BusyContentName = string.Empty;

            // These caches are loaded after the busy state has been cleared, so the user can
            // already work while they fill.
            await AtSharedCache.LoadAtRichtpreisAsync();
            await AtSharedCache.LoadAtVorratInventarProduktAsync();
            await AtSharedCache.LoadAtTierartAsync();

            // The handler is attached on every activation and detached in Deactivated; the two
            // must stay paired, or each activation would add one more handler.
            SecurityUserCache.Current.CurrentMandant.PropertyChanged += OnCurrentMandantPropertyChanged;
        }

        /// <summary>
        /// In a viewmodel derived from <see cref="BaseViewModel"/> this method is called when the corresponding view
        /// made invisible to the user (e.g. pressing an other <see cref="MenuViewModel"/>).
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();

            // The menu is emptied when the view is hidden, so the next activation builds it anew
            // from current data.
            SideMenuViewModel.SideMenuItems.Clear();

            SecurityUserCache.Current.CurrentMandant.PropertyChanged -= OnCurrentMandantPropertyChanged;
        }

        /// <summary>
        /// Gets and initializes the side menu.
        /// </summary>
        /// <returns></returns>
        internal async Task InitMenuAsync()
        {
            var accounts = new List<Sachkonto>();
            var accounting = new Accounting();
            var betriebsdaten = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();

            var result = new BetriebsdatenViewModelActivatedResult();

            // The cost unit and nominal account caches load in parallel with the account list;
            // accounts is assigned inside the task, so it is read only after WhenAll has
            // completed.
            await Task.WhenAll(
                                CacheHelper.LoadAllActiveCostUnitsAsync(),
                                CacheHelper.LoadAllActiveNominalAccountsAsync(),
                                Task.Run(() => accounts = accounting.GetNominalAccounts(
                                    SecurityUserCache.Current.CurrentMandantID))
                                );

            // The same account list is split into demands, animal inventory and stock inventory
            // accounts.
            result.DemandsList = await AccountsHelper.GetDemandsAccountsAsync(accounts);
            result.AnimalInventoryList = await AccountsHelper.GetAnimalInventoryAccountsAsync(accounts);
            result.StockInventoryList = await AccountsHelper.GetStockInventoryAccountsAsync(accounts);

            result.IsInventoryOpen = await Task.Run(() => betriebsdaten.IsInventarOpenAsync(SecurityUserCache.Current));
            // The result tells for each account whether it holds entries, separately for closing
            // and opening inventory; AddInventoryMenu looks it up by account number and that flag.
            result.HasInventarEntriesResults = await Task.Run(() => betriebsdaten.HasInventarEntriesAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentYear, SecurityUserCache.Current.IsCurrentYearFirstFinancialYear));

            await InitMenuAsync(result);
        }

        /// <summary>
        /// Sets the isActive property of the side menu item. 
        /// </summary>
        /// <param name="account"></param>
        /// <param name="hasInventoryItems"></param>
        internal void UpdateMenuItem(Sachkonto account, bool hasInventoryItems)
        {
            foreach (var subItem in SideMenuViewModel.SideMenuItems)
            {
                foreach (var menuItem in subItem.SubItems)
                {
                    foreach (var item in menuItem.SubItems)
                    {
                        // Entries are matched by their shown text, built as "KontoNr -
                        // Description", e.g. "4000 - Receivables"; this must stay equal to the
                        // text built in AddInventoryMenu. Only the third menu level is searched,
                        // and every matching entry is updated, so the same account under both
                        // closing and opening inventory gets the same marker.
                        if (item.Name == $"{account.KontoNr} - {account.Description}")
                        {
                            var betriebsdatenSideMenuItem = item as BetriebsdatenSideMenuItem;
                            if (betriebsdatenSideMenuItem != null)
                            {
                                betriebsdatenSideMenuItem.InventoryType = hasInventoryItems
                                    ? InventoryType.HasInventItems
                                    : InventoryType.NoInventItems;
                            }
                        }
                    }
                }
            }
        }

        #region Init Menu

        /// <summary>
        /// Creates the intial menu.
        /// </summary>
        /// <param name="result"></param>
        private async Task InitMenuAsync(BetriebsdatenViewModelActivatedResult result)
        {
            // Cleared first so that calling this again does not add a second copy of every entry.
            SideMenuViewModel.SideMenuItems.Clear();

            var betriebsdaten = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();

            // Closing inventory is always shown except in the first financial year, where the
            // business layer decides.
            var showFinalInventory = true;
            if (SecurityUserCache.Current.IsCurrentYearFirstFinancialYear)
            {
                showFinalInventory = await betriebsdaten.CanShowFinalInventoryAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentYear);
            }

            if (showFinalInventory)
            {
                var finalInventory = new BetriebsdatenSideMenuItem(this, GetFinalInventoryString());
                finalInventory.IsExpanded = true;

                SideMenuViewModel.SideMenuItems.Add(finalInventory);

                // False marks the closing inventory, so its entries look up closing inventory
                // results.
                AddInventoryMenu(result, finalInventory, false);

                // The delivery entry goes directly under the closing inventory, after the three
                // inventory groups and before farm data.
                VisibilityDeliveryMenu(finalInventory);

                var betriebsdatenItem = new BetriebsdatenSideMenuItem(this, BetriebsdatenLocalization.FarmDataMenu);
                finalInventory.SubItems.Add(betriebsdatenItem);

                betriebsdatenItem.SubItems.Add(new BetriebsdatenSideMenuItem(this,
                    BetriebsdatenLocalization.GeneralInformation,
                    BetriebsdatenViewType.GeneralInformation));

                betriebsdatenItem.SubItems.Add(new BetriebsdatenSideMenuItem(this,
                    BetriebsdatenLocalization.Parcels,
                    BetriebsdatenViewType.PlotOverview));

                betriebsdatenItem.SubItems.Add(new BetriebsdatenSideMenuItem(this,
                    BetriebsdatenLocalization.LandUse,
                    BetriebsdatenViewType.LandUse));

                // The divisor entry is added last under farm data and only when cost units are
                // shown.
                VisibilityDivisorMenu(betriebsdatenItem);
            }

            // Opening inventory exists only in the first financial year, when there is no previous
            // year's closing inventory to start from.
            if (SecurityUserCache.Current.IsCurrentYearFirstFinancialYear)
            {
                // The heading carries the start of the accounting period, the closing heading its
                // end.
                var openingInventory = new BetriebsdatenSideMenuItem(this,
                    string.Format(BetriebsdatenLocalization.OpeningInventory,
                        SecurityUserCache.Current.CurrentAccountingDateBegin));
                openingInventory.IsExpanded = true;

                SideMenuViewModel.SideMenuItems.Add(openingInventory);

                AddInventoryMenu(result, openingInventory, true);
            }

            // Printouts are offered only to users in the admin or manager role.
            if (RoleCheck.Access(SecurityUserCache.Current.RolesMember, Role.Admin, Role.Manager))
            {
                var printItem = new BetriebsdatenSideMenuItem(this, BetriebsdatenLocalization.Print);

                var inventoryItem = new BetriebsdatenSideMenuItem(this, BetriebsdatenLocalization.Inventory);
                printItem.SubItems.Add(inventoryItem);

                inventoryItem.SubItems.Add(new BetriebsdatenSideMenuItem(this,
                    BetriebsdatenLocalization.PrintInventoryList,
                    BetriebsdatenViewType.PrintInventoryListSelectData));

                inventoryItem.SubItems.Add(new BetriebsdatenSideMenuItem(this,
                    BetriebsdatenLocalization.PrintCollectionList,
                    BetriebsdatenViewType.PrintCollectionListSelectData));

                SideMenuViewModel.SideMenuItems.Add(printItem);

                var activityItem = new BetriebsdatenSideMenuItem(this, BetriebsdatenLocalization.FarmDataMenu,
                    BetriebsdatenViewType.PrintBetriebsdatenShowInfo);
                printItem.SubItems.Add(activityItem);
            }
        }

        /// <summary>
        /// Formats the string for the final inventory.
        /// </summary>
        /// <returns>A formatted string.</returns>
        private static string GetFinalInventoryString()
        {
            return string.Format(BetriebsdatenLocalization.FinalInventory,
                SecurityUserCache.Current.CurrentAccountingDateEnd);
        }

        /// <summary>
        /// Adds all inventory menu items to the side menu.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="inventory"></param>
        /// <param name="isOpeningInventory"></param>
        private void AddInventoryMenu(BetriebsdatenViewModelActivatedResult result,
                                      BetriebsdatenSideMenuItem inventory, bool isOpeningInventory)
        {
            var demandsItem = new BetriebsdatenSideMenuItem(this, BetriebsdatenLocalization.DemandsMenu);
            inventory.SubItems.Add(demandsItem);

            if (result.DemandsList != null)
            {
                foreach (var demandAccount in result.DemandsList)
                {
                    // An account is listed if it is active or if it already holds entries for this
                    // inventory kind, so inactive accounts with data stay reachable.
                    var hasInventoryResult = result.HasInventarEntriesResults.Find(r => r.KontoNr == demandAccount.KontoNr && r.IsOpeningInventory == isOpeningInventory);

                    if (hasInventoryResult != null || demandAccount.Aktiv)
                    {
                        demandsItem.SubItems.Add(new InventorySideMenuItem(this,
                                $"{demandAccount.KontoNr} - {demandAccount.Description}",
                                BetriebsdatenViewType.DemandsOverview, demandAccount, (int) ELNOVAN.Common.Betriebsdaten.InventoryClass.Finances,
                                () =>
                                {
                                    // The click action tells the overview which account and
                                    // inventory kind to show; isOpeningInventory is captured per
                                    // heading, so closing and opening entries for the same account
                                    // open different data.
                                    DemandsOverviewViewModel.Account = demandAccount;
                                    DemandsOverviewViewModel.IsOpeningInventory = isOpeningInventory;
                                }, hasInventoryResult != null ? InventoryType.HasInventItems : InventoryType.NoInventItems));
                    }
                }
            }

            var stockInventoryItem = new BetriebsdatenSideMenuItem(this, BetriebsdatenLocalization.StockInventoryMenu);
            inventory.SubItems.Add(stockInventoryItem);

            if (result.StockInventoryList != null)
            {
                foreach (var stockInventoryAccount in result.StockInventoryList)
                {
                    var hasInventoryResult = result.HasInventarEntriesResults.Find(r => r.KontoNr == stockInventoryAccount.KontoNr && r.IsOpeningInventory == isOpeningInventory);

                    if (hasInventoryResult != null || stockInventoryAccount.Aktiv)
                    {
                        stockInventoryItem.SubItems.Add(new InventorySideMenuItem(this,
                                $"{stockInventoryAccount.KontoNr} - {stockInventoryAccount.Description}",
                                BetriebsdatenViewType.StockInventoryOverview, stockInventoryAccount,
                                (int) ELNOVAN.Common.Betriebsdaten.InventoryClass.Stocks, () =>
                                {
                                    StockInventoryOverviewViewModel.Account = stockInventoryAccount;
                                    StockInventoryOverviewViewModel.IsOpeningInventory = isOpeningInventory;
                                }, hasInventoryResult != null ? InventoryType.HasInventItems : InventoryType.NoInventItems));
                    }
                }
            }

            var animalInventoryItem = new BetriebsdatenSideMenuItem(this, BetriebsdatenLocalization.AnimalInventoryMenu);
            inventory.SubItems.Add(animalInventoryItem);

            if (result.AnimalInventoryList != null)
            {
                foreach (var animalInventoryAccount in result.AnimalInventoryList)
                {
                    var hasInventoryResult = result.HasInventarEntriesResults.Find(r => r.KontoNr == animalInventoryAccount.KontoNr && r.IsOpeningInventory == isOpeningInventory);

                    if (hasInventoryResult != null|| animalInventoryAccount.Aktiv)
                    {
                        animalInventoryItem.SubItems.Add(new InventorySideMenuItem(this,
                                $"{animalInventoryAccount.KontoNr} - {animalInventoryAccount.Description}",
                                BetriebsdatenViewType.AnimalInventoryOverview, animalInventoryAccount,
                                (int) ELNOVAN.Common.Betriebsdaten.InventoryClass.Animals, () =>
                                {
                                    AnimalInventoryOverviewViewModel.Account = animalInventoryAccount;
                                    AnimalInventoryOverviewViewModel.IsOpeningInventory = isOpeningInventory;
                                }, hasInventoryResult != null ? InventoryType.HasInventItems : InventoryType.NoInventItems));
                    }
                }
            }
        }

        /// <summary>
        /// Sets the visibility of the divisor menu item.
        /// </summary>
        /// <param name="betriebsdatenItem"></param>
        private void VisibilityDivisorMenu(SideMenuItemBase betriebsdatenItem)
        {
            //if divisor menu item should not be shown and visible, remove it from side menu
            if (!ShowCostUnit)
            {
                if (betriebsdatenItem.SubItems.ToList().Any(m => m.Name == BetriebsdatenLocalization.Divisors))
                {
                    betriebsdatenItem.SubItems.Remove(
                        betriebsdatenItem.SubItems.ToList().Find(m => m.Name == BetriebsdatenLocalization.Divisors));
                }
            }
            //if divisor menu item should be shown and not visible yet, add it to side menu
            else
            {
                if (!betriebsdatenItem.SubItems.ToList().Any(m => m.Name == BetriebsdatenLocalization.Divisors))
                {
                    betriebsdatenItem.SubItems.Add(new BetriebsdatenSideMenuItem(this, BetriebsdatenLocalization.Divisors,
                        BetriebsdatenViewType.DivisorOverview));
                }
            }
        }

        /// <summary>
        /// Sets the visibisity of the delivery menu item.
        /// </summary>
        /// <param name="finalInventoryItem"></param>
        private void VisibilityDeliveryMenu(SideMenuItemBase finalInventoryItem)
        {
            //if delivery menu item should not be shown and visible, remove it from side menu
            if (!ShowCostUnit)
            {
                if (finalInventoryItem.SubItems.ToList().Any(m => m.Name == BetriebsdatenLocalization.Delivery))
                {
                    finalInventoryItem.SubItems.Remove(
                        finalInventoryItem.SubItems.ToList().Find(m => m.Name == BetriebsdatenLocalization.Delivery));
                }

                // If a delivery view is open while cost units are switched off, the view is closed
                // by resetting the type, so no view stays open without its menu entry.
                if (BetriebsdatenViewType == BetriebsdatenViewType.DeliveryOverview || BetriebsdatenViewType == BetriebsdatenViewType.DeliveryCreate || BetriebsdatenViewType == BetriebsdatenViewType.DeliveryEdit)
                {
                    BetriebsdatenViewType = BetriebsdatenViewType.None;
                }
            }
            //if delivery menu item should be shown and not visible yet, add it to side menu
            else
            {
                if (!finalInventoryItem.SubItems.ToList().Any(m => m.Name == BetriebsdatenLocalization.Delivery))
                {
                    finalInventoryItem.SubItems.Add(new BetriebsdatenSideMenuItem(this, BetriebsdatenLocalization.Delivery,
                        BetriebsdatenViewType.DeliveryOverview));
                }
            }
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Update busy view model if PropertyChanged was raised.
        /// </summary>
        /// <param name="sender">Object that raised the property changed.</param>
        /// <param name="propertyChangedEventArgs">Arguments for the property changed event.</param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if ((propertyChangedEventArgs.PropertyName == GetPropertyName(() => IsBusy)) && (busyContentViewModel != null))
            {
                busyContentViewModel.IsBusy = IsBusy;
            }

            if ((propertyChangedEventArgs.PropertyName == GetPropertyName(() => BusyContentName)) &&
                (busyContentViewModel != null))
            {
                busyContentViewModel.BusyContentName = BusyContentName;
            }

            // Paired with OnPropertyChanging: the old view model is deactivated before the change
            // and the new one activated after it.
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => BetriebsdatenViewType))
            {
                var viewModel = GetViewModel();
                viewModel?.Activated();

                SelectCurrentMenuItem(SideMenuViewModel.SideMenuItems);
            }
        }

        /// <summary>
        /// When the property changing event is raised, deactivate the view model
        /// before changing the view model.
        /// </summary>
        /// <param name="sender">Object that raised the property changing.</param>
        /// <param name="propertyChangingEventArgs">Arguments for the property changing event.</param>
        private void OnPropertyChanging(object sender, PropertyChangingEventArgs propertyChangingEventArgs)
        {
            if (propertyChangingEventArgs.PropertyName == GetPropertyName(() => BetriebsdatenViewType))
            {
                var viewModel = GetViewModel();
                viewModel?.Deactivated();
            }
        }

        /// <summary>
        /// Fires for any change of the current client. ShowCostUnit is raised again every time; the
        /// menu is updated only when the changed property is named ShowCostUnit.
        /// </summary>
        private void OnCurrentMandantPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            UpdateMandantSettings();

            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => ShowCostUnit))
            {
                if (SideMenuViewModel.SideMenuItems != null)
                {
                    var finalInventoryItem = SideMenuViewModel.SideMenuItems.ToList()
                                                              .Find(i => i.Name == GetFinalInventoryString());
                    if (finalInventoryItem != null)
                    {
                        var farmDataItem = finalInventoryItem.SubItems.ToList()
                                                             .Find(
                                                                 i => i.Name ==
                                                                      BetriebsdatenLocalization.FarmDataMenu);

                        if (farmDataItem != null)
                        {
                            // Only the divisor entry is updated here; the delivery entry under
                            // closing inventory changes only when the menu is built again.
                            VisibilityDivisorMenu(farmDataItem);
                        }
                    }
                }
            }
        }

        #endregion

        #region Private static functions

        /// <summary>
        /// Invokes OnPropertyChanged for private mandant settings.
        /// </summary>
        private void UpdateMandantSettings()
        {
            OnPropertyChanged(GetPropertyName(() => ShowCostUnit));
        }

        #endregion

        #region Private functions

        /// <summary>
        /// Returns a view model if it is an betriebsdaten view type.
        /// </summary>
        /// <returns>The view model.</returns>
        private BaseViewModel GetViewModel()
        {
            switch (BetriebsdatenViewType)
            {
                    //Demands
                case BetriebsdatenViewType.DemandsOverview:
                    return DemandsOverviewViewModel;
                case BetriebsdatenViewType.DemandsCreate:
                    return DemandsCreateViewModel;
                case BetriebsdatenViewType.DemandsEdit:
                    return DemandsEditViewModel;

                    //AnimalInventory
                case BetriebsdatenViewType.AnimalInventoryOverview:
                    return AnimalInventoryOverviewViewModel;
                case BetriebsdatenViewType.AnimalInventoryCreate:
                    return AnimalInventoryCreateViewModel;
                case BetriebsdatenViewType.AnimalInventoryEdit:
                    return AnimalInventoryEditViewModel;

                    //StockInventory
                case BetriebsdatenViewType.StockInventoryOverview:
                    return StockInventoryOverviewViewModel;
                case BetriebsdatenViewType.StockInventoryCreate:
                    return StockInventoryCreateViewModel;
                case BetriebsdatenViewType.StockInventoryEdit:
                    return StockInventoryEditViewModel;
                    
                    //General Information
                case BetriebsdatenViewType.GeneralInformation:
                    return GeneralInformationViewModel;

                    //Plots
                case BetriebsdatenViewType.PlotOverview:
                    return PlotOverviewViewModel;
                case BetriebsdatenViewType.PlotCreate:
                    return PlotCreateViewModel;
                case BetriebsdatenViewType.PlotEdit:
                    return PlotEditViewModel;

                    //LandUse
                case BetriebsdatenViewType.LandUse:
                    return LandUseViewModel;

                    //Divisors
                case BetriebsdatenViewType.DivisorOverview:
                    return DivisorOverviewViewModel;
                case BetriebsdatenViewType.DivisorCreate:
                    return DivisorCreateViewModel;
                case BetriebsdatenViewType.DivisorEdit:
                    return DivisorEditViewModel;

                //Delivery
                case BetriebsdatenViewType.DeliveryOverview:
                    return DeliveryOverviewViewModel;
                case BetriebsdatenViewType.DeliveryCreate:
                    return DeliveryCreateViewModel;
                case BetriebsdatenViewType.DeliveryEdit:
                    return DeliveryEditViewModel;

                //Print (Reporting)
                case BetriebsdatenViewType.PrintInventoryListSelectData:
                    return PrintInventoryListSelectDataViewModel;
                case BetriebsdatenViewType.PrintCollectionListSelectData:
                    return PrintCollectionListSelectDataViewModel;
                case BetriebsdatenViewType.PrintInventoryShowData:
                    return PrintInventoryShowDataViewModel;

                //BetriebsdatenShowInfo
                case BetriebsdatenViewType.PrintBetriebsdatenShowInfo:
                    return PrintBetriebsdatenShowInfoViewModel;

                case BetriebsdatenViewType.NeedsToImportFromPreviousYear:
                    return NeedsToImportFromPreviousYearViewModel;

                default:
                    return null;
            }
        }

        /// <summary>
        /// <para>
        /// This function iterates recursivly over the given items and compares them with the
        /// the <see cref="BetriebsdatenViewType"/> property.
        /// </para>
        /// <para>
        /// Will deselect all items not matching the <see cref="BetriebsdatenViewType"/> property.
        /// </para>
        /// </summary>
        /// <param name="betriebsdatenSideMenuItems">Collection of items which should used to compare.</param>
        private void SelectCurrentMenuItem(IEnumerable<SideMenuItemBase> betriebsdatenSideMenuItems)
        {
            foreach (SideMenuItemBase item in betriebsdatenSideMenuItems)
            {
                var betriebsdatenSideMenuItem = item as BetriebsdatenSideMenuItem;
                if ((betriebsdatenSideMenuItem == null) || (betriebsdatenSideMenuItem.BetriebsdatenViewType != BetriebsdatenViewType))
                {
                    item.IsSelected = false;
                }

                if (item.SubItems.Count > 0)
                {
                    SelectCurrentMenuItem(item.SubItems);
                }
            }
        }

        #endregion
    }
}
