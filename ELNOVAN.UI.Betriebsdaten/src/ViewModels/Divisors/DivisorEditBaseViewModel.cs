/*
 * Edits one divisor row of a cost unit: for its size, performance and free divisor the user picks
 * a type and a unit, and each pick is written onto the DivisorListItem as an element code.
 * Activation clears errors and selections and awaits the cost unit cache load before copying it.
 * It then fills the type and unit lists for the user's language and current year, hooks its own
 * property changes, calls OnAllDataLoaded and adds Save and Cancel to the menu. A subclass can set
 * selections in that hook; while IsActivating is true, they leave the row unchanged. Deactivation
 * unhooks the handler and clears the whole menu.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Extensions;
using ELNOVAN.UI.Betriebsdaten.Commands;
using ELNOVAN.UI.Betriebsdaten.Commands.Divisors;
using ELNOVAN.UI.Betriebsdaten.Common;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Divisors
{
    /// <summary>
    /// Base of the divisor create and edit screens: one row (cost unit) with a size, a performance
    /// and a free divisor, each with a type and a unit chosen from the At property lists.
    /// </summary>
    public class DivisorEditBaseViewModel : BetriebsdatenViewModelBase
    {
        #region Fields

        /// <summary>
        /// Filled on each activation with the divisor types and units for the user's language and
        /// current year.
        /// </summary>
        private readonly ObservableCollection<AtEigenschaft> divisorTypes = new ObservableCollection<AtEigenschaft>();
        private readonly ObservableCollection<AtEigenschaft> divisorUnitTypes = new ObservableCollection<AtEigenschaft>();
        private readonly ObservableCollection<Kostenkonto> allCostUnits = new ObservableCollection<Kostenkonto>();

        private DivisorListItem divisorListItemEntry;
        private AtEigenschaft selectedDivisorUmfang;
        private AtEigenschaft selectedDivisorLeistung;
        private AtEigenschaft selectedDivisorFree;
        private AtEigenschaft selectedDivisorUnitUmfang;
        private AtEigenschaft selectedDivisorUnitLeistung;
        private AtEigenschaft selectedDivisorUnitFree;
        /// <summary>
        /// While true, OnPropertyChanged writes nothing onto the row.
        /// </summary>
        private bool isActivating;
        private bool isDivisorFromDaldaRia;
        private ICommand saveCommand;
        private ICommand cancelCommand;

        #endregion

        #region Constructors

        public DivisorEditBaseViewModel(BetriebsdatenViewModel betriebsdatenViewModel) : base(betriebsdatenViewModel)
        {
            SaveCommand = new SaveDivisorCommand(this);
            // Cancel returns to the divisor overview without saving.
            CancelCommand = new SwitchBetriebsdatenViewCommand(BetriebsdatenViewModel, BetriebsdatenViewType.DivisorOverview);
        }

        #endregion

        #region Properties

        /// <summary>
        /// The DaldaRia flag of the divisor shown, for the converters of the divisor views, which
        /// have no view model at hand.
        /// </summary>
        public static bool IsDivisorFromDaldaRiaStatic { get; set; }

        public bool IsDivisorFromDaldaRia
        {
            get { return isDivisorFromDaldaRia; }
            set
            {
                // The static copy is set before the change is raised, so anything that reacts to
                // the change finds the new value there as well.
                IsDivisorFromDaldaRiaStatic = value;
                Set(ref isDivisorFromDaldaRia, value);
                // FarmdataLocked is derived from this flag, so its change is raised here too.
                OnPropertyChanged(nameof(FarmdataLocked));
            }
        }

        public override bool FarmdataLocked => base.FarmdataLocked || IsDivisorFromDaldaRia;

        public DivisorListItem DivisorListItemEntry
        {
            get { return divisorListItemEntry; }
            set { Set(() => DivisorListItemEntry, ref divisorListItemEntry, value); }
        }

        public ObservableCollection<AtEigenschaft> DivisorTypes => divisorTypes;

        public ObservableCollection<AtEigenschaft> DivisorUnitTypes => divisorUnitTypes;

        public ObservableCollection<Kostenkonto> AllCostUnits => allCostUnits;

        public AtEigenschaft SelectedDivisorUmfang
        {
            get { return selectedDivisorUmfang; }
            set { Set(() => SelectedDivisorUmfang, ref selectedDivisorUmfang, value); }
        }

        public AtEigenschaft SelectedDivisorLeistung
        {
            get { return selectedDivisorLeistung; }
            set { Set(() => SelectedDivisorLeistung, ref selectedDivisorLeistung, value); }
        }

        public AtEigenschaft SelectedDivisorFree
        {
            get { return selectedDivisorFree; }
            set { Set(() => SelectedDivisorFree, ref selectedDivisorFree, value); }
        }

        public AtEigenschaft SelectedDivisorUnitUmfang
        {
            get { return selectedDivisorUnitUmfang; }
            set { Set(() => SelectedDivisorUnitUmfang, ref selectedDivisorUnitUmfang, value); }
        }

        public AtEigenschaft SelectedDivisorUnitLeistung
        {
            get { return selectedDivisorUnitLeistung; }
            set { Set(() => SelectedDivisorUnitLeistung, ref selectedDivisorUnitLeistung, value); }
        }

        public AtEigenschaft SelectedDivisorUnitFree
        {
            get { return selectedDivisorUnitFree; }
            set { Set(() => SelectedDivisorUnitFree, ref selectedDivisorUnitFree, value); }
        }

        /// <summary>
        /// True while the selections are restored from the stored row; they then leave the row as
        /// it is.
        /// </summary>
        public bool IsActivating
        {
            get { return isActivating; }
            set { Set(ref isActivating, value); }
        }

        public ICommand SaveCommand
        {
            get { return saveCommand; }
            private set { Set(() => SaveCommand, ref saveCommand, value); }
        }

        public ICommand CancelCommand
        {
            get { return cancelCommand; }
            private set { Set(() => CancelCommand, ref cancelCommand, value); }
        }

        #endregion

        #region Methods

        public override void Activated()
        {
            base.Activated();
            // Not awaited: Activated returns before the lists are loaded.
            ActivateAsync();
        }

        protected override async Task ActivateAsync()
        {
            await base.ActivateAsync();

            // Errors and selections left from the previous row are cleared before the handler is
            // hooked, so setting them to null does not write zeros onto the row.
            BusinessErrors.Clear();
            SelectedDivisorUmfang = SelectedDivisorLeistung = SelectedDivisorFree = null;
            SelectedDivisorUnitUmfang = SelectedDivisorUnitLeistung = SelectedDivisorUnitFree = null;

            // The cache load is awaited before its cost units are copied into the list.
            await CacheHelper.LoadAllActiveCostUnitsAsync();
            AllCostUnits.Clear();
            AccountsCache.AllActiveCostUnits.ForEach(AllCostUnits.Add);

            DivisorTypes.Clear();
            // A null result from the helper leaves the list empty.
            AtEigenschaftHelper.GetDivisorTypes(SecurityUserCache.Current.LanguageCode, SecurityUserCache.Current.CurrentYear)?.ForEach(DivisorTypes.Add);
            DivisorUnitTypes.Clear();
            AtEigenschaftHelper.GetDivisorUnits(SecurityUserCache.Current.LanguageCode, SecurityUserCache.Current.CurrentYear)?.ForEach(DivisorUnitTypes.Add);

            // Hooked before OnAllDataLoaded, so selections set there reach the row unless
            // IsActivating is set.
            PropertyChanged += OnPropertyChanged;
            OnAllDataLoaded();

            // Save is bound to Ctrl+S and Cancel to Esc.
            AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.Save, SaveCommand, "Ctrl+S") { Tag = CommonLocalization.Save });
            AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.Cancel, CancelCommand, "Esc"), true);
        }

        public override void Deactivated()
        {
            base.Deactivated();
            PropertyChanged -= OnPropertyChanged;
            // The whole menu is cleared, including the Save and Cancel entries ActivateAsync
            // added.
            BetriebsdatenViewModel.Menu.Clear();
        }

        /// <summary>
        /// Called once the type and unit lists are filled.
        /// </summary>
        protected virtual void OnAllDataLoaded()
        {
        }

        /// <summary>
        /// Shows the business errors of a failed save on the selections and the row.
        /// </summary>
        public void UpdateItem()
        {
            // Raising ErrorsChanged for each of the six selections lets the controls bound to them
            // ask for their errors again.
            foreach (var name in new[] { nameof(SelectedDivisorUmfang), nameof(SelectedDivisorLeistung), nameof(SelectedDivisorFree),
                                         nameof(SelectedDivisorUnitUmfang), nameof(SelectedDivisorUnitLeistung), nameof(SelectedDivisorUnitFree) })
            {
                OnErrorsChanged(name);
            }

            // This change also reaches OnPropertyChanged but matches no case there, so the row is
            // not written.
            OnPropertyChanged(nameof(DivisorListItemEntry));
        }

        /// <summary>
        /// Writes a chosen type, unit or cost unit onto the row; a unit also sets the number of
        /// decimals its value is shown with.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var entry = DivisorListItemEntry;
            // With no row, or while selections are being restored, nothing is written.
            if (entry == null || IsActivating)
            {
                return;
            }

            switch (e.PropertyName)
            {
                case nameof(SelectedDivisorUmfang):
                    // A cleared selection writes 0 as the code.
                    entry.DivisorUmfangType = SelectedDivisorUmfang?.ElementCode ?? 0;
                    break;
                case nameof(SelectedDivisorLeistung):
                    entry.DivisorLeistungType = SelectedDivisorLeistung?.ElementCode ?? 0;
                    break;
                case nameof(SelectedDivisorFree):
                    entry.DivisorFreeType = SelectedDivisorFree?.ElementCode ?? 0;
                    break;
                case nameof(SelectedDivisorUnitUmfang):
                    entry.DivisorUmfangUnit = SelectedDivisorUnitUmfang?.ElementCode ?? 0;
                    // Example: a unit whose value is 1 sets one decimal; clearing the unit sets
                    // the unit to 0 and the decimals to 2.
                    entry.DivisorUmfangDecimals = GetDecimals(SelectedDivisorUnitUmfang);
                    break;
                case nameof(SelectedDivisorUnitLeistung):
                    entry.DivisorLeistungUnit = SelectedDivisorUnitLeistung?.ElementCode ?? 0;
                    entry.DivisorLeistungDecimals = GetDecimals(SelectedDivisorUnitLeistung);
                    break;
                case nameof(SelectedDivisorUnitFree):
                    entry.DivisorFreeUnit = SelectedDivisorUnitFree?.ElementCode ?? 0;
                    entry.DivisorFreeDecimals = GetDecimals(SelectedDivisorUnitFree);
                    break;
            }
        }

        /// <summary>
        /// A unit's value gives its decimals: 0 or 1, anything else 2 (as the view's number format).
        /// </summary>
        private static int GetDecimals(AtEigenschaft unit)
        {
            // A null unit falls back to 2 here; example: a value of 3 is neither 0 nor 1 and also
            // becomes 2.
            var decimals = unit?.Wert.GetInt32() ?? 2;
            return decimals == 0 || decimals == 1 ? decimals : 2;
        }

        #endregion
    }
}
