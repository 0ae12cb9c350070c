/*
 * Lists the demand entries of one account for the current year, either the opening or the closing
 * inventory, and saves rows edited in place. Changing Account or IsOpeningInventory rebuilds the
 * title, drops the row menu entries and reloads the list. A change on any listed entry selects it;
 * when the selection is about to move, the outgoing row is saved and then replaced by the reloaded
 * copy or rolled back. Each selection change also rebuilds the Edit/View and Delete entries and
 * fills an empty price from a price indication.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands;
using ELNOVAN.UI.Betriebsdaten.Commands.Common;
using ELNOVAN.UI.Betriebsdaten.Commands.Demands;
using ELNOVAN.UI.Betriebsdaten.Common;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using log4net;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Demands
{
    public class DemandsOverviewViewModel : BetriebsdatenOverviewViewModelBase, IDeleteableInventoryViewModel,
        IInventoryOverviewViewModel
    {
        #region Private Fields

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod()
            .DeclaringType);

        /// <summary>
        /// Readonly and exposed without a setter, so views bind to one instance for the life of the
        /// view model and reloads refill it in place.
        /// </summary>
        private readonly ObservableCollection<Inventar> inventoryList = new ObservableCollection<Inventar>();
        private Inventar selectedInventoryItem;
        private Sachkonto account;
        private string title;
        private bool isOpeningInventory;
        private bool isUndoing;
        private bool isSwitchingToEditView;
        private bool showFooter;
        private ICommand newCommand;
        private ICommand editCommand;
        private ICommand deleteCommand;

        #endregion

        #region Constructors

        public DemandsOverviewViewModel(BetriebsdatenViewModel betriebsdatenViewModel) : base(betriebsdatenViewModel)
        {
            NewCommand = new SwitchBetriebsdatenViewCommand(BetriebsdatenViewModel, BetriebsdatenViewType.DemandsCreate);
            EditCommand = new EditInventarCommand(this);
            DeleteCommand = new DeleteInventoryItemCommand(this);
        }

        #endregion

        #region Public Properties

        public ObservableCollection<Inventar> InventoryList
        {
            get { return inventoryList; }
        }

        public Sachkonto Account
        {
            get { return account; }
            set { Set(() => Account, ref account, value); }
        }

        public int InventarKlasse
        {
            get { return 1; }
        }

        public string Title
        {
            get { return title; }
            set { Set(() => Title, ref title, value); }
        }

        public Inventar SelectedInventoryItem
        {
            get { return selectedInventoryItem; }
            set { Set(() => SelectedInventoryItem, ref selectedInventoryItem, value); }
        }

        public bool IsOpeningInventory
        {
            get { return isOpeningInventory; }

            internal set { Set(() => IsOpeningInventory, ref isOpeningInventory, value); }
        }

        /// <summary>
        /// While true, SaveSelectedItem skips saving, so leaving a row to open the edit view does
        /// not write that row first.
        /// </summary>
        public bool IsSwitchingToEditView
        {
            get { return isSwitchingToEditView; }
            set { Set(ref isSwitchingToEditView, value); }
        }

        public bool ShowFooter
        {
            get { return showFooter; }
            private set { Set(ref showFooter, value); }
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
            set { Set(() => DeleteCommand, ref deleteCommand, value); }
        }

        #endregion

        #region Public Methods

        public override void Activated()
        {
            base.Activated();
            // Not awaited, so Activated returns while the list is still loading, and the handlers
            // in ActivateAsync attach only after the load completes.
            ActivateAsync();
        }

        protected override async Task ActivateAsync()
        {
            await base.ActivateAsync();

            SetTitle();
            // Loaded before the handlers are attached, so filling the list saves nothing.
            await LoadInventoryListAsync();

            // Items already in the list are subscribed one by one here; later additions and
            // replacements are subscribed by InventoryListOnCollectionChanged.
            InventoryList.CollectionChanged += InventoryListOnCollectionChanged;
            foreach (Inventar inventar in InventoryList)
            {
                inventar.PropertyChanged += InventoryOnPropertyChanged;
            }

            // Reset on each activation so a flag left set when switching to the edit view does not
            // block saves after returning.
            IsSwitchingToEditView = false;
            PropertyChanged += OnPropertyChanged;
            PropertyChanging += OnPropertyChanging;
            SecurityUserCache.Current.PropertyChanged += CurrentMandant_PropertyChanged;

            InitMenu();
        }

        public override void Deactivated()
        {
            base.Deactivated();

            // Mirrors every subscription made in ActivateAsync; a missed removal would let a later
            // activation attach the same handler twice.
            InventoryList.CollectionChanged -= InventoryListOnCollectionChanged;
            foreach (Inventar inventar in InventoryList)
            {
                inventar.PropertyChanged -= InventoryOnPropertyChanged;
            }

            PropertyChanged -= OnPropertyChanged;
            PropertyChanging -= OnPropertyChanging;
            SecurityUserCache.Current.PropertyChanged -= CurrentMandant_PropertyChanged;
        }

        protected override async Task InitDataAsync()
        {
            await LoadInventoryListAsync();
        }

        public async Task LoadInventoryListAsync()
        {
            ELNOVAN.CP.Betriebsdaten.Betriebsdaten betriebsdaten = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();
            // Task.Run starts the fetch on a thread-pool thread, and awaiting the returned task
            // unwraps the inner result. Account must be set, since its KontoNr is read without a
            // null check.
            var inventoryListResult = await Task.Run(
                () => betriebsdaten.GetInventarAsync(SecurityUserCache.Current,
                    Account.KontoNr, SecurityUserCache.Current.CurrentYear, IsOpeningInventory));
            // A null result keeps the previous rows and menu state; only the selection below is
            // cleared.
            if (inventoryListResult != null)
            {
                InventoryList.Clear();
                inventoryListResult.ForEach(InventoryList.Add);
                ShowFooter = InventoryList.Any();
                // Tells the parent whether this account has entries: three loaded rows pass true,
                // and an empty result passes false.
                BetriebsdatenViewModel.UpdateMenuItem(Account, inventoryListResult.Any());
            }

            // Cleared on every load, so no row from an earlier list stays selected.
            SelectedInventoryItem = null;
        }

        public async Task<Inventar> SaveInventarEntryAsync(Inventar inventar)
        {
            try
            {
                ELNOVAN.CP.Betriebsdaten.Betriebsdaten betriebsdaten = new ELNOVAN.CP.Betriebsdaten.Betriebsdaten();
                log.Debug("SaveInventarEntryAsync => Try to save animal inventory entry.");

                // The save result carries HasErrors; the entry is then fetched again by its
                // InventarID so the caller gets the stored state.
                Inventar inventarResult = await betriebsdaten.SaveInventarEntryAsync(
                    SecurityUserCache.Current, inventar);

                bool hasErrors = inventarResult?.HasErrors == false;
                Inventar inventarResultUpdated = await betriebsdaten.GetSingleInventoryEntryAsync(
                    SecurityUserCache.Current, inventarResult.InventarID);

                log.Debug(
                    $"SaveInventarEntryAsync => Finished saving animal inventory entry. HasErrors: {hasErrors}");

                // On errors the save result is returned so its error details reach the caller;
                // otherwise the freshly read entry replaces the edited one.
                return inventarResult.HasErrors ? inventarResult : inventarResultUpdated;
            }
            catch (Exception ex)
            {
                log.Warn("SaveInventarEntryAsync => Animal inventory entry could not be saved. Exception: " +
                         ex.Message + ", StackTrace: " + ex.StackTrace);
                // Any exception, from the save or from the reload, is logged and turned into null,
                // which SaveSelectedItem treats like a save with errors.
                return null;
            }
        }

        public async Task<decimal?> GetRichtpreisAsync(Inventar inventar)
        {
            // A missing category or unit is passed to the lookup as 0.
            var tierkategorie = inventar.Tierkategorie ?? 0;
            var einheit = inventar.Einheit ?? 0;

            var preis = await Task.Run(() =>
                PriceIndicationHelper.GetPriceIndication(
                    SecurityUserCache.Current.CurrentYear, tierkategorie, einheit,
                    PriceIndicationHelper.IndicationType.Preis));

            // A missing indication becomes 0, so callers never receive null. An item whose price
            // is then set to 0 is looked up again the next time it is selected.
            return preis.GetValueOrDefault();
        }

        #endregion

        #region Overrides

        protected override bool CanAddMenuItem(bool showInAnyCase)
        {
            // Allowed unless farm data is locked, or unless the selected row has a
            // TransistoryBookingId while the client is unlocked. With farm data unlocked, a booked
            // row in an unlocked client gives false, the same row in a locked client gives true,
            // and no selection gives true.
            bool canAddMenuEntry = (!FarmdataLocked && (selectedInventoryItem?.TransistoryBookingId == null ||
                                                        BetriebsdatenViewModel.IsClientLocked));
            return canAddMenuEntry || showInAnyCase;
        }

        #endregion

        #region Events Handling

        /// <summary>
        /// Runs as an async void event handler, so its awaits let other changes interleave, and
        /// exceptions are not returned to whoever raised the event.
        /// </summary>
        private async void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Account
            if (propertyChangedEventArgs.PropertyName ==
                GetPropertyName(() => Account) ||
                propertyChangedEventArgs.PropertyName == GetPropertyName(() => IsOpeningInventory))
            {
                // update title
                SetTitle();
                // remove old menu entries
                MenuViewModel editMenuEntry =
                    BetriebsdatenViewModel.Menu.Find(m => m.Header == BetriebsdatenLocalization.Edit);
                MenuViewModel viewMenuEntry =
                    BetriebsdatenViewModel.Menu.Find(m => m.Header == BetriebsdatenLocalization.View);
                MenuViewModel deleteMenuEntry =
                    BetriebsdatenViewModel.Menu.Find(m => m.Header == BetriebsdatenLocalization.Delete);
                if (editMenuEntry != null)
                {
                    BetriebsdatenViewModel.Menu.Remove(editMenuEntry);
                }

                if (viewMenuEntry != null)
                {
                    BetriebsdatenViewModel.Menu.Remove(viewMenuEntry);
                }

                if (deleteMenuEntry != null)
                {
                    BetriebsdatenViewModel.Menu.Remove(deleteMenuEntry);
                }

                // update inventory list
                await LoadInventoryListAsync();
            }

            // SelectedInventoryItem changed => update menu entries
            if (propertyChangedEventArgs.PropertyName ==
                GetPropertyName(() => SelectedInventoryItem))
            {
                // The existing entry is looked up under either caption; one whose caption does not
                // fit the current row is replaced below.
                var editMenuEntry = BetriebsdatenViewModel.Menu.Find(m => m.Header ==
                                                                          BetriebsdatenLocalization.Edit ||
                                                                          m.Header ==
                                                                          BetriebsdatenLocalization.View);
                var deleteMenuEntry =
                    BetriebsdatenViewModel.Menu.Find(m => m.Header == BetriebsdatenLocalization.Delete);
                // Deselecting removes both row actions, whichever of the two captions the edit
                // entry carries.
                if (SelectedInventoryItem == null)
                {
                    if (editMenuEntry != null)
                    {
                        RemoveMenuEntry(editMenuEntry);
                    }

                    if (deleteMenuEntry != null)
                    {
                        RemoveMenuEntry(deleteMenuEntry);
                    }
                }
                else
                {
                    // CanAddMenuItem now reads the newly selected row, so moving from an editable
                    // row to a booked one in an unlocked client swaps Edit for View.
                    if (editMenuEntry != null && editMenuEntry.Header != (CanAddMenuItem(false)
                            ? BetriebsdatenLocalization.Edit
                            : BetriebsdatenLocalization.View))
                    {
                        RemoveMenuEntry(editMenuEntry);
                        editMenuEntry = null;
                    }

                    if (editMenuEntry == null)
                    {
                        AddMenuEntry(
                            new MenuViewModel(
                                !CanAddMenuItem(false) ? BetriebsdatenLocalization.View : BetriebsdatenLocalization.Edit,
                                EditCommand), true);
                    }

                    // Delete is added only when absent, so moving between rows never duplicates
                    // it.
                    if (deleteMenuEntry == null)
                    {
                        AddMenuEntry(
                            new MenuViewModel(
                                BetriebsdatenLocalization.Delete, DeleteCommand), false);
                    }
                }
            }

            // SelectedInventoryItem populated price indication if price is empty/zero
            if (propertyChangedEventArgs.PropertyName == "SelectedInventoryItem" && SelectedInventoryItem != null)
            {
                // A null or zero price is filled from GetRichtpreisAsync; a nonzero price already
                // on the row is left as is.
                if (!SelectedInventoryItem.Preis.HasValue || SelectedInventoryItem.Preis == 0.0m)
                {
                    SelectedInventoryItem.Preis = await GetRichtpreisAsync(SelectedInventoryItem);
                }
            }
        }

        /// <summary>
        /// Fires before the selection moves, while SelectedInventoryItem still holds the outgoing
        /// row, so that row is the one saved.
        /// </summary>
        private async void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == "SelectedInventoryItem" && SelectedInventoryItem != null)
                await SaveSelectedItem();
        }

        private async Task SaveSelectedItem()
        {
            // Captured before the await, so the row that is later undone or replaced is the
            // outgoing one even if the selection has moved on meanwhile.
            var selectedItem = SelectedInventoryItem;
            // Nothing is saved with no selection, while switching to the edit view, or when
            // CanAddMenuItem says the row may not be changed.
            if (selectedItem == null || IsSwitchingToEditView || CanAddMenuItem(false) == false)
                return;

            var inventarEntry = await SaveInventarEntryAsync(selectedItem);

            // A null result from a failed save counts as an error, so the row's edits are undone.
            if (inventarEntry?.HasErrors ?? true)
            {
                // Set around the undo so the entry's change notifications do not reselect it
                // through InventoryOnPropertyChanged.
                isUndoing = true;

                selectedItem.UndoAllChanges();

                isUndoing = false;
            }
            else
            {
                // Replacing in place raises a replace notification that moves the item handler
                // from the old object to the new one. An index of -1, as after a reload that
                // dropped the row, leaves the list untouched.
                var index = InventoryList.IndexOf(selectedItem);
                if (index >= 0)
                    InventoryList[index] = inventarEntry;
            }
        }

        /// <summary>
        /// Any change to a listed entry selects it, which is how an edited row becomes the one
        /// saved when the selection later moves away.
        /// </summary>
        private async void InventoryOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!isUndoing && sender is Inventar)
            {
                SelectedInventoryItem = sender as Inventar;
            }
        }

        #endregion

        #region Private Methods

        private void InitMenu()
        {
            // Only New is added on activation; row actions come and go with the selection.
            AddMenuEntry(new MenuViewModel(BetriebsdatenLocalization.New, NewCommand), false);
        }

        private void SetTitle()
        {
            // The opening title uses the accounting period's start date and the closing title its
            // end date, each formatted with the account number and description, so Account must be
            // set.
            Title = string.Format(
                IsOpeningInventory
                    ? BetriebsdatenLocalization.DemandsOpeningTitle
                    : BetriebsdatenLocalization.DemandsTitle,
                (IsOpeningInventory
                    ? SecurityUserCache.Current.CurrentAccountingDateBegin
                    : SecurityUserCache.Current.CurrentAccountingDateEnd),
                Account.KontoNr, Account.Description);
        }

        #endregion

        #region Events

        private void InventoryListOnCollectionChanged(object sender,
            NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            // An empty list after a removal tells the parent the account has no entries left.
            // Clear during a reload raises Reset instead, and LoadInventoryListAsync updates the
            // parent itself.
            if (notifyCollectionChangedEventArgs.Action == NotifyCollectionChangedAction.Remove &&
                InventoryList.Count == 0)
            {
                BetriebsdatenViewModel.UpdateMenuItem(Account, false);
            }

            // Old and new items swap handlers so only rows currently in the list can change the
            // selection.
            if (notifyCollectionChangedEventArgs.OldItems?.Count > 0)
                foreach (Inventar inventar in notifyCollectionChangedEventArgs.OldItems.OfType<Inventar>())
                    inventar.PropertyChanged -= InventoryOnPropertyChanged;

            if (notifyCollectionChangedEventArgs.NewItems?.Count > 0)
                foreach (Inventar inventar in notifyCollectionChangedEventArgs.NewItems.OfType<Inventar>())
                    inventar.PropertyChanged += InventoryOnPropertyChanged;
        }

        private void CurrentMandant_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Relays the mandant's ShowCostUnit change as this view model's own notification so
            // bindings on this view model refresh.
            if (e.PropertyName == GetPropertyName(() => ShowCostUnit))
            {
                OnPropertyChanged(GetPropertyName(() => ShowCostUnit));
            }
        }

        #endregion
    }
}
