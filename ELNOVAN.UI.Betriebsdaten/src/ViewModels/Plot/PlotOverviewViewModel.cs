using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.CP.Management;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Betriebsdaten.Commands;
using ELNOVAN.UI.Betriebsdaten.Commands.Plot;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using log4net;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Plot
{
    /// <summary>
    /// Dies ist die Übersicht-Unteransicht (Betriebsdaten Ansicht).
    /// </summary>
    public class PlotOverviewViewModel : BetriebsdatenOverviewViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Wires the New, Edit and Delete commands once, so the menu entries added later on
        /// activation and selection always find them set.
        /// </summary>
        public PlotOverviewViewModel(BetriebsdatenViewModel betriebsdatenViewModel) : base(betriebsdatenViewModel)
        {
            NewCommand = new SwitchBetriebsdatenViewCommand(BetriebsdatenViewModel, BetriebsdatenViewType.PlotCreate);
            EditCommand = new EditPlotCommand(this);
            DeleteCommand = new DeletePlotCommand(this);
        }

        #endregion


        #region Fields

        /// <summary>
        /// Diese Property hält die Grundstücke.
        /// </summary>
        private readonly ObservableCollection<Grundstueck> plotList = new ObservableCollection<Grundstueck>();

        /// <summary>
        /// Diese Property hält das ausgewählte Grundstück.
        /// </summary>
        private Grundstueck selectedPlot;

        /// <summary>
        /// Diese Property hält die Flächen in Eigentum aus Grundstücken.
        /// </summary>
        private decimal? flaecheInEigentum;

        /// <summary>
        /// Diese Property hält die Pachtflächen aus Grundstücken.
        /// </summary>
        private decimal? pachtFlaeche;

        /// <summary>
        /// Diese Property hält die Betriebsflächen aus Grundstücken.
        /// </summary>
        private decimal? betriebsflaeche;

        /// <summary>
        /// Diese Property hält die Pachtzinsen in Eigentum aus Grundstücken.
        /// </summary>
        private decimal? pachtzins;

        /// <summary>
        /// Diese Property hält den Bool-Wert, von dem bestimmt wird, ob die Grundstücke aus DaldaRia gekommen sind.
        /// </summary>
        private bool isPlotsFromDaldaRia;

        /// <summary>
        /// Diese Property hält den Command, der ausgeführt wird, wenn auf den "Neu"-Button geklickt wird.
        /// </summary>
        private ICommand newCommand;

        /// <summary>
        /// Diese Property hält den Command, der ausgeführt wird, wenn auf den "Bearbeiten"-Button geklickt wird.
        /// </summary>
        private ICommand editCommand;

        /// <summary>
        /// Diese Property hält den Command, der ausgeführt wird, wenn auf den "Löschen"-Button geklickt wird.
        /// </summary>
        private ICommand deleteCommand;

        #endregion


        #region Properties

        /// <summary>
        /// Diese Property liefert und setzt die Grundstücke.
        /// </summary>
        public ObservableCollection<Grundstueck> PlotList => plotList;

        /// <summary>
        /// Diese Property liefert und setzt das ausgewählte Grundstück.
        /// </summary>
        public Grundstueck SelectedPlot
        {
            get { return selectedPlot; }
            set { Set(() => SelectedPlot, ref selectedPlot, value); }
        }

        /// <summary>
        /// Diese Property liefert und setzt die Flächen in Eigentum aus Grundstücken.
        /// </summary>
        public decimal? FlaecheInEigentum
        {
            get { return flaecheInEigentum; }
            set { Set(() => FlaecheInEigentum, ref flaecheInEigentum, value); }
        }

        /// <summary>
        /// Diese Property liefert und setzt die Pachtflächen aus Grundstücken.
        /// </summary>
        public decimal? PachtFlaeche
        {
            get { return pachtFlaeche; }
            set { Set(() => PachtFlaeche, ref pachtFlaeche, value); }
        }

        /// <summary>
        /// Diese Property liefert und setzt die Betriebsflächen aus Grundstücken.
        /// </summary>
        public decimal? Betriebsflaeche
        {
            get { return betriebsflaeche; }
            set { Set(() => Betriebsflaeche, ref betriebsflaeche, value); }
        }

        /// <summary>
        /// Diese Property liefert und setzt die Pachtzinsen in Eigentum aus Grundstücken.
        /// </summary>
        public decimal? Pachtzins
        {
            get { return pachtzins; }
            set { Set(() => Pachtzins, ref pachtzins, value); }
        }

        /// <summary>
        /// Diese Property liefert und bestimmt, ob der sich gepackte Jahre in direktioder indirekten Stamm- oder Betriebsdaten befindet.
        /// </summary>
        public override bool FarmdataLocked => base.FarmdataLocked || IsPlotsFromDaldaRia;

        /// <summary>
        /// Diese Property liefert und setzt den Bool-Wert, von dem bestimmt wird, ob die Grundstücke aus DaldaRia gekommen sind.
        /// </summary>
        public bool IsPlotsFromDaldaRia
        {
            get { return isPlotsFromDaldaRia; }
            private set { Set(ref isPlotsFromDaldaRia, value); }
        }

        /// <summary>
        /// Diese Property liefert und setzt den Command, der ausgeführt wird, wenn auf den "Neu"-Button geklickt wird.
        /// </summary>
        public ICommand NewCommand
        {
            get { return newCommand; }
            private set { Set(() => NewCommand, ref newCommand, value); }
        }

        /// <summary>
        /// Diese Property liefert und setzt den Command, der ausgeführt wird, wenn auf den "Bearbeiten"-Button geklickt wird.
        /// </summary>
        public ICommand EditCommand
        {
            get { return editCommand; }
            private set { Set(() => EditCommand, ref editCommand, value); }
        }

        /// <summary>
        /// Diese Property liefert und setzt den Command, der ausgeführt wird, wenn auf den "Löschen"-Button geklickt wird.
        /// </summary>
        public ICommand DeleteCommand
        {
            get { return deleteCommand; }
            set { Set(() => DeleteCommand, ref deleteCommand, value); }
        }

        #endregion


        #region Methods

        /// <summary>
        /// Diese Methode initialisiert bestimmten Code, wenn ein Ereignis eintritt.
        /// </summary>
        public override void Activated()
        {
            base.Activated();
            // The task is started and not awaited, so Activated returns before the plot data is
            // loaded; the busy flag set inside covers the load.
            ActivateAsync().ContinueWith(t => Log.Error($"{nameof(Activated)} => Exception occured while activating plot overview.", t.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }
        
        protected override async Task ActivateAsync()
        {
            // IsBusy is set before any await, so the busy state shows at once; the finally block
            // resets it even on an exception.
            BetriebsdatenViewModel.IsBusy = true;
            try
            {
                await base.ActivateAsync();

                // Subscribed on every activation and removed in Deactivated;
                // ChangePlotCreatedInDaldaRiaAsync calls Deactivated before re-activating, so the
                // handler is not attached twice.
                PropertyChanged += OnPropertyChanged;

                await InitDataAsync();
                // Runs after the data load, so the DaldaRia menu item is created with the setting just
                // read rather than the field's default.
                InitMenu();
            }
            finally
            {
                BetriebsdatenViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Diese Methode hebt die Initialisierung des Codes, der im Activated-Ereignis initialisiert worden ist, auf (wenn nötig).
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();
            PropertyChanged -= OnPropertyChanged;
        }

        /// <summary>
        /// Diese Methode initialisiert die Model-Daten dieser ViewModel-Ansicht.
        /// </summary>
        protected override async Task InitDataAsync()
        {
            var management = new Management();
            var mandantSetting = await Task.Run(() => management.GetMandantSettings(SecurityUserCache.Current));

            // The DaldaRia flag must be set before FarmdataLocked is raised, because
            // FarmdataLocked reads it.
            IsPlotsFromDaldaRia = mandantSetting.GetBoolValue(MandantSettingStrings.AteGrundstücke);
            OnPropertyChanged(nameof(FarmdataLocked));

            // Laden Grundstück-Liste.
            await LoadPlotListAsync();
        }

        /// <summary>
        /// Diese Methode lädt die Grundstück-Liste neu.
        /// </summary>
        public async Task LoadPlotListAsync()
        {
            var farm = new CP.Betriebsdaten.Betriebsdaten();
            // A null result leaves the previous list on screen; an empty result clears it.
            var plotList = await Task.Run(() => farm.GetGrundstueckListAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentYear));

            if (plotList != null)
            {
                PlotList.Clear();
                plotList.ForEach(PlotList.Add);
            }

            // Clearing the selection raises PropertyChanged, which removes the Edit/View and
            // Delete menu entries until a plot is picked again.
            SelectedPlot = null;
            await InitSummenFelder();
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only selection changes touch the menu; the summary fields and the DaldaRia flag
            // raise this event too but are ignored.
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedPlot))
            {
                // The edit entry is looked up under the header that matches the current lock
                // state; if FarmdataLocked changed since the entry was added, it is not found, and
                // a second entry can be added next to the old one.
                var editMenu = BetriebsdatenViewModel.Menu.Find(m => m.Header == (FarmdataLocked ? BetriebsdatenLocalization.View : BetriebsdatenLocalization.Edit));
                var deleteMenu = BetriebsdatenViewModel.Menu.Find(m => m.Header == BetriebsdatenLocalization.Delete);

                if (SelectedPlot == null)
                {
                    if (editMenu != null)
                        RemoveMenuEntry(editMenu);

                    if (deleteMenu != null)
                        RemoveMenuEntry(deleteMenu);
                }
                else
                {
                    // Adds entries only when missing, so changing from one plot to another never
                    // creates duplicate menu items.
                    if (editMenu == null)
                        AddMenuEntry(new MenuViewModel(FarmdataLocked ? BetriebsdatenLocalization.View : BetriebsdatenLocalization.Edit, EditCommand));

                    if (deleteMenu == null)
                        AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.Delete, DeleteCommand), false);
                }
            }
        }

        /// <summary>
        /// Diese Methode initialisiert das Menü dieser Ansicht.
        /// </summary>
        private void InitMenu()
        {
            AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.New, NewCommand), false);

            // Only advisors get the DaldaRia menu, and only once; the Any check stops a
            // re-activation from adding it again.
            if (SecurityUserCache.Current.CheckAccess(Role.Advisor) && !BetriebsdatenViewModel.Menu.Any(m => m.Header == BetriebsdatenLocalization.DaldaRia))
            {
                var daldaRiaMenu = new MenuViewModel(BetriebsdatenLocalization.DaldaRia);

                // The sub-item is built as a check item holding IsPlotsFromDaldaRia at this point
                // in time; it is not bound to later changes of the flag.
                daldaRiaMenu.SubItems.Add(new MenuViewModel(BetriebsdatenLocalization.PlotInDaldaRia, new RelayCommand(async p=>await ChangePlotCreatedInDaldaRiaAsync()), null, false, true, IsPlotsFromDaldaRia));
                BetriebsdatenViewModel.Menu.Add(daldaRiaMenu);
            }
        }

        /// <summary>
        /// Diese Methode initialisiert die Summenfelder
        /// </summary>
        private async Task InitSummenFelder()
        {
            var farm = new CP.Betriebsdaten.Betriebsdaten();
            // The four sums are loaded one after the other against the same year; each property
            // updates the UI as soon as its value arrives.
            var number = await farm.GetFlächeInEigentumAusGrundstückenAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentYear);
            FlaecheInEigentum = number;

            number = await farm.GetPachtflaecheAusGrundstückenAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentYear);
            PachtFlaeche = number;

            number = await farm.GetBetriebsflächeAusGrundstückenAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentYear);
            Betriebsflaeche = number;

            number = await farm.GetPachtzinsAusGrundstückenAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentYear);
            Pachtzins = number;
        }

        /// <summary>
        /// Diese Methode aktualisiert das Feld, das anzeigt, ob Grundstücke aus DaldaRia stammen.
        /// </summary>
        private async Task ChangePlotCreatedInDaldaRiaAsync()
        {
            try
            {
                BetriebsdatenViewModel.IsBusy = true;
                Log.Debug($"{nameof(ChangePlotCreatedInDaldaRiaAsync)} => Change plot created in daldaria to {!IsPlotsFromDaldaRia}");

                // The new state is saved first and only then taken into the flag, so a failed
                // save leaves the flag at the stored value.
                var plotsFromDaldaRia = !IsPlotsFromDaldaRia;

                var management = new Management();

                Log.Debug($"{nameof(ChangePlotCreatedInDaldaRiaAsync)} => Start to save plot mandant setting to database.");

                await management.SaveMandantSettingsAsync(new List<MandantSetting>
                {
                    new MandantSetting
                    {
                        Key = MandantSettingStrings.AteGrundstücke,
                        Value = plotsFromDaldaRia.ToString(),
                        MandantID = SecurityUserCache.Current.CurrentMandantID
                    }
                }, SecurityUserCache.Current);

                Log.Debug($"{nameof(ChangePlotCreatedInDaldaRiaAsync)} => Finished saving plot mandant setting to database.");

                IsPlotsFromDaldaRia = plotsFromDaldaRia;

                OnPropertyChanged(nameof(FarmdataLocked));

                Log.Debug($"{nameof(ChangePlotCreatedInDaldaRiaAsync)} => Changed property '{nameof(ChangePlotCreatedInDaldaRiaAsync)}'.");

                // Deactivating and re-activating reloads the settings, the plots and the menu, so
                // the lock state and the menu entries fit the new flag.
                Deactivated();
                await ActivateAsync();
            }
            catch (Exception ex)
            {
                Log.Error($"{nameof(ChangePlotCreatedInDaldaRiaAsync)} => Exception occured while saving plot setting. Message: {ex.Message}, StackTrace: {ex.StackTrace}");
            }
            finally
            {
                // Runs after the nested ActivateAsync has already reset IsBusy; this keeps the
                // busy state off even when the save fails.
                BetriebsdatenViewModel.IsBusy = false;
            }
        }

        #endregion

        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
