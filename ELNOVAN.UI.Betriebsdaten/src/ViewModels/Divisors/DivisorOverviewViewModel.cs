using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using ELNOVAN.CP.Management;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Betriebsdaten.Commands;
using ELNOVAN.UI.Betriebsdaten.Commands.Common;
using ELNOVAN.UI.Betriebsdaten.Commands.Divisors;
using ELNOVAN.UI.Betriebsdaten.Converters;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using log4net;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Divisors
{
    /// <summary>
    /// Lists the divisors of the current year, one row per cost unit with its size, performance and
    /// free divisor; new, edit, delete, import from land use and the DaldaRia switch.
    /// </summary>
    public class DivisorOverviewViewModel : BetriebsdatenOverviewViewModelBase
    {
        #region Fields

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ObservableCollection<DivisorListItem> divisorListItems = new ObservableCollection<DivisorListItem>();
        private List<Divisor> divisorList = new List<Divisor>();
        private DivisorListItem selectedDivisorListItem;
        private DivisorListItem lastSelectedDivisorListItem;
        private bool isDivisorFromDaldaRia;
        private ICommand newCommand;
        private ICommand editCommand;
        private ICommand deleteCommand;
        private ICommand importFromLandUseCommand;

        #endregion

        #region Constructors

        public DivisorOverviewViewModel(BetriebsdatenViewModel betriebsdatenViewModel) : base(betriebsdatenViewModel)
        {
            NewCommand = new SwitchBetriebsdatenViewCommand(BetriebsdatenViewModel, BetriebsdatenViewType.DivisorCreate);
            EditCommand = new EditDivisorCommand(this);
            DeleteCommand = new DeleteDivisorCommand(this);
            ImportFromLandUseCommand = new ImportFromLandUseCommand(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The rows shown, one per cost unit.
        /// </summary>
        public ObservableCollection<DivisorListItem> DivisorListItems => divisorListItems;

        /// <summary>
        /// The divisors as loaded; saving looks up the divisor of a kind and cost unit here.
        /// </summary>
        public List<Divisor> DivisorList
        {
            get { return divisorList; }
            private set { Set(() => DivisorList, ref divisorList, value); }
        }

        public DivisorListItem SelectedDivisorListItem
        {
            get { return selectedDivisorListItem; }
            set { Set(() => SelectedDivisorListItem, ref selectedDivisorListItem, value); }
        }

        /// <summary>
        /// The row last saved in the edit view; it is selected again when the list is reloaded.
        /// </summary>
        public DivisorListItem LastSelectedDivisorListItem
        {
            get { return lastSelectedDivisorListItem; }
            set { Set(() => LastSelectedDivisorListItem, ref lastSelectedDivisorListItem, value); }
        }

        public override bool FarmdataLocked => base.FarmdataLocked || IsDivisorFromDaldaRia;

        /// <summary>
        /// True when the divisors come from DaldaRia (client setting); they are then read-only.
        /// </summary>
        public bool IsDivisorFromDaldaRia
        {
            get { return isDivisorFromDaldaRia; }
            private set { Set(ref isDivisorFromDaldaRia, value); }
        }

        public ICommand NewCommand
        {
            get { return newCommand; }
            private set { Set(() => NewCommand, ref newCommand, value); }
        }

        public ICommand EditCommand
        {
            get { return editCommand; }
            private set { Set(() => EditCommand, ref editCommand, value); }
        }

        public ICommand DeleteCommand
        {
            get { return deleteCommand; }
            private set { Set(() => DeleteCommand, ref deleteCommand, value); }
        }

        public ICommand ImportFromLandUseCommand
        {
            get { return importFromLandUseCommand; }
            private set { Set(() => ImportFromLandUseCommand, ref importFromLandUseCommand, value); }
        }

        #endregion

        #region Methods

        public override void Activated()
        {
            base.Activated();
            ActivateAsync();
        }

        protected override async Task ActivateAsync()
        {
            // Busy for the whole activation; the finally clears it even when loading fails.
            BetriebsdatenViewModel.IsBusy = true;
            try
            {
            await base.ActivateAsync();
            // Attached on each activation and detached in Deactivated. A reactivation has to go
            // through Deactivated first, as the DaldaRia switch does.
            PropertyChanged += OnPropertyChanged;
            await InitDataAsync();
            InitMenu();
            }
            finally
            {
                BetriebsdatenViewModel.IsBusy = false;
            }
        }

        public override void Deactivated()
        {
            base.Deactivated();
            PropertyChanged -= OnPropertyChanged;
        }

        protected override async Task InitDataAsync()
        {
            var management = new Management();
            // The settings are read on the thread pool; only the result is applied here.
            var mandantSetting = await Task.Run(() => management.GetMandantSettings(SecurityUserCache.Current));
            IsDivisorFromDaldaRia = mandantSetting.GetBoolValue(MandantSettingStrings.AteDivisoren);
            // Edit views and their converters read this static copy; the edit view later narrows
            // it per cost account.
            DivisorEditBaseViewModel.IsDivisorFromDaldaRiaStatic = IsDivisorFromDaldaRia;
            // FarmdataLocked depends on the flag but raises no change of its own.
            OnPropertyChanged(nameof(FarmdataLocked));

            await LoadDivisorsListAsync();
        }

        /// <summary>
        /// Reloads the divisors of the current year and groups them into rows by cost unit.
        /// </summary>
        public async Task LoadDivisorsListAsync()
        {
            await CacheHelper.LoadAllActiveCostUnitsAsync();
            var divisors = await new ELNOVAN.CP.Betriebsdaten.Betriebsdaten().GetDivisorenListAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentYear);

            // A null result keeps the previous DivisorList and rows unchanged.
            if (divisors != null)
            {
                // Only the cost-unit divisors: the general information stores its divisors with
                // KostenkontoType 0 and the type number as KostenkontoNr.
                DivisorList = divisors.Where(d => d.KostenkontoType == (int)ELNOVAN.Common.Enums.DivisorKostenkontoTypeEnum.Kostenträger).ToList();
                // The rows are rebuilt, so earlier row objects cannot be used to find the
                // selection again.
                DivisorListItems.Clear();
                ResultToResultListConverter.ConvertToDivisorResultList(DivisorList).ForEach(DivisorListItems.Add);
            }

            // Reselected by cost account number, not by reference. Setting the selection also
            // updates the Edit and Delete entries through the handler.
            SelectedDivisorListItem = LastSelectedDivisorListItem == null
                ? null
                : DivisorListItems.Find(d => d.KostenkontoNr == LastSelectedDivisorListItem.KostenkontoNr);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedDivisorListItem))
            {
                // The edit entry is titled View when locked and Edit otherwise; this lookup uses
                // the same rule as the entry added below.
                var editMenu = BetriebsdatenViewModel.Menu.Find(m => m.Header == (FarmdataLocked ? BetriebsdatenLocalization.View : BetriebsdatenLocalization.Edit));
                var deleteMenu = BetriebsdatenViewModel.Menu.Find(m => m.Header == BetriebsdatenLocalization.Delete);

                // With no row selected, the entries that need a row are removed.
                if (SelectedDivisorListItem == null)
                {
                    if (editMenu != null)
                        RemoveMenuEntry(editMenu);
                    if (deleteMenu != null)
                        RemoveMenuEntry(deleteMenu);
                }
                else
                {
                    // Added only when missing, so moving between rows adds no duplicates.
                    if (editMenu == null)
                        AddMenuEntry(new MenuViewModel(FarmdataLocked ? BetriebsdatenLocalization.View : BetriebsdatenLocalization.Edit, EditCommand), true);
                    if (deleteMenu == null)
                        AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.Delete, DeleteCommand), false);
                }
            }
        }

        private void InitMenu()
        {
            AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.New, NewCommand), false);
            AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.FromLandUse, ImportFromLandUseCommand), false);

            // Only for advisors. The entry goes straight into the shared menu and is checked for
            // first, so a reactivation does not add it a second time.
            if (SecurityUserCache.Current.CheckAccess(Role.Advisor) && !BetriebsdatenViewModel.Menu.Any(m => m.Header == BetriebsdatenLocalization.DaldaRia))
            {
                var daldaRiaMenu = new MenuViewModel(BetriebsdatenLocalization.DaldaRia);
                daldaRiaMenu.SubItems.Add(new MenuViewModel(BetriebsdatenLocalization.DivisorsInDaldaRia, new RelayCommand(async p => await ChangeDivisorsCreatedInDaldaRiaAsync()), null, false, true, IsDivisorFromDaldaRia));
                BetriebsdatenViewModel.Menu.Add(daldaRiaMenu);
            }
        }

        /// <summary>
        /// Switches the client setting that the divisors come from DaldaRia, saves it and reloads.
        /// </summary>
        private async Task ChangeDivisorsCreatedInDaldaRiaAsync()
        {
            try
            {
                BetriebsdatenViewModel.IsBusy = true;
                // The setting is saved first; the view's flag changes only after the save has
                // succeeded.
                var divisorFromDaldaRia = !IsDivisorFromDaldaRia;
                await new Management().SaveMandantSettingsAsync(new List<MandantSetting>
                {
                    new MandantSetting
                    {
                        Key = MandantSettingStrings.AteDivisoren,
                        Value = divisorFromDaldaRia.ToString(),
                        MandantID = SecurityUserCache.Current.CurrentMandantID
                    }
                }, SecurityUserCache.Current);
                IsDivisorFromDaldaRia = divisorFromDaldaRia;
                OnPropertyChanged(nameof(FarmdataLocked));
                // Detaching before the reactivation keeps a single handler subscription; the
                // reactivation reloads the setting and the list.
                Deactivated();
                // ActivateAsync clears IsBusy in its own finally, and the finally below clears it
                // again.
                await ActivateAsync();
            }
            catch (Exception ex)
            {
                // A failure is only logged and does not reach the menu command. When the save
                // itself fails, the flag stays as it was.
                Log.Error($"{nameof(ChangeDivisorsCreatedInDaldaRiaAsync)} => Exception occured while saving divisor setting. Message: {ex.Message}, StackTrace: {ex.StackTrace}");
            }
            finally
            {
                BetriebsdatenViewModel.IsBusy = false;
            }
        }

        #endregion
    }
}
