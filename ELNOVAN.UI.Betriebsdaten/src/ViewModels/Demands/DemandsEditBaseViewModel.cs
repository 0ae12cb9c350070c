/*
 * Holds the form state shared by the demand create and edit views: the Inventar being edited, the
 * Belegnummer focus flag and the Save and Cancel commands. Save is built once per instance, while
 * Cancel and the menu are rebuilt on each activation, and the menu is cleared again on
 * deactivation. Between Activated and Deactivated the view listens to the current mandant, so a
 * ShowCostUnit change refreshes that binding and throws away unsaved edits on the entry.
 */
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands;
using ELNOVAN.UI.Betriebsdaten.Commands.Demands;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Demands
{
    public class DemandsEditBaseViewModel : InventarBaseViewModel
    {
        private Inventar inventarEntry;
        private ICommand saveCommand;
        private ICommand cancelCommand;
        private bool isBelegnummerFocused;

        #region Constructors

        public DemandsEditBaseViewModel(BetriebsdatenViewModel betriebsdatenViewModel) : base(betriebsdatenViewModel)
        {
            SaveCommand = new SaveInventarCommand(this);
        }

        #endregion

        #region Public Properties

        public bool IsBelegnummerFocused
        {
            get { return isBelegnummerFocused; }
            set { Set(() => IsBelegnummerFocused, ref isBelegnummerFocused, value); }
        }

        public override Inventar InventarEntry
        {
            get { return inventarEntry; }
            set { Set(() => InventarEntry, ref inventarEntry, value); }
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

        #region Public Methods

        public override void Activated()
        {
            base.Activated();
            // Raised on each activation so bindings pick up the current mandant's ShowCostUnit
            // setting even if it changed while the view was inactive.
            OnPropertyChanged(GetPropertyName(() => ShowCostUnit));
            
            CancelCommand = new RelayCommand(p =>
            {
                // With no entry the command does nothing, not even navigating back to the
                // overview.
                if (InventarEntry != null)
                {
                    // Undoing and then resetting rolls the entry back to its last values and
                    // clears its change tracking before returning to the demands overview.
                    InventarEntry.UndoAllChanges();
                    InventarEntry.ResetChanges();
                    new SwitchBetriebsdatenViewCommand(BetriebsdatenViewModel,
                        BetriebsdatenViewType.DemandsOverview).Execute(null);
                }
            });

            InitMenu();
            // Paired with the removal in Deactivated; without that removal this view would keep
            // reacting to mandant changes after it is left.
            SecurityUserCache.Current.CurrentMandant.PropertyChanged += OnCurrentMandantPropertyChanged;
        }

        public override void Deactivated()
        {
            base.Deactivated();
            // Clears the whole shared menu, including both entries added by InitMenu.
            BetriebsdatenViewModel.Menu.Clear();
            SecurityUserCache.Current.CurrentMandant.PropertyChanged -= OnCurrentMandantPropertyChanged;
        }

        #endregion

        #region Private Methods

        private void InitMenu()
        {
            AddMenuEntry(
                new MenuViewModel(BetriebsdatenLocalization.Save, SaveCommand, "Ctrl+S", false,
                    false, false)
                {
                    Tag = CommonLocalization.Save
                }, false);
            AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.Cancel, CancelCommand, "Esc", false, false, false),
                true);
        }

        private void OnCurrentMandantPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs
            propertyChangedEventArgs)
        {
            OnPropertyChanged(GetPropertyName(() => ShowCostUnit));
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => ShowCostUnit) && InventarEntry != null)
            {
                InventarEntry.UndoAllChanges();
                InventarEntry.ResetChanges();
            }
        }

        #endregion
    }
}
