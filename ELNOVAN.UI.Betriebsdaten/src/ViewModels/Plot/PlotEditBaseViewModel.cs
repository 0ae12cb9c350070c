/*
 * Shared base for the plot create and edit forms. Activated reloads the community, canton and
 * property-type lists for the user's language and builds the cancel command. It then subscribes to
 * its own property changes and to the current mandant, and fills the menu. Deactivated clears the
 * menu and removes both subscriptions. The selection properties are bound to the lookup lists, and
 * OnPropertyChanged copies them onto Plot: it derives the canton from the chosen community, then
 * writes the canton code and property type onto the plot. FarmdataLocked combines the inherited
 * lock with the plot source flag.
 */
namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Plot
{
    #region

    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.ViewModels;
    using ELNOVAN.UI.Betriebsdaten.Common;
    using ELNOVAN.Common.Enums;
    using ELNOVAN.Common.Betriebsdaten;
    using ELNOVAN.UI.Betriebsdaten.Commands;
    using ELNOVAN.UI.Betriebsdaten.Commands.Plot;
    using ELNOVAN.UI.Betriebsdaten.Localization;
    using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.DialogService;
    using ELNOVAN.UI.Common.Localization;
    using log4net;
    using System.Collections.ObjectModel;
    using System.Windows.Input;
    using ELNOVAN.Common;
    using Telerik.ReportViewer.Common;
    #endregion

    public class PlotEditBaseViewModel : BetriebsdatenViewModelBase
    {
        #region Fields

        /// <summary>
        /// The plot being edited. The selection handlers and the cancel command only act when this
        /// is non-null.
        /// </summary>
        private Grundstueck plot;

        private ICommand saveCommand;

        private ICommand cancelCommand;

        /// <summary>
        /// The lookup collections are created once and never replaced, so bindings to them stay
        /// attached. Activated clears and refills them in place.
        /// </summary>
        private readonly ObservableCollection<Community> allCommunities = new ObservableCollection<Community>();
        private readonly ObservableCollection<Canton> allCantons = new ObservableCollection<Canton>();
        
        private Community selectedCommunity;
        private Canton selectedCanton;
        /// <summary>
        /// Backing field for SelectedPropertyType; its changes are written to Plot.Vertragsart by
        /// OnPropertyChanged.
        /// </summary>
        private PlotPropertyType selectedPropertype;
        private bool isGrundstueckNameFocused = false;
        private readonly ObservableCollection<PlotPropertyType> allPropertyTypes = new ObservableCollection<PlotPropertyType>();

        private bool isPlotsFromDaldaRia;

        #endregion

        #region Constructors and Destructors

        public PlotEditBaseViewModel(BetriebsdatenViewModel betriebsdatenViewModel)
            : base(betriebsdatenViewModel)
        {
            // SaveCommand is created once per instance. CancelCommand, by contrast, is rebuilt on
            // every activation.
            this.SaveCommand = new SavePlotCommand(this);
        }

        #endregion

        #region Public Properties

        public bool IsGrundstueckNameFocused
        {
            get
            {
                return this.isGrundstueckNameFocused;
            }

            set
            {
                this.Set(() => this.IsGrundstueckNameFocused, ref this.isGrundstueckNameFocused, value);
            }
        }

        public Grundstueck Plot
        {
            get
            {
                return this.plot;
            }

            set
            {
                this.Set(() => this.Plot, ref this.plot, value);
            }
        }

        public ObservableCollection<Community> AllCommunities
        {
            get
            {
                return this.allCommunities;
            }
        }

        public ObservableCollection<Canton> AllCantons
        {
            get
            {
                return this.allCantons;
            }
        }

        public ObservableCollection<PlotPropertyType> AllPropertyTypes
        {
            get
            {
                return this.allPropertyTypes;
            }
        }

        public Community SelectedCommunity
        {
            get
            {
                return this.selectedCommunity;
            }
            set
            {
                this.Set(() => SelectedCommunity, ref this.selectedCommunity, value);
            }
        }

        public Canton SelectedCanton
        {
            get
            {
                return this.selectedCanton;
            }
            set
            {
                this.Set(() => SelectedCanton, ref this.selectedCanton, value);
            }
        }

        public PlotPropertyType SelectedPropertyType
        {
            get
            {
                return this.selectedPropertype;
            }
            set
            {
                this.Set(() => SelectedPropertyType, ref this.selectedPropertype, value);
            }
        }

        public override bool FarmdataLocked
        {
            get
            {
                // The form is also locked when the plots come from the source flagged by
                // IsPlotsFromDaldaRia, regardless of the base lock.
                return base.FarmdataLocked || this.IsPlotsFromDaldaRia;
            }
        }

        public bool IsPlotsFromDaldaRia
        {
            get { return this.isPlotsFromDaldaRia; }
            set
            {
                this.Set(ref this.isPlotsFromDaldaRia, value);
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                return this.saveCommand;
            }
            private set
            {
                this.Set(() => this.SaveCommand, ref this.saveCommand, value);
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return this.cancelCommand;
            }

            private set
            {
                this.Set(() => this.CancelCommand, ref this.cancelCommand, value);
            }
        }

        #endregion

        #region Public methods

        public override void Activated()
        {
            base.Activated();

            // Each list is cleared before it is refilled, so repeated activations do not duplicate
            // entries. Communities and cantons are fetched for the current user's language code.
            this.AllCommunities.Clear();
            PlotHelper.GetCommunities(SecurityUserCache.Current.LanguageCode).ForEach(this.AllCommunities.Add);

            this.AllCantons.Clear();
            PlotHelper.GetCantons(SecurityUserCache.Current.LanguageCode).ForEach(this.AllCantons.Add);

            this.AllPropertyTypes.Clear();
            PlotHelper.GetPlotPropertyTypes().ForEach(this.AllPropertyTypes.Add);

            // Cancel undoes all changes on the plot, resets its change tracking and switches back
            // to the plot overview. With no plot, it does nothing and does not navigate.
            this.CancelCommand = new RelayCommand(
                p =>
                    {
                        if (this.Plot != null)
                        {
                            this.Plot.UndoAllChanges();
                            this.Plot.ResetChanges();
                            new SwitchBetriebsdatenViewCommand(this.BetriebsdatenViewModel, BetriebsdatenViewType.PlotOverview).Execute(null);
                        }
                    });

            // These subscriptions are removed in Deactivated. Each activation must therefore be
            // paired with a deactivation, or the handlers would be attached more than once.
            PropertyChanged += this.OnPropertyChanged;
            SecurityUserCache.Current.CurrentMandant.PropertyChanged += this.OnCurrentMandantPropertyChanged;

            // The menu is built last because InitMenu reads CancelCommand, which is only assigned
            // a few lines above.
            this.InitMenu();
        }

        public override void Deactivated()
        {
            base.Deactivated();

            // Removes the save and cancel entries added by InitMenu, along with anything else in
            // the menu.
            this.BetriebsdatenViewModel.Menu.Clear();
            PropertyChanged -= this.OnPropertyChanged;
            SecurityUserCache.Current.CurrentMandant.PropertyChanged -= this.OnCurrentMandantPropertyChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Routes changes of the selection properties onto the plot; a community change can set
        /// SelectedCanton, which re-enters this handler for the canton branch.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.SelectedCommunity))
            {
                if (this.Plot != null)
                {
                    if (this.SelectedCommunity != null && this.SelectedCommunity.CommunityName != null)
                    {
                        // Because && binds tighter than ||, this reads as Kanton > 0 || (Kanton ==
                        // null && IsNew). Example: a new plot with no canton, or any plot with
                        // Kanton 5, takes the community's canton. An existing plot with a null
                        // Kanton keeps its canton unchanged.
                        if (this.Plot.Kanton > 0 || this.Plot.Kanton == null && this.Plot.IsNew)
                            this.SelectedCanton = (this.SelectedCommunity.CantonAbbreviation != null)
                                ? this.GetCantonFromAbbreviation(this.SelectedCommunity.CantonAbbreviation)
                                : null;
                    }
                    else
                    {
                        // Clearing the community, or choosing one with no name, clears the canton.
                        // The nested canton notification then sets Plot.Kanton to null.
                        this.SelectedCanton = null;
                    }
                }
            }

            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.SelectedCanton))
            {
                // Stores the canton code on the plot; the entry without a code also stores null.
                if (this.Plot != null)
                    this.Plot.Kanton = this.SelectedCanton == null ? (int?)null : this.SelectedCanton.CantonCode;
            }

            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.SelectedPropertyType))
            {
                // The property type is stored as the integer value of its enum member.
                if (this.Plot != null)
                    this.Plot.Vertragsart = this.SelectedPropertyType == null ? (int?)null : (int)this.SelectedPropertyType.PropertyTypeEnum;
            }

            // FarmdataLocked depends on IsPlotsFromDaldaRia, so bindings to it must be notified
            // when that flag changes.
            if (propertyChangedEventArgs.PropertyName == nameof(IsPlotsFromDaldaRia))
                base.OnPropertyChanged(nameof(FarmdataLocked));
        }

        /// <summary>
        /// Searches only the cantons loaded in Activated, so it finds nothing before the lists are
        /// filled.
        /// </summary>
        private Canton GetCantonFromAbbreviation(string cantonAbbreviation)
        {
            return AllCantons.Find(c => c.CantonAbbreviation == cantonAbbreviation);
        }

        /// <summary>
        /// Save is added with Ctrl+S and a tag, cancel with Esc. The two entries pass different
        /// flags to AddMenuEntry.
        /// </summary>
        private void InitMenu()
        {
            var saveMenuViewModel = new MenuViewModel(
                BetriebsdatenLocalization.Save,
                this.SaveCommand,
                "Ctrl+S") { Tag = CommonLocalization.Save };
            this.AddMenuEntry(saveMenuViewModel, false);
            var cancelMenuViewModel = new MenuViewModel(
                BetriebsdatenLocalization.Cancel,
                this.CancelCommand,
                "Esc");
            this.AddMenuEntry(cancelMenuViewModel, true);
        }

        #endregion

        private void OnCurrentMandantPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Any mandant property change re-announces ShowCostUnit so bindings re-read it.
            this.OnPropertyChanged(BindableBase.GetPropertyName(() => this.ShowCostUnit));

            // Only a change of ShowCostUnit itself discards the unsaved plot edits and resets
            // change tracking.
            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.ShowCostUnit))
            {
                if (this.Plot != null)
                {
                    this.Plot.UndoAllChanges();
                    this.Plot.ResetChanges();
                }
            }
        }
    }
}
