/*
 * Drives the house-bank overview screen. On activation it resets the shared banking menu to a
 * single New entry, runs a command that loads the house banks and starts listening to its own
 * property changes. Each time the current house bank changes, the menu is rebuilt to match it.
 * Edit appears while a bank is selected, together with one of Delete, Deactivate or Reactivate,
 * chosen from the bank's use count and deactivated state. The menu items are built once in the
 * constructor and reused.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Banking.Commands.Hausbank;
using ELNOVAN.UI.Banking.Commands.Menu;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.Hausbank
{
    public class HausbankOverviewViewModel : BankingViewModelBase
    {
        /// <summary>
        /// Exposed unchanged through HausbankList, so bindings see one collection instance for the
        /// life of the view model.
        /// </summary>
        private readonly ObservableCollection<ELNOVAN.Common.Banking.Hausbank> hausbankList = new ObservableCollection<ELNOVAN.Common.Banking.Hausbank>();

        private ELNOVAN.Common.Banking.Hausbank currentHausbank;

        /// <summary>
        /// Built once and reused, so the Contains checks on a selection change find these same
        /// instances in the menu rather than adding duplicates.
        /// </summary>
        private MenuViewModel editHausbankMenuItem;
        private MenuViewModel deleteHausbankMenuItem;
        private MenuViewModel deactivateHausbankMenuItem;
        private MenuViewModel reactivateHausbankMenuItem;
        private ICommand editHausbankCommand;

        public HausbankOverviewViewModel(BankingViewModel bankingViewModel) : base(bankingViewModel)
        {
            this.EditHausbankCommand = new EditHausbankCommand(this);

            this.editHausbankMenuItem = new MenuViewModel(BankingLocalization.Edit, new EditHausbankCommand(this));
            this.deleteHausbankMenuItem = new MenuViewModel(BankingLocalization.Delete, new DeleteHausbankCommand(this));
            this.deactivateHausbankMenuItem = new MenuViewModel(BankingLocalization.Deactivate, new DeleteHausbankCommand(this));
            this.reactivateHausbankMenuItem = new MenuViewModel(BankingLocalization.Reactivate, new DeleteHausbankCommand(this));
        }

        public ObservableCollection<ELNOVAN.Common.Banking.Hausbank> HausbankList => this.hausbankList;

        public ELNOVAN.Common.Banking.Hausbank CurrentHausbank
        {
            get { return this.currentHausbank; }
            set { Set(() => this.CurrentHausbank, ref this.currentHausbank, value); }
        }

        public ICommand EditHausbankCommand
        {
            get { return this.editHausbankCommand; }
            private set { Set(() => this.EditHausbankCommand, ref this.editHausbankCommand, value); }
        }

        public override void Activated()
        {
            base.Activated();

            // Drops whatever the shared menu held before, so after the next line the menu holds
            // only the New entry.
            this.BankingViewModel.Menu.Clear();
            this.BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.MenuNew, new SwitchBankingViewCommand(this.BankingViewModel, BankingViewType.CreateHausbank)));
            new LoadAllHausbankCommand(this).Execute(null);

            // The handler is attached only after the load command's Execute call returns, so
            // selection changes raised during that call are not handled here.
            this.PropertyChanged += this.OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => this.CurrentHausbank))
            {
                // The three state-dependent entries are looked up by header and removed first.
                // When none matches, Find yields the default value and Remove returns false,
                // leaving the menu unchanged.
                this.BankingViewModel.Menu.Remove(this.BankingViewModel.Menu.ToList().Find(m => m.Header == BankingLocalization.Delete));
                this.BankingViewModel.Menu.Remove(this.BankingViewModel.Menu.ToList().Find(m => m.Header == BankingLocalization.Deactivate));
                this.BankingViewModel.Menu.Remove(this.BankingViewModel.Menu.ToList().Find(m => m.Header == BankingLocalization.Reactivate));

                if (this.CurrentHausbank != null)
                {
                    if (!this.BankingViewModel.Menu.Contains(this.editHausbankMenuItem))
                    {
                        this.BankingViewModel.Menu.Add(this.editHausbankMenuItem);
                    }

                    if (!this.BankingViewModel.Menu.Contains(this.deleteHausbankMenuItem))
                    {
                        // A bank with a UsedCount above zero gets Reactivate if deactivated and
                        // Deactivate otherwise. For example, UsedCount 3 with Deactivated false
                        // adds Deactivate, while UsedCount 0 adds Delete.
                        if (this.CurrentHausbank.UsedCount > 0)
                        {
                            if (this.CurrentHausbank.Deactivated)
                            {
                                this.BankingViewModel.Menu.Add(this.reactivateHausbankMenuItem);
                            }
                            else
                            {
                                this.BankingViewModel.Menu.Add(this.deactivateHausbankMenuItem);
                            }
                        }
                        else
                        {
                            this.BankingViewModel.Menu.Add(this.deleteHausbankMenuItem);
                        }
                    }
                }
                else
                {
                    // With no selection only Edit remains to remove, since the other three were
                    // removed above; the New entry stays.
                    this.BankingViewModel.Menu.Remove(this.BankingViewModel.Menu.ToList().Find(m => m.Header == BankingLocalization.Edit));
                }
            }
        }
    }
}
