/*
 * Backs the settings view: it holds account defaults and a VAT-code mapping list as bindable
 * properties, and it exposes commands to load, save, import, export and restore defaults. On
 * activation it runs the load command and rebuilds the host menu with a save entry and an
 * import/export submenu. It also subscribes to the current mandant's PropertyChanged event, so
 * ShowVatCode and ShowCostUnit are re-announced whenever that object reports a change. Deactivated
 * clears the menu and removes the subscription, so Activated and Deactivated must be called in
 * pairs to avoid stacking duplicate handlers.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.Common.Taltanor;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Taltanor.Commands.Einstellungen;
using ELNOVAN.UI.Taltanor.ViewModels.Common;
using ImportCommand = ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog.ImportCommand;

using ELNOVAN.UI.Taltanor.Localization;

namespace ELNOVAN.UI.Taltanor.ViewModels.Einstellungen
{
    public class EinstellungenViewModel : TaltanorViewModelBase
    {
        private string finanzkonto;
        private string sachkontoVorgabe;
        private string kostenkontoVorgabe;
        private string sachkontoRabatt;
        private string kostenkontoRabatt;
        private  bool mehrwertsteuerVerbuchen;
        /// <summary>
        /// The field is readonly and created once, so view bindings and the export command, which
        /// is handed this instance in the constructor, keep referring to the same collection while
        /// only its contents change.
        /// </summary>
        private readonly ObservableCollection<MwstCodeZuordnung> mwstCodeZuordnungList = new ObservableCollection<MwstCodeZuordnung>();

        private ICommand loadMwstZuordnungListCommand;
        private ICommand saveEinstellungenCommand;
        private ICommand exportEinstellungenCommand;
        private ICommand importEinstellungenCommand;
        private ICommand restoreDefaultsCommand;

        public EinstellungenViewModel(TaltanorViewModel taltanorViewModel) : base(taltanorViewModel)
        {
            // The same command type serves both loading and restoring defaults, and only the
            // second argument differs: false here, true for RestoreDefaultsCommand below.
            LoadMwstZuordnungListCommand = new LoadEinstellungenCommand(this, false);
            SaveEinstellungenCommand = new SaveEinstellungenCommand(this);
            // Import is handed LoadMwstZuordnungListCommand, so that property must be assigned
            // before this line; the other arguments are null.
            ImportEinstellungenCommand = new ImportCommand(taltanorViewModel, null, null, LoadMwstZuordnungListCommand, null);
            // Export receives the collection instance itself, which stays valid for this view
            // model's lifetime because the field is readonly.
            ExportEinstellungenCommand = new ExportCommand(taltanorViewModel, null, MwstCodeZuordnungList);
            RestoreDefaultsCommand = new LoadEinstellungenCommand(this, true);
        }

        public ObservableCollection<MwstCodeZuordnung> MwstCodeZuordnungList
        {
            get { return mwstCodeZuordnungList; }
        }

        public string Finanzkonto
        {
            get { return finanzkonto; }
            set { Set(() => Finanzkonto, ref finanzkonto, value); }
        }

        public string SachkontoVorgabe
        {
            get { return sachkontoVorgabe; }
            set { Set(() => SachkontoVorgabe, ref sachkontoVorgabe, value); }
        }

        public string KostenkontoVorgabe
        {
            get { return kostenkontoVorgabe; }
            set { Set(() => KostenkontoVorgabe, ref kostenkontoVorgabe, value); }
        }

        public string SachkontoRabatt
        {
            get { return sachkontoRabatt; }
            set { Set(() => SachkontoRabatt, ref sachkontoRabatt, value); }
        }

        public string KostenkontoRabatt
        {
            get { return kostenkontoRabatt; }
            set { Set(() => KostenkontoRabatt, ref kostenkontoRabatt, value); }
        }

        /// <summary>
        /// The value is read live from the current mandant on every get and has no backing field,
        /// so the view only re-reads it when UpdateMandantSettings raises PropertyChanged for it.
        /// </summary>
        public bool ShowVatCode
        {
            get { return SecurityUserCache.Current.CurrentMandant.ShowVatCode; }
        }

        public bool ShowCostUnit
        {
            get { return SecurityUserCache.Current.CurrentMandant.ShowCostUnit; }
        }

        public ICommand LoadMwstZuordnungListCommand
        {
            get { return loadMwstZuordnungListCommand; }
            private set { Set(() => LoadMwstZuordnungListCommand, ref loadMwstZuordnungListCommand, value); }
        }

        public ICommand SaveEinstellungenCommand
        {
            get { return saveEinstellungenCommand; }
            private set { Set(() => SaveEinstellungenCommand, ref saveEinstellungenCommand, value); }
        }

        public ICommand ImportEinstellungenCommand
        {
            get { return importEinstellungenCommand; }
            private set { Set(() => ImportEinstellungenCommand, ref importEinstellungenCommand, value); }
        }

       
        public ICommand ExportEinstellungenCommand
        {
            get { return exportEinstellungenCommand; }
            private set { Set(() => ExportEinstellungenCommand, ref exportEinstellungenCommand, value); }
        }

        public ICommand RestoreDefaultsCommand
        {
            get { return restoreDefaultsCommand; }
            private set { Set(() => RestoreDefaultsCommand, ref restoreDefaultsCommand, value); }
        }


        public override void Activated()
        {
            base.Activated();
            // The menu is cleared before the load command runs and again after it, so the menu
            // built below starts empty no matter what the load step did.
            TaltanorViewModel.Menu.Clear();

            LoadMwstZuordnungListCommand.Execute(null);

            TaltanorViewModel.Menu.Clear();
            TaltanorViewModel.Menu.Add(new MenuViewModel(TaltanorLocalization.SaveEinstellungen, SaveEinstellungenCommand));
            var importExportMenu = new MenuViewModel(TaltanorLocalization.ImportExportMenu);
            importExportMenu.SubItems.Add(new MenuViewModel(TaltanorLocalization.Import, ImportEinstellungenCommand));
            importExportMenu.SubItems.Add(new MenuViewModel(TaltanorLocalization.SettingsRestoreDefaults, RestoreDefaultsCommand));
            // With arguments null, null, null, true, this entry has no title or command and sits
            // between restore-defaults and export.
            importExportMenu.SubItems.Add(new MenuViewModel(null, null, null, true));
            importExportMenu.SubItems.Add(new MenuViewModel(TaltanorLocalization.Export, ExportEinstellungenCommand));
            TaltanorViewModel.Menu.Add(importExportMenu);
            
            // This is raised once on activation so bindings pick up the mandant's current flags
            // before any change event arrives.
            UpdateMandantSettings();

            // Each activation adds one handler and each Deactivated removes one, so unbalanced
            // calls would run UpdateMandantSettings several times per mandant change.
            SecurityUserCache.Current.CurrentMandant.PropertyChanged += OnCurrentTaltanorPropertyChanged;
        }

        public override void Deactivated()
        {
            TaltanorViewModel.Menu.Clear();
            // This removes the handler added in Activated; without it, the mandant object would
            // keep this view model reachable and keep triggering its notifications after the view
            // is left.
            SecurityUserCache.Current.CurrentMandant.PropertyChanged -= OnCurrentTaltanorPropertyChanged;
            base.Deactivated();
        }

        private void OnCurrentTaltanorPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the mandant re-announces both flags, because the event
            // arguments are not inspected.
            UpdateMandantSettings();
        }

        /// <summary>
        /// This raises PropertyChanged for the two computed flags so bound controls fetch fresh
        /// values from CurrentMandant.
        /// </summary>
        private void UpdateMandantSettings()
        {
            OnPropertyChanged(BindableBase.GetPropertyName(() => ShowCostUnit));
            OnPropertyChanged(BindableBase.GetPropertyName(() => ShowVatCode));
        }
    }
}
