/*
 * Lists the animal inventory rows of one nominal account for the current year, either opening or
 * closing, and saves a row inline when the selection moves away from it. Activation reads the
 * client setting for the DaldaRia animal register, sets the title, loads the rows and then hooks
 * the list, row and own property events. Deactivation unhooks the same events. Editing a field of
 * a row selects that row, and the pending change of selection saves the row left behind. A failed
 * save undoes that row's changes, while a successful one puts the entry read back into its place
 * in the list. Selecting or clearing a row adds or removes the Edit/View and Delete menu entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.CP.Management;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Betriebsdaten.Commands;
using ELNOVAN.UI.Betriebsdaten.Commands.Common;
using ELNOVAN.UI.Betriebsdaten.Commands.AnimalInventory;
using ELNOVAN.UI.Betriebsdaten.Common;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using log4net;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.AnimalInventory
{
    /// <summary>
    /// View model for the animal inventory list of one account in the current year; whether it shows
    /// the opening or the closing inventory is chosen by IsOpeningInventory. Rows are edited inline
    /// and saved when the selection moves on.
    /// </summary>
    public class AnimalInventoryOverviewViewModel : BetriebsdatenOverviewViewModelBase, IDeleteableInventoryViewModel, IInventoryOverviewViewModel
    {
        #region fields

        /// <summary>
        /// Logger for failed saves and failed setting changes; it is static, so all instances share
        /// it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Kept as one instance for the view's binding; every load clears and refills it rather
        /// than replacing it.
        /// </summary>
        private readonly ObservableCollection<Inventar> inventoryList =
            new ObservableCollection<Inventar>();

        private Inventar selectedInventoryItem;

        private Sachkonto account;
        private string title;
        private bool isOpeningInventory;
        /// <summary>
        /// Set only around UndoAllChanges, so the property changes raised by the undo do not make
        /// the row select itself again.
        /// </summary>
        private bool isUndoing;
        /// <summary>
        /// While true, a change of selection does not save the selected row; ActivateAsync sets it
        /// back to false.
        /// </summary>
        private bool isSwitchingToEditView;
        private bool showFooter;
        /// <summary>
        /// Read from the client setting in ActivateAsync and flipped by the DaldaRia menu entry; it
        /// feeds FarmdataLocked.
        /// </summary>
        private bool isAnimalInventoryFromDaldaRia;

        private ICommand newCommand;
        private ICommand editCommand;
        private ICommand deleteCommand;

        #endregion 

        #region constructor

        /// <summary>
        /// New switches to the create view; Edit and Delete get this view model and only reach the
        /// menu while a row is selected.
        /// </summary>
        public AnimalInventoryOverviewViewModel(BetriebsdatenViewModel betriebsdatenViewModel) : base(betriebsdatenViewModel)
        {
            NewCommand = new SwitchBetriebsdatenViewCommand(BetriebsdatenViewModel, BetriebsdatenViewType.AnimalInventoryCreate);
            EditCommand = new EditAnimalInventarCommand(this);
            DeleteCommand = new DeleteInventoryItemCommand(this);
        }

        #endregion 

        #region properties

        public ObservableCollection<Inventar> InventoryList
        {
            get { return inventoryList; }
        }

        public Sachkonto Account
        {
            get { return account; }
            set { this.Set(() => Account, ref account, value); }
        }

        public int InventarKlasse
        {
            get { return 3; }
        }

        public string Title
        {
            get { return title; }
            set { this.Set(() => Title, ref title, value); }
        }

        public Inventar SelectedInventoryItem
        {
            get { return selectedInventoryItem; }
            set { this.Set(() => SelectedInventoryItem, ref selectedInventoryItem, value); }
        }

        public bool IsSwitchingToEditView
        {
            get { return isSwitchingToEditView; }
            set { base.Set(ref isSwitchingToEditView, value); }
        }

        public bool IsOpeningInventory
        {
            get { return isOpeningInventory; }
            internal set { this.Set(() => IsOpeningInventory, ref isOpeningInventory, value); }
        }

        public bool ShowFooter
        {
            get { return showFooter; }
            private set { base.Set(ref showFooter, value); }
        }

        /// <summary>
        /// An animal inventory taken from the DaldaRia animal register is shown read-only.
        /// </summary>
        public override bool FarmdataLocked => base.FarmdataLocked || IsAnimalInventoryFromDaldaRia;

        public bool IsAnimalInventoryFromDaldaRia
        {
            get { return isAnimalInventoryFromDaldaRia; }
            private set { Set(ref isAnimalInventoryFromDaldaRia, value); }
        }

        public ICommand NewCommand
        {
            get { return newCommand; }
            private set { this.Set(() => NewCommand, ref newCommand, value); }
        }

        public ICommand EditCommand
        {
            get { return editCommand; }
            private set { this.Set(() => EditCommand, ref editCommand, value); }
        }

        public ICommand DeleteCommand
        {
            get { return deleteCommand; }
            set { this.Set(() => DeleteCommand, ref deleteCommand, value); }
        }

        #endregion 

        #region methods

        public override void Activated()
        {
            base.Activated();
            // Not awaited: Activated returns while the settings and rows are still loading.
            ActivateAsync();
        }

        protected override async Task ActivateAsync()
        {
            await base.ActivateAsync();

            // Read before the menu is built, as the New entry and the edit header depend on it.
            var mandantSettings = await Task.Run(() => new Management().GetMandantSettings(SecurityUserCache.Current));
            IsAnimalInventoryFromDaldaRia = mandantSettings.GetBoolValue(MandantSettingStrings.AteTierregister);
            // FarmdataLocked is computed, so its change is raised by hand once the flag is set.
            OnPropertyChanged(nameof(FarmdataLocked));

            SetTitle();

            // The rows are loaded before the collection handler is attached, so the loop below
            // hooks their property events; later reloads hook new rows through
            // InventoryListOnCollectionChanged instead.
            await LoadInventoryListAsync();

            #region subscribe events

            if (InventoryList != null)
                (InventoryList as INotifyCollectionChanged).CollectionChanged += InventoryListOnCollectionChanged;
            if (InventoryList != null)
            {
                foreach (var item in InventoryList)
                {
                    item.PropertyChanged += InventoryOnPropertyChanged;
                }
            }

            IsSwitchingToEditView = false;

            // The own property events are hooked only after the first load, so the selection reset
            // at the end of LoadInventoryListAsync does not run the menu and save handlers here.
            this.PropertyChanged += OnPropertyChanged;
            this.PropertyChanging += OnPropertyChanging;

            if (SelectedInventoryItem != null)
                (SelectedInventoryItem as INotifyPropertyChanged).PropertyChanged += InventoryOnPropertyChanged;

            // Lets the user cache's ShowCostUnit change through to this view model; see
            // CurrentMandant_PropertyChanged.
            SecurityUserCache.Current.PropertyChanged += CurrentMandant_PropertyChanged;

            #endregion 

            // The menu is built last, once IsAnimalInventoryFromDaldaRia is known, because the
            // DaldaRia entry is given its current value.
            InitMenu();
        }

        public override void Deactivated()
        {
            base.Deactivated();

            #region unsubscribe event handlers

            // Mirrors each subscription made in ActivateAsync, so a later activation does not hook
            // a handler a second time.
            if (InventoryList != null)
                (InventoryList as INotifyCollectionChanged).CollectionChanged -= InventoryListOnCollectionChanged;

            this.PropertyChanged -= OnPropertyChanged;
            this.PropertyChanging -= OnPropertyChanging;

            if (SelectedInventoryItem != null)
                (SelectedInventoryItem as INotifyPropertyChanged).PropertyChanged -= InventoryOnPropertyChanged;
            if (InventoryList != null)
            {
                foreach (var item in InventoryList)
                {
                    item.PropertyChanged -= InventoryOnPropertyChanged;
                }
            }

            SecurityUserCache.Current.PropertyChanged -= CurrentMandant_PropertyChanged;

            #endregion 
        }

        protected override async Task InitDataAsync()
        {
            await LoadInventoryListAsync();
        }

        public async Task LoadInventoryListAsync()
        {
            // Reads the rows for Account and the current year, opening or closing as
            // IsOpeningInventory says; Account must be set, as its KontoNr is read here and in
            // SetTitle.
            var betriebsdaten = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();
            var inventoryItems = await Task.Run(() => betriebsdaten.GetInventarAsync(SecurityUserCache.Current,
                Account.KontoNr, SecurityUserCache.Current.CurrentYear, IsOpeningInventory));

            // A null result leaves the shown rows as they are; an empty list clears them, hides
            // the footer and marks the account's menu item as having no entries.
            if (inventoryItems != null)
            {
                InventoryList.Clear();
                inventoryItems.ForEach(InventoryList.Add);
                ShowFooter = InventoryList.Any();
                BetriebsdatenViewModel.UpdateMenuItem(Account, inventoryItems.Any());
            }

            // The selection is cleared after every load, whether or not rows came back, so no row
            // of the former account stays selected.
            SelectedInventoryItem = null;
        }

        /// <summary>
        /// Returns the entry read back after saving, the saved entry with its errors when the save
        /// has errors, or null when saving or reading back throws; callers treat null as a failed
        /// save.
        /// </summary>
        public async Task<Inventar> SaveInventarEntryAsync(Inventar inventar)
        {
            try
            {
                var betriebsdaten = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();

                log.Debug("SaveInventarEntryAsync => Try to save animal inventory entry.");
                var savedEntry = await betriebsdaten.SaveInventarEntryAsync(SecurityUserCache.Current, inventar);
                // The entry is read back by the id the save returned, so the caller gets the
                // stored state rather than the edited object.
                var savedInventar = await betriebsdaten.GetSingleInventoryEntryAsync(SecurityUserCache.Current, savedEntry.InventarID);

                var hasErrors = savedEntry?.HasErrors == false;
                log.Debug($"SaveInventarEntryAsync => Finished saving animal inventory entry. HasErrors: { hasErrors}");

                // With errors, the saved entry is returned because SaveSelectedItem checks its
                // HasErrors to decide whether to undo.
                return savedEntry.HasErrors ? savedEntry : savedInventar;
            }
            catch (Exception e)
            {
                log.Warn($"SaveInventarEntryAsync => Animal inventory entry could not be saved. Exception: {e.Message}, StackTrace: {e.StackTrace}");
            }
            return null;
        }

        #endregion

        #region events

        private async void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Switching the account or between opening and closing changes what the list shows, so
            // the title is rebuilt and the rows reloaded.
            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => Account) ||
                propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => IsOpeningInventory))
            {
                SetTitle();
                await LoadInventoryListAsync();
            }

            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => SelectedInventoryItem))
            {
                // The edit entry is found by its header, which is View when the farm data are
                // locked and Edit otherwise, the same choice used when it is added below.
                var editMenuEntry = BetriebsdatenViewModel.Menu.Find(m => m.Header == 
                    (FarmdataLocked
                    ? BetriebsdatenLocalization.View
                    : BetriebsdatenLocalization.Edit));
                var deleteMenuEntry = BetriebsdatenViewModel.Menu.Find(m => m.Header ==
                    BetriebsdatenLocalization.Delete);

                // With no row selected, Edit/View and Delete are taken off the menu; with a row,
                // each is added only when not there yet, so reselecting does not add it twice.
                if (SelectedInventoryItem == null)
                {
                    if (editMenuEntry != null)
                        RemoveMenuEntry(editMenuEntry);
                    if (deleteMenuEntry != null)
                        RemoveMenuEntry(deleteMenuEntry);
                }
                else
                {
                    if (editMenuEntry == null)
                    {
                        AddMenuEntry(new MenuViewModel(FarmdataLocked
                            ? BetriebsdatenLocalization.View : BetriebsdatenLocalization.Edit, EditCommand), true);
                    }

                    if (deleteMenuEntry == null)
                        AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.Delete, DeleteCommand), false);
                }
            }
        }

        private async void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            // By the PropertyChanging convention this runs before the new value is stored, so
            // SelectedInventoryItem still holds the row being left, and that row is saved.
            if (e.PropertyName == "SelectedInventoryItem" && SelectedInventoryItem != null)
                await SaveSelectedItem();
        }

        private async Task SaveSelectedItem()
        {
            // The row is captured first, as the selection can change while the save is awaited.
            var item = SelectedInventoryItem;

            if (item != null && !IsSwitchingToEditView)
            {
                var savedItem = await SaveInventarEntryAsync(item);
                // A null result, meaning the save threw, counts as failed just like a result with
                // errors; the row's edits are undone under isUndoing so InventoryOnPropertyChanged
                // ignores the changes this raises.
                if (savedItem?.HasErrors ?? true)
                {
                    isUndoing = true;
                    item.UndoAllChanges();
                    isUndoing = false;
                }
                else
                {
                    // The replacement raises a Replace change, whose handler moves the row
                    // property hook from the old object to the entry read back.
                    var index = InventoryList.IndexOf(item);
                    if (index >= 0)
                        InventoryList[index] = savedItem;
                }
            }
        }

        private async void InventoryOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (isUndoing)
                return;

            // Any edit of a row makes it the selected row; if that is another row, the change of
            // selection saves the one selected before.
            if (sender is Inventar inventar)
            {
                SelectedInventoryItem = inventar;
            }
        }

        private void InitMenu()
        {
            // New is always offered; Edit/View and Delete depend on the selection.
            AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.New, NewCommand), false);

            // The DaldaRia entry is only for users with the Advisor role and is added once, since
            // the menu may already hold it from an earlier activation.
            if (SecurityUserCache.Current.CheckAccess(Role.Advisor) && !BetriebsdatenViewModel.Menu.Any(m => m.Header == BetriebsdatenLocalization.DaldaRia))
            {
                var daldaRiaMenu = new MenuViewModel(BetriebsdatenLocalization.DaldaRia);
                daldaRiaMenu.SubItems.Add(new MenuViewModel(BetriebsdatenLocalization.AnimalInventoryInDaldaRia, new RelayCommand(async p => await ChangeAnimalInventoryCreatedInDaldaRiaAsync()), null, false, true, IsAnimalInventoryFromDaldaRia));
                BetriebsdatenViewModel.Menu.Add(daldaRiaMenu);
            }
        }

        /// <summary>
        /// Switches the client setting that the animal inventory comes from the DaldaRia animal register, saves it
        /// and reloads.
        /// </summary>
        private async Task ChangeAnimalInventoryCreatedInDaldaRiaAsync()
        {
            try
            {
                BetriebsdatenViewModel.IsBusy = true;
                // The new value is saved first and the flag is changed only after the save
                // returns; if the save throws, the flag stays as it was and the error is logged.
                var animalInventoryFromDaldaRia = !IsAnimalInventoryFromDaldaRia;
                await new Management().SaveMandantSettingsAsync(new List<MandantSetting>
                {
                    new MandantSetting
                    {
                        // The flag is stored as the text of the bool, "True" or "False".
                        Key = MandantSettingStrings.AteTierregister,
                        Value = animalInventoryFromDaldaRia.ToString(),
                        MandantID = SecurityUserCache.Current.CurrentMandantID
                    }
                }, SecurityUserCache.Current);
                IsAnimalInventoryFromDaldaRia = animalInventoryFromDaldaRia;
                // Deactivating and activating again reads the setting back, rebuilds the menu and
                // reloads the rows with the new lock state.
                Deactivated();
                await ActivateAsync();
            }
            catch (Exception ex)
            {
                log.Error($"{nameof(ChangeAnimalInventoryCreatedInDaldaRiaAsync)} => Exception occured while saving animal inventory setting. Message: {ex.Message}, StackTrace: {ex.StackTrace}");
            }
            finally
            {
                // Reset on every outcome, so a failed save does not leave the view busy.
                BetriebsdatenViewModel.IsBusy = false;
            }
        }

        private void SetTitle()
        {
            // For the opening inventory the first format argument is the accounting period's begin
            // date, for the closing inventory its end date; the account number and description
            // follow.
            Title = string.Format(IsOpeningInventory ? BetriebsdatenLocalization.DemandsOpeningTitle : BetriebsdatenLocalization.DemandsTitle,
                IsOpeningInventory ? SecurityUserCache.Current.CurrentAccountingDateBegin : SecurityUserCache.Current.CurrentAccountingDateEnd,
                Account.KontoNr, Account.Description);
        }

        private void InventoryListOnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // A removal that empties the list tells the parent the account has no entries, as
            // LoadInventoryListAsync does when it gets an empty result.
            if (notifyCollectionChangedEventArgs.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove &&
                InventoryList.Count == 0)
            {
                BetriebsdatenViewModel.UpdateMenuItem(Account, false);
            }

            // Rows leaving or entering the list lose or gain the property hook, so edits of rows
            // still in the list keep selecting them.
            if (notifyCollectionChangedEventArgs.OldItems?.Count > 0)
            {
                foreach (Inventar inventory in notifyCollectionChangedEventArgs.OldItems.OfType<Inventar>())
                {
                    inventory.PropertyChanged -= InventoryOnPropertyChanged;
                }
            }

            if (notifyCollectionChangedEventArgs.NewItems?.Count > 0)
            {
                foreach (Inventar inventory in notifyCollectionChangedEventArgs.NewItems.OfType<Inventar>())
                {
                    inventory.PropertyChanged += InventoryOnPropertyChanged;
                }
            }
        }

        private void CurrentMandant_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The user cache's ShowCostUnit change is raised again under the same name on this
            // view model, so bindings to its ShowCostUnit read it again.
            if (e.PropertyName == BindableBase.GetPropertyName(() => ShowCostUnit))
                OnPropertyChanged(BindableBase.GetPropertyName(() => ShowCostUnit));
        }

        #endregion
    }
}
