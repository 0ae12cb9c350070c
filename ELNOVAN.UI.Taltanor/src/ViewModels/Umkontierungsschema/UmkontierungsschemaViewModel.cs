/*
 * Backs the Umkontierungsschema screen by keeping a full list of entries and a second, filtered
 * list that the view shows, plus commands and a menu for loading, restoring defaults, saving,
 * importing, exporting and resetting usage counters. Activated runs the load command, rebuilds the
 * shared menu and the filter choices, and subscribes to its own and the current Mandant's change
 * notifications. Deactivated clears the menu and removes those subscriptions, so the two calls
 * must come in pairs. Changing the selected filter rebuilds the visible list from the full one.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.ObjectBuilder2;
using ELNOVAN.Common;
using ELNOVAN.Common.Taltanor;
using ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Taltanor.Commands.Umkontierungsschema;
using ELNOVAN.UI.Taltanor.Model.Umkontierungsschema;
using ELNOVAN.UI.Taltanor.ViewModels.Common;
using ELNOVAN.UI.Taltanor.Localization;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Taltanor.ViewModels.Umkontierungsschema
{
    public class UmkontierungsschemaViewModel : TaltanorViewModelBase
    {
        #region Felder
        /// <summary>
        /// Current filter choice; changing it rebuilds the visible list only after Activated has
        /// subscribed OnPropertyChanged.
        /// </summary>
        private DisplayFilter selectedDisplayFilter;

        private ICommand loadUmkontierungsschemaCommand;
        private ICommand restoreDefaultsCommand;
        private ICommand saveUmkontierungsschemaCommand;
        private ICommand exportUmkontierungsschemaCommand;
        private ICommand importUmkontierungsschemaCommand;
        private ICommand resetUsageCounterCommand;

        /// <summary>
        /// Full set of entries that every filter reads from; filtering never changes this list, it
        /// only copies from it into umkontierungsschemaEntries.
        /// </summary>
        private readonly ObservableCollection<UmkontierungsschemaEntry> unchangedUmkontierungsschemaEntries = new ObservableCollection<UmkontierungsschemaEntry>();
        /// <summary>
        /// Filtered list shown to the view, cleared and refilled on each filter change.
        /// </summary>
        private readonly ObservableCollection<UmkontierungsschemaEntry> umkontierungsschemaEntries = new ObservableCollection<UmkontierungsschemaEntry>();

        private readonly ObservableCollection<DisplayFilter> allDisplayFilters = new ObservableCollection<DisplayFilter>();
        #endregion
        #region Eigenschaften
        public ObservableCollection<UmkontierungsschemaEntry> UmkontierungsschemaEntries
        {
            get { return umkontierungsschemaEntries; }
        }

        public ObservableCollection<UmkontierungsschemaEntry> UnchangedUmkontierungsschemaEntries
        {
            get { return unchangedUmkontierungsschemaEntries; }
        }

        public ObservableCollection<DisplayFilter> AllDisplayFilters
        {
            get { return allDisplayFilters; }
        }

        public DisplayFilter SelectedDisplayFilter
        {
            get { return selectedDisplayFilter; }
            set { Set(() => SelectedDisplayFilter, ref selectedDisplayFilter, value); }
        }
        #region Commands
        public ICommand LoadUmkontierungsschemaCommand
        {
            get { return loadUmkontierungsschemaCommand; }
            private set { Set(() => LoadUmkontierungsschemaCommand, ref loadUmkontierungsschemaCommand, value); }
        }

        public ICommand RestoreDefaultsCommand
        {
            get { return restoreDefaultsCommand; }
            private set { Set(() => RestoreDefaultsCommand, ref restoreDefaultsCommand, value); }
        }

        public ICommand SaveUmkontierungsschemaCommand
        {
            get { return saveUmkontierungsschemaCommand; }
            private set { Set(() => SaveUmkontierungsschemaCommand, ref saveUmkontierungsschemaCommand, value); }
        }

        public ICommand ExportUmkontierungsschemaCommand
        {
            get { return exportUmkontierungsschemaCommand; }
            private set { Set(() => ExportUmkontierungsschemaCommand, ref exportUmkontierungsschemaCommand, value); }
        }

        public ICommand ImportUmkontierungsschemaCommand
        {
            get { return importUmkontierungsschemaCommand; }
            set { Set(() => ImportUmkontierungsschemaCommand, ref importUmkontierungsschemaCommand, value); }
        }
        public ICommand ResetUsageCounterCommand
        {
            get { return resetUsageCounterCommand; }
            private set { Set(() => ResetUsageCounterCommand, ref resetUsageCounterCommand, value); }
        }
        #endregion Commands
        /// <summary>
        /// Read from the current Mandant in the cache on every get, so bindings only pick up a new
        /// value when UpdateMandantSettings announces a change.
        /// </summary>
        public bool ShowCostUnit
        {
            get { return SecurityUserCache.Current.CurrentMandant.ShowCostUnit; }
        }
        #endregion Eigenschaften

        #region Konstruktoren
        public UmkontierungsschemaViewModel(TaltanorViewModel taltanorViewModel)
            : base(taltanorViewModel)
        {
            // Loading and restoring defaults use the same command type; only the second argument
            // differs, false here and true for RestoreDefaultsCommand.
            LoadUmkontierungsschemaCommand = new LoadUmkontierungsschemaCommand(this, false);
            RestoreDefaultsCommand = new LoadUmkontierungsschemaCommand(this, true);
            SaveUmkontierungsschemaCommand = new SaveUmkontierungsschemaCommand(this);

            // Export receives the filtered collection instance shown to the view, not the full
            // unchanged list.
            ExportUmkontierungsschemaCommand = new ExportCommand(taltanorViewModel, UmkontierungsschemaEntries);
            // Import is handed the load command, so LoadUmkontierungsschemaCommand must already be
            // assigned above; moving this line earlier would pass null.
            ImportUmkontierungsschemaCommand = new ImportCommand(taltanorViewModel, loadUmkontierungsschemaCommand: LoadUmkontierungsschemaCommand);
            ResetUsageCounterCommand = new ResetUsageCounterCommand(this);
        }
        #endregion Konstruktoren

        #region Methoden
        public override void Activated()
        {
            base.Activated();
            // The load command runs on every activation, before the menu and filters are set up.
            loadUmkontierungsschemaCommand.Execute(null);

            // The menu belongs to the shared TaltanorViewModel, so it is cleared first to drop any
            // entries already present.
            TaltanorViewModel.Menu.Clear();
            TaltanorViewModel.Menu.Add(new MenuViewModel(TaltanorLocalization.SaveUmkontierungsschema, SaveUmkontierungsschemaCommand));
            var importExportMenu = new MenuViewModel(TaltanorLocalization.ImportExportMenu);
            importExportMenu.SubItems.Add(new MenuViewModel(TaltanorLocalization.Import, ImportUmkontierungsschemaCommand));
            importExportMenu.SubItems.Add(new MenuViewModel(TaltanorLocalization.RestoreDefaults, RestoreDefaultsCommand));
            // Entry with no text and no command, placed between the import and restore items and
            // the export item.
            importExportMenu.SubItems.Add(new MenuViewModel(null, null, null, true));
            importExportMenu.SubItems.Add(new MenuViewModel(TaltanorLocalization.ExportUmkontierungsschema, ExportUmkontierungsschemaCommand));
            TaltanorViewModel.Menu.Add(importExportMenu);
            TaltanorViewModel.Menu.Add(new MenuViewModel(TaltanorLocalization.ResetUsageCounter, ResetUsageCounterCommand));

            // Cleared first so repeated activations don't pile up duplicate filter entries.
            AllDisplayFilters.Clear();
            AllDisplayFilters.Add(new DisplayFilter(DisplayFilterType.All, TaltanorLocalization.UmkontierungsschemaDisplayFilterAll));
            AllDisplayFilters.Add(new DisplayFilter(DisplayFilterType.AllUsed, TaltanorLocalization.UmkontierungsschemaDisplayFilterOnlyUsed));
            AllDisplayFilters.Add(new DisplayFilter(DisplayFilterType.AllChanged, TaltanorLocalization.UmkontierungsschemaDisplayFilterOnlyChanged));
            AllDisplayFilters.Add(new DisplayFilter(DisplayFilterType.AllChangedOrUsed, TaltanorLocalization.UmkontierungsschemaDisplayFilterOnlyUsedOrChanged));
            // Index 0 is the All filter added first above.
            SelectedDisplayFilter = AllDisplayFilters[0];

            UpdateMandantSettings();

            // Both subscriptions are removed in Deactivated; calling Activated twice without
            // Deactivated in between would attach each handler twice.
            PropertyChanged += OnPropertyChanged;
            // Auf Änderungen im aktuellen Mandanten reagieren
            SecurityUserCache.Current.CurrentMandant.PropertyChanged += OnCurrentMandantPropertyChanged; 
        }

        public override void Deactivated()
        {
            TaltanorViewModel.Menu.Clear();

            PropertyChanged -= OnPropertyChanged;
            // CurrentMandant is read again here, so the handler is removed from whichever Mandant
            // object is current at deactivation.
            SecurityUserCache.Current.CurrentMandant.PropertyChanged -= OnCurrentMandantPropertyChanged;
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only a change of SelectedDisplayFilter rebuilds the list; every other notification,
            // including ShowCostUnit, is ignored.
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedDisplayFilter))
            {
                FilterSelectedDisplayFilter();
            }
        }

        /// <summary>
        /// Rebuilds UmkontierungsschemaEntries from the full list according to the selected type,
        /// keeping the full list's order. A null selection leaves the visible list as it is; a type
        /// matching none of the four branches leaves it empty after the Clear. Example: an entry
        /// with Zaehler 0 and Mutiert true shows under All, AllChanged and AllChangedOrUsed but not
        /// AllUsed; one with Zaehler 3 and Mutiert false shows under All, AllUsed and
        /// AllChangedOrUsed.
        /// </summary>
        private void FilterSelectedDisplayFilter()
        {
            if (SelectedDisplayFilter != null)
            {
                UmkontierungsschemaEntries.Clear();
                if (SelectedDisplayFilter.DisplayFilterType == DisplayFilterType.All)
                {
                    UnchangedUmkontierungsschemaEntries.ForEach(UmkontierungsschemaEntries.Add);
                }
                else if (SelectedDisplayFilter.DisplayFilterType == DisplayFilterType.AllUsed)
                {
                    UnchangedUmkontierungsschemaEntries.Where(e => e.Zaehler > 0).ForEach(UmkontierungsschemaEntries.Add);
                }
                else if (SelectedDisplayFilter.DisplayFilterType == DisplayFilterType.AllChanged)
                {
                    UnchangedUmkontierungsschemaEntries.Where(e => e.Mutiert).ForEach(UmkontierungsschemaEntries.Add);
                }
                else if (SelectedDisplayFilter.DisplayFilterType == DisplayFilterType.AllChangedOrUsed)
                {
                    UnchangedUmkontierungsschemaEntries.Where(e => e.Mutiert || e.Zaehler > 0).ForEach(UmkontierungsschemaEntries.Add);
                }
            }
        }

        private void OnCurrentMandantPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateMandantSettings();
        }

        private void UpdateMandantSettings()
        {
            // Raises a change notification for ShowCostUnit so bound views re-read it from the
            // cache; called once on activation and then on every property change of the current
            // Mandant, whatever property changed.
            OnPropertyChanged(GetPropertyName(() => ShowCostUnit));
        }
        #endregion Methoden
    }
}
