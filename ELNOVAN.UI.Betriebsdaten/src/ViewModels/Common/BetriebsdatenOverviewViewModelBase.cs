/*
 * Builds the shared menu of the owning farm-data view model from the current user's roles and lock
 * state, and runs the actions those menu entries trigger. ActivateAsync resets the insertion
 * index, loads the copy and delete flags through InitCommandsAsync, then appends inventory,
 * export, deliver and lock groups, skipping any top-level header already present. The lock actions
 * save one or two mandant settings for the current year and, on success, clear the menu and call
 * ActivateAsync again so the entries match the new state. The data actions set IsBusy, call the
 * business layer, then reload commands, data and menu. All of them share the owner's Menu
 * collection, the index field and SecurityUserCache.Current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.WinBiz;
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Betriebsdaten.Common;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Helper;
using ELNOVAN.UI.Common.Model;
using ELNOVAN.UI.Common.ViewModels;
using log4net;
using MenuViewModel = ELNOVAN.UI.Common.ViewModels.MenuViewModel;
using ImportFinalInventoryDialog = ELNOVAN.UI.Common.DialogService.ImportFinalInventoryDialog;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Localization;
using ELNOVAN.UI.Betriebsdaten.Commands.DataPool;
using ELNOVAN.UI.Common.Localization;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Common
{
    /// <summary>
    /// Abstract base for overview screens that share one menu with the owning
    /// BetriebsdatenViewModel; subclasses supply InitDataAsync, which delete and
    /// import-from-last-year call to reload the screen after changing inventory data, and may
    /// insert their own entries through AddMenuEntry.
    /// </summary>
    public abstract class BetriebsdatenOverviewViewModelBase : BetriebsdatenViewModelBase
    {

        #region Members

        /// <summary>
        /// One logger per declaring type, resolved by reflection when the type is first used.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Position where AddMenuEntry inserts the next entry; ActivateAsync resets it to 0, each
        /// insert raises it by one and each RemoveMenuEntry lowers it by one.
        /// </summary>
        private int index;
        /// <summary>
        /// Backing fields for the three command flags; InitCommandsAsync is the only method that
        /// assigns them.
        /// </summary>
        private bool canCopy;
        private bool canCopyInitialInventory;
        private bool canDelete;

        #endregion

        #region Construction and Destruction

        /// <inheritdoc />
        public BetriebsdatenOverviewViewModelBase(BetriebsdatenViewModel betriebsdatenViewModel) : base(
            betriebsdatenViewModel)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets a value indicating whether the copy command can be executed
        /// </summary>
        /// <value>
        ///     <c>true</c> if the copy command can be executed; otherwise, <c>false</c>.
        /// </value>
        public bool CanCopy
        {
            get => canCopy;
            // Read by the CanExecute predicate of the import-from-last-year entry, so the entry is
            // only as current as the last InitCommandsAsync call.
            private set => Set(ref canCopy, value);
        }

        /// <summary>
        ///     Gets a value indicating whether the delete command can be executed
        /// </summary>
        /// <value>
        ///     <c>true</c> if the delete command can be executed; otherwise, <c>false</c>.
        /// </value>
        public bool CanDelete
        {
            get => canDelete;
            // Read by the CanExecute predicate of the delete-current-year entry; set from the
            // business layer's delete check for the current year.
            private set => Set(ref canDelete, value);
        }

        /// <summary>
        ///     Gets a value indicating whether the copy initial inventory command can be executed
        /// </summary>
        /// <value>
        ///     <c>true</c> if the copy initial inventory can be executed; otherwise, <c>false</c>.
        /// </value>
        public bool CanCopyInitialInventory
        {
            get => canCopyInitialInventory;
            // Read by the CanExecute predicate of the transfer-to-final-inventory entry, which
            // exists only in the first financial year.
            private set => Set(ref canCopyInitialInventory, value);
        }

        /// <summary>
        /// Lets subclasses read or move the insertion point used by AddMenuEntry; a value at or
        /// past the menu size is clamped on the next insert.
        /// </summary>
        protected int Index
        {
            get => index;
            set => index = value;
        }

        #endregion

        #region ViewModelBase

        /// <inheritdoc />
        protected override async Task ActivateAsync()
        {
            // Base activation runs first, so the index reset below applies only to entries
            // inserted after it.
            await base.ActivateAsync();

            // Entries inserted through AddMenuEntry during this activation start at the front of
            // the menu, ahead of the groups appended below.
            index = 0;

            // A header with a null command serves as a submenu container; its sub-entries carry
            // the commands.
            var inventoryMenuItem = new MenuViewModel(BetriebsdatenLocalization.InventoryMenu, null);

            // This one business object is captured by the import, DaldaRia and delete lambdas
            // below, so those entries share it for as long as the entries live.
            var betriebsdaten = new CP.Betriebsdaten.Betriebsdaten();

            // Loads CanCopy, CanDelete and CanCopyInitialInventory before the entries that use
            // them as CanExecute predicates are created.
            await InitCommandsAsync();

            // Lock submenu container; it is filled and added only for administrators.
            var menuItemLock = new MenuViewModel(BetriebsdatenLocalization.LockMenu, null);

            // While farm data is locked, no inventory or export entries are built at all, so only
            // deliver or lock entries can appear.
            if (!SecurityUserCache.Current.FarmdataLocked)
            {
                // Moving the inventory into the final inventory is offered only in the first
                // financial year of the mandant.
                if (SecurityUserCache.Current.IsCurrentYearFirstFinancialYear)
                {
                    inventoryMenuItem.SubItems.Add(new MenuViewModel(BetriebsdatenLocalization.TransferToFinalInventory,
                        new RelayCommand(async p => { await TransferInventoryToFinalInventoryAsync(); },
                            p => CanCopyInitialInventory)));
                }

                // Copies data from the previous year into the current one; disabled while CanCopy
                // is false.
                inventoryMenuItem.SubItems.Add(new MenuViewModel(BetriebsdatenLocalization.ImportFromLastYear,
                    new RelayCommand(async p => { await ImportFromLastYearAsync(betriebsdaten); },
                        p => CanCopy)));

                // The DaldaRia import needs both DaldaRia data for this farm and one of the two
                // listed roles.
                if (BetriebsdatenViewModel.HasDaldaRiaData &&
                    SecurityUserCache.Current.CheckAccess(Role.TelefoneDepartment, Role.Administrator))
                {
                    // This entry has no CanExecute predicate, unlike its siblings, so CanCopy and
                    // CanDelete do not affect it.
                    inventoryMenuItem.SubItems.Add(new MenuViewModel(BetriebsdatenLocalization.ImportFromDaldaRia,
                        new RelayCommand(async p => { await ImportFromDaldaRiaAsync(betriebsdaten); })));
                }

                // Deletes the current year's inventory data; disabled while CanDelete is false.
                inventoryMenuItem.SubItems.Add(new MenuViewModel(BetriebsdatenLocalization.DeleteCurrentYear,
                    new RelayCommand(async p => { await DeleteCurrentYearAsync(betriebsdaten); },
                        p => CanDelete)));

                // ActivateAsync runs again after every lock or unlock change and after the
                // DaldaRia import. Checking by header keeps a top-level entry from being added
                // twice when the menu was not cleared first.
                if (BetriebsdatenViewModel.Menu.All(s => s.Header != BetriebsdatenLocalization.InventoryMenu))
                {
                    // When the header is already present, the inventory item built in this call is
                    // discarded and the existing entry, with the business object it captured
                    // earlier, stays in the menu.
                    BetriebsdatenViewModel.Menu.Add(inventoryMenuItem);
                }

                // The export group uses the same two roles as the DaldaRia entry, checked here
                // through RoleCheck on the user's role list.
                if (RoleCheck.Access(SecurityUserCache.Current.RolesMember, Role.Administrator, Role.TelefoneDepartment))
                {
                    // The whole export group is built only when no entry with the export header
                    // exists, so its three sub-entries are created once per cleared menu.
                    if (BetriebsdatenViewModel.Menu.All(s => s.Header != BetriebsdatenLocalization.Export))
                    {
                        MenuViewModel exportMenuItem = new MenuViewModel(BetriebsdatenLocalization.Export, null);

                        // Combined export that checks and runs WinBiz, DaldaRia and cash steps
                        // chosen in one dialog; see OneClickToDatapoolAsync.
                        exportMenuItem.SubItems.Add(new MenuViewModel(CommonLocalization.OneClickToDataPool,
                            new RelayCommand(async p => { await OneClickToDatapoolAsync(); }))
                        );

                        exportMenuItem.SubItems.Add(new MenuViewModel(
                            BetriebsdatenLocalization.WriteInventoriesToWinBiz,
                            new RelayCommand(async p => { await WriteInventoriesToWinBizAsync(); }))
                        );

                        // The datapool export is a separate command object that receives the
                        // owning view model rather than a method of this class.
                        exportMenuItem.SubItems.Add(new MenuViewModel(BetriebsdatenLocalization.ExportToDataPool,
                            new ExportToDatapoolCommand(this.BetriebsdatenViewModel))
                        );
                        BetriebsdatenViewModel.Menu.Add(exportMenuItem);
                    }
                }
            }

            // Clients may hand over unlocked farm data to the accountant; once FarmdataLocked is
            // true this entry is no longer built.
            if (SecurityUserCache.Current.CheckAccess(Role.Client) &&
                !SecurityUserCache.Current.FarmdataLocked)
            {
                if (BetriebsdatenViewModel.Menu.All(s => s.Header != BetriebsdatenLocalization.DeliverToAccountant))
                {
                    MenuViewModel menuItem =
                        new MenuViewModel(BetriebsdatenLocalization.DeliverToAccountant,
                            new RelayCommand(async p => { await DeliverToAccountantAsync(); }));
                    BetriebsdatenViewModel.Menu.Add(menuItem);
                }
            }

            // For administrators exactly one of finish and reset-finish is added, depending on
            // FarmdataLocked, so the lock submenu is never empty for them.
            if (SecurityUserCache.Current.CheckAccess(Role.Administrator) &&
                !SecurityUserCache.Current.FarmdataLocked)
            {
                MenuViewModel menuItem = new MenuViewModel(BetriebsdatenLocalization.FinishFarmdata,
                    new RelayCommand(async p => { await FinishFarmdataAsync(); }));

                menuItemLock.SubItems.Add(menuItem);
            }

            // Shown only while farm data is locked, as the counterpart of the finish entry above.
            if (SecurityUserCache.Current.CheckAccess(Role.Administrator) &&
                SecurityUserCache.Current.FarmdataLocked)
            {
                MenuViewModel menuItem = new MenuViewModel(BetriebsdatenLocalization.ResetFinishFarmdata,
                    new RelayCommand(async p => { await ResetFinishFarmdataAsync(); }));

                menuItemLock.SubItems.Add(menuItem);
            }

            // For an administrator with unlocked data, the stored client lock for the current year
            // decides which of two mutually exclusive entries is offered.
            if (SecurityUserCache.Current.CheckAccess(Role.Administrator) &&
                !SecurityUserCache.Current.FarmdataLocked)
            {
                Management management = new Management();

                // The settings load runs on the thread pool through Task.Run; if ClientUserLocked
                // reads as true the reset entry is added, otherwise the stop-editing entry.
                if ((await Task.Run(() => management.GetMandantSettings(SecurityUserCache.Current, SecurityUserCache.Current.CurrentYear))).GetBoolValue(MandantSettingStrings.ClientUserLocked))
                {
                    MenuViewModel menuItem =
                        new MenuViewModel(BetriebsdatenLocalization.ResetDeliverToAccountant,
                            new RelayCommand(async p => { await ResetDeliverToAccountantAsync(); }));
                    menuItemLock.SubItems.Add(menuItem);
                }
                else
                {
                    MenuViewModel menuItem =
                        new MenuViewModel(BetriebsdatenLocalization.StopEditingFarmdataByMandant,
                            new RelayCommand(async p => { await StopEditingFarmdataByMandantAsync(); }));
                    menuItemLock.SubItems.Add(menuItem);
                }
            }

            // The lock submenu is added only for administrators, who always have at least one
            // sub-entry from the checks above.
            if (SecurityUserCache.Current.CheckAccess(Role.Administrator))
            {
                // Skipped when a lock header is already present, in which case the sub-entries
                // built in this call are discarded.
                if (BetriebsdatenViewModel.Menu.All(s => s.Header != BetriebsdatenLocalization.LockMenu))
                {
                    this.BetriebsdatenViewModel.Menu.Add(menuItemLock);
                }
            }
        }

        /// <summary>
        /// Clears the whole shared menu, including entries added through AddMenuEntry, so the next
        /// ActivateAsync rebuilds every group from scratch.
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();
            this.BetriebsdatenViewModel.Menu.Clear();
        }

        /// <inheritdoc />
        protected override void AddMenuEntry(MenuViewModel menuItem, bool showInAnyCase = false)
        {
            // Nothing is inserted while farm data is locked unless the caller passes
            // showInAnyCase; the check is virtual, so subclasses can change it.
            if (CanAddMenuItem(showInAnyCase))
            {
                // Clamps an index that has run past the end. Example: with three entries and index
                // 5, index becomes 2, the item is inserted before the last entry and index becomes
                // 3; with an empty menu, index becomes 0 and then 1.
                if (index >= BetriebsdatenViewModel.Menu.Count)
                {
                    index = BetriebsdatenViewModel.Menu.Count == 0 ? 0 : BetriebsdatenViewModel.Menu.Count - 1;
                }

                // Insert rather than Add keeps consecutive AddMenuEntry items in call order at the
                // front, ahead of groups appended by ActivateAsync.
                BetriebsdatenViewModel.Menu.Insert(index, menuItem);

                index++;
            }
        }

        /// <summary>
        /// Returns true when farm data is unlocked or showInAnyCase is set; the non-short-circuit |
        /// gives the same result as || here, with both operands evaluated.
        /// </summary>
        protected virtual bool CanAddMenuItem(bool showInAnyCase)
        {
            return !FarmdataLocked | showInAnyCase;
        }

        /// <summary>
        /// Removes an entry and moves the insertion point back by one; a null entry leaves both
        /// menu and index unchanged.
        /// </summary>
        protected void RemoveMenuEntry(MenuViewModel menuItem)
        {
            if (menuItem != null)
            {
                BetriebsdatenViewModel.Menu.Remove(menuItem);

                // The index is lowered whether or not Remove found the entry, since Remove's
                // return value is not checked.
                index--;
            }
        }

        /// <summary>
        /// Subclasses reload their displayed data here; delete and import-from-last-year await it
        /// after InitCommandsAsync and before the owner's InitMenuAsync.
        /// </summary>
        protected abstract Task InitDataAsync();

        #endregion

        #region Methods

        /// <summary>
        /// Queries the business layer three times with the current user. With current year N:
        /// CanCopy is whether data can be copied from N-1 into N, CanDelete is whether year N's
        /// inventory can be deleted, and CanCopyInitialInventory depends on year N+1.
        /// </summary>
        private async Task InitCommandsAsync()
        {
            CP.Betriebsdaten.Betriebsdaten betriebsdaten = new CP.Betriebsdaten.Betriebsdaten();

            // The local named canCopy is reused below for the delete checks, so after this line it
            // no longer holds the copy result.
            bool canCopy = await betriebsdaten.CanCopyInventoryDataAsync(SecurityUserCache.Current,
                               SecurityUserCache.Current.CurrentYear -
                               1, SecurityUserCache.Current.CurrentYear);
            this.CanCopy = canCopy;

            canCopy =
                await betriebsdaten.CanDeleteInventoryDataAsync(SecurityUserCache.Current,
                    SecurityUserCache.Current.CurrentYear);

            // The value assigned here is the delete check for the current year, despite the
            // local's name.
            this.CanDelete = canCopy;

            // Only in the first financial year can the initial inventory be transferred to the
            // final inventory.
            if (SecurityUserCache.Current.IsCurrentYearFirstFinancialYear)
            {
                canCopy = await betriebsdaten.CanDeleteInventoryDataAsync(SecurityUserCache.Current,
                    SecurityUserCache.Current.CurrentYear + 1);
                // The transfer is enabled only when year N+1 has no deletable inventory data, so
                // an existing following year blocks it.
                CanCopyInitialInventory = !canCopy;
            }
            else
            {
                // Outside the first financial year the transfer flag is always false; its menu
                // entry is not built there either.
                CanCopyInitialInventory = false;
            }
        }

        /// <summary>
        /// After confirmation, stores ClientUserLocked as true for the current mandant and year; on
        /// success it also marks farm data as locked locally and rebuilds the menu.
        /// </summary>
        private async Task DeliverToAccountantAsync()
        {
            // The confirmation text takes the current year as its single format argument;
            // declining returns without any change.
            if (DialogService.Current.Confirm(
                string.Format(BetriebsdatenLocalization.DeliverToAccountantDialogText,
                    SecurityUserCache.Current.CurrentYear),
                BetriebsdatenLocalization.DeliverToAccountantDialogTitle))
            {
                try
                {
                    string key = MandantSettingStrings.ClientUserLocked;

                    Log.Info(
                        $"{nameof(DeliverToAccountantAsync)} => Start to save mandant setting {key} for user {SecurityUserCache.Current.UserName}, mandant {SecurityUserCache.Current.CurrentMandantID} and year {SecurityUserCache.Current.CurrentYear}.");

                    BetriebsdatenViewModel.IsBusy = true;
                    // IsClientLocked is set before the save and is not changed again in this
                    // method, whatever the save returns.
                    BetriebsdatenViewModel.IsClientLocked = true;

                    List<MandantSetting> settings = new List<MandantSetting>
                    {
                        new MandantSetting
                        {
                            // The stored value is bool.ToString(), "True", scoped to one mandant
                            // and one year through Jahr and MandantID.
                            Key = key,
                            Value = true.ToString(),
                            Jahr = SecurityUserCache.Current.CurrentYear,
                            MandantID = SecurityUserCache.Current.CurrentMandantID
                        }
                    };

                    Management management = new Management();

                    if (await management.SaveMandantSettingsAsync(settings, SecurityUserCache.Current))
                    {
                        // Setting FarmdataLocked makes the following ActivateAsync skip the
                        // inventory, export and deliver entries.
                        SecurityUserCache.Current.FarmdataLocked = true;

                        // Clearing first is needed because ActivateAsync skips headers that are
                        // still present, so without it the old entries would survive the rebuild.
                        BetriebsdatenViewModel.Menu.Clear();

                        await ActivateAsync();

                        Log.Info(
                            $"{nameof(DeliverToAccountantAsync)} => Successfully saved mandant setting {key} for user {SecurityUserCache.Current.UserName}, mandant {SecurityUserCache.Current.CurrentMandantID} and year {SecurityUserCache.Current.CurrentYear}.");

                        DialogService.Current.Alert(BetriebsdatenLocalization.DeliverToAccountingSuccessfulDialogText,
                            BetriebsdatenLocalization.DeliverToAccountingSuccessfulDialogTitle);
                    }
                    else
                    {
                        // A save that returns false is logged and reported with the same dialog as
                        // an exception.
                        Log.Warn($"{nameof(DeliverToAccountantAsync)} => Could not save mandant setting {key}.");

                        DialogService.Current.Alert(BetriebsdatenLocalization.DeliverToAccountingUnsuccessfulDialogText,
                            BetriebsdatenLocalization.DeliverToAccountingUnsuccessfulDialogTitle);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and shown, not rethrown, so the command lambda never
                    // sees them.
                    Log.Warn(
                        $"{nameof(DeliverToAccountantAsync)} => Exception occured while trying to deliver farmdata to the accountant. Exception: {ex.Message}, StackTrace: {ex.StackTrace}");

                    DialogService.Current.Alert(BetriebsdatenLocalization.DeliverToAccountingUnsuccessfulDialogText,
                        BetriebsdatenLocalization.DeliverToAccountingUnsuccessfulDialogTitle);
                }
                finally
                {
                    // IsBusy stays true during the ActivateAsync rebuild and is cleared here on
                    // every path.
                    BetriebsdatenViewModel.IsBusy = false;
                }
            }
        }

        /// <summary>
        /// After confirmation, stores ClientUserLocked as false for the current year;
        /// FarmdataLocked is not touched, so only the client lock is lifted.
        /// </summary>
        private async Task ResetDeliverToAccountantAsync()
        {
            if (DialogService.Current.Confirm(
                string.Format(BetriebsdatenLocalization.ResetDeliverToAccountantDialogText,
                    SecurityUserCache.Current.CurrentYear),
                BetriebsdatenLocalization.ResetDeliverToAccountantDialogTitle))
            {
                try
                {
                    Management management = new Management();

                    string key = MandantSettingStrings.ClientUserLocked;

                    Log.Info(
                        $"{nameof(ResetDeliverToAccountantAsync)} => Start to save mandant setting {key} for user {SecurityUserCache.Current.UserName}, mandant {SecurityUserCache.Current.CurrentMandantID} and year {SecurityUserCache.Current.CurrentYear}.");

                    BetriebsdatenViewModel.IsBusy = true;
                    // IsClientLocked is cleared before the save and not restored if the save
                    // fails.
                    BetriebsdatenViewModel.IsClientLocked = false;

                    List<MandantSetting> settings = new List<MandantSetting>
                    {
                        new MandantSetting
                        {
                            Key = key,
                            Value = false.ToString(),
                            Jahr = SecurityUserCache.Current.CurrentYear,
                            MandantID = SecurityUserCache.Current.CurrentMandantID
                        }
                    };

                    if (await management.SaveMandantSettingsAsync(settings, SecurityUserCache.Current))
                    {
                        // On rebuild the admin lock submenu reads the setting as false and
                        // therefore offers the stop-editing entry instead of this one.
                        BetriebsdatenViewModel.Menu.Clear();
                        await ActivateAsync();

                        Log.Info(
                            $"{nameof(ResetDeliverToAccountantAsync)} => Successfully saved mandant setting {key} for user {SecurityUserCache.Current.UserName}, mandant {SecurityUserCache.Current.CurrentMandantID} and year {SecurityUserCache.Current.CurrentYear}.");

                        DialogService.Current.Alert(
                            BetriebsdatenLocalization.ResetDeliverToAccountingSuccessfulDialogText,
                            BetriebsdatenLocalization.ResetDeliverToAccountingSuccessfulDialogTitle);
                    }
                    else
                    {
                        Log.Warn($"{nameof(ResetDeliverToAccountantAsync)} => Could not save mandant setting {key}.");

                        DialogService.Current.Alert(
                            BetriebsdatenLocalization.ResetDeliverToAccountingUnsuccessfulDialogText,
                            BetriebsdatenLocalization.ResetDeliverToAccountingUnsuccessfulDialogTitle);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warn(
                        $"{nameof(ResetDeliverToAccountantAsync)} => Exception occured while trying to ResetDeliver farmdata to the accountant. Exception: {ex.Message}, StackTrace: {ex.StackTrace}");

                    DialogService.Current.Alert(
                        BetriebsdatenLocalization.ResetDeliverToAccountingUnsuccessfulDialogText,
                        BetriebsdatenLocalization.ResetDeliverToAccountingUnsuccessfulDialogTitle);
                }
                finally
                {
                    BetriebsdatenViewModel.IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Stores ClientUserLocked as true like DeliverToAccountantAsync, but leaves FarmdataLocked
        /// unchanged, so the administrator keeps the editing entries while the client is locked
        /// out.
        /// </summary>
        private async Task StopEditingFarmdataByMandantAsync()
        {
            if (DialogService.Current.Confirm(
                string.Format(BetriebsdatenLocalization.StopEditingFarmdataByMandantDialogText,
                    SecurityUserCache.Current.CurrentYear),
                BetriebsdatenLocalization.StopEditingFarmdataByMandantDialogTitle))
            {
                try
                {
                    Management management = new Management();

                    string key = MandantSettingStrings.ClientUserLocked;

                    Log.Info(
                        $"{nameof(StopEditingFarmdataByMandantAsync)} => Start to save mandant setting {key} for user {SecurityUserCache.Current.UserName}, mandant {SecurityUserCache.Current.CurrentMandantID} and year {SecurityUserCache.Current.CurrentYear}.");

                    BetriebsdatenViewModel.IsBusy = true;
                    BetriebsdatenViewModel.IsClientLocked = true;

                    List<MandantSetting> settings = new List<MandantSetting>
                    {
                        new MandantSetting
                        {
                            Key = key,
                            Value = true.ToString(),
                            Jahr = SecurityUserCache.Current.CurrentYear,
                            MandantID = SecurityUserCache.Current.CurrentMandantID
                        }
                    };

                    if (await management.SaveMandantSettingsAsync(settings, SecurityUserCache.Current))
                    {
                        BetriebsdatenViewModel.Menu.Clear();
                        // Because the stored client lock is now true, the rebuilt admin lock
                        // submenu offers the reset-deliver entry in place of this one.
                        await ActivateAsync();

                        Log.Info(
                            $"{nameof(StopEditingFarmdataByMandantAsync)} => Successfully saved mandant setting {key} for user {SecurityUserCache.Current.UserName}, mandant {SecurityUserCache.Current.CurrentMandantID} and year {SecurityUserCache.Current.CurrentYear}.");

                        DialogService.Current.Alert(
                            BetriebsdatenLocalization.StopEditingFarmdataByMandantSuccessfulDialogText,
                            BetriebsdatenLocalization.StopEditingFarmdataByMandantSuccessfulDialogTitle);
                    }
                    else
                    {
                        Log.Warn($"{nameof(StopEditingFarmdataByMandantAsync)} => Could not save mandant setting {key}.");

                        DialogService.Current.Alert(
                            BetriebsdatenLocalization.StopEditingFarmdataByMandantUnsuccessfulDialogText,
                            BetriebsdatenLocalization.StopEditingFarmdataByMandantUnsuccessfulDialogTitle);
                    }
                }
                catch (Exception ex)
                {
                    // The log text names the reset-deliver action although it is written by the
                    // stop-editing action; search logs by the method name prefix.
                    Log.Warn(
                        $"{nameof(StopEditingFarmdataByMandantAsync)} => Exception occured while trying to ResetDeliver farmdata to the accountant. Exception: {ex.Message}, StackTrace: {ex.StackTrace}");

                    DialogService.Current.Alert(
                        BetriebsdatenLocalization.StopEditingFarmdataByMandantUnsuccessfulDialogText,
                        BetriebsdatenLocalization.StopEditingFarmdataByMandantUnsuccessfulDialogTitle);
                }
                finally
                {
                    BetriebsdatenViewModel.IsBusy = false;
                }
            }
        }

        /// <summary>
        /// After confirmation, stores both ProfiUserLocked and ClientUserLocked as true in one
        /// save, then locks farm data locally and rebuilds the menu.
        /// </summary>
        private async Task FinishFarmdataAsync()
        {
            if (DialogService.Current.Confirm(
                string.Format(BetriebsdatenLocalization.FinishFarmdataDialogText,
                    SecurityUserCache.Current.CurrentYear),
                BetriebsdatenLocalization.FinishFarmdataDialogTitle))
            {
                try
                {
                    // Both keys go into a single SaveMandantSettingsAsync call, so one boolean
                    // result covers the pair.
                    string keyProfiLocked = MandantSettingStrings.ProfiUserLocked;
                    string keyClientLocked = MandantSettingStrings.ClientUserLocked;

                    Log.Info(
                        $"{nameof(FinishFarmdataAsync)} => Start to save mandant setting {keyProfiLocked} for user {SecurityUserCache.Current.UserName}, mandant {SecurityUserCache.Current.CurrentMandantID} and year {SecurityUserCache.Current.CurrentYear}.");

                    BetriebsdatenViewModel.IsBusy = true;

                    List<MandantSetting> settings = new List<MandantSetting>
                    {
                        new MandantSetting
                        {
                            Key = keyProfiLocked,
                            Value = true.ToString(),
                            Jahr = SecurityUserCache.Current.CurrentYear,
                            MandantID = SecurityUserCache.Current.CurrentMandantID
                        },
                        new MandantSetting
                        {
                            Key = keyClientLocked,
                            Value = true.ToString(),
                            Jahr = SecurityUserCache.Current.CurrentYear,
                            MandantID = SecurityUserCache.Current.CurrentMandantID
                        }
                    };

                    Management management = new Management();

                    if (await management.SaveMandantSettingsAsync(settings, SecurityUserCache.Current))
                    {
                        // With FarmdataLocked true, the rebuild leaves administrators with only
                        // the reset-finish entry under the lock menu.
                        SecurityUserCache.Current.FarmdataLocked = true;

                        BetriebsdatenViewModel.Menu.Clear();

                        await ActivateAsync();

                        Log.Info(
                            $"{nameof(FinishFarmdataAsync)} => Successfully saved mandant setting {keyProfiLocked} for user {SecurityUserCache.Current.UserName}, mandant {SecurityUserCache.Current.CurrentMandantID} and year {SecurityUserCache.Current.CurrentYear}.");

                        DialogService.Current.Alert(BetriebsdatenLocalization.FinishFarmdataSuccessfulDialogText,
                            BetriebsdatenLocalization.FinishFarmdataSuccessfulDialogTitle);
                    }
                    else
                    {
                        Log.Warn($"{nameof(FinishFarmdataAsync)} => Could not save mandant setting {keyProfiLocked}.");

                        DialogService.Current.Alert(BetriebsdatenLocalization.FinishFarmdataUnsuccessfulDialogText,
                            BetriebsdatenLocalization.FinishFarmdataUnsuccessfulDialogTitle);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warn(
                        $"{nameof(FinishFarmdataAsync)} => Exception occured while trying to finish farmdata. Exception: {ex.Message}, StackTrace: {ex.StackTrace}");

                    DialogService.Current.Alert(BetriebsdatenLocalization.FinishFarmdataUnsuccessfulDialogText,
                        BetriebsdatenLocalization.FinishFarmdataUnsuccessfulDialogTitle);
                }
                finally
                {
                    BetriebsdatenViewModel.IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Stores only ProfiUserLocked as false; ClientUserLocked keeps its stored value. Example:
        /// after finish set both keys to true, reset-finish unlocks farm data, and the rebuilt
        /// admin menu reads the client lock as true and offers reset-deliver.
        /// </summary>
        private async Task ResetFinishFarmdataAsync()
        {
            if (DialogService.Current.Confirm(
                string.Format(BetriebsdatenLocalization.ResetFinishFarmdataDialogText,
                    SecurityUserCache.Current.CurrentYear),
                BetriebsdatenLocalization.ResetFinishFarmdataDialogTitle))
            {
                try
                {
                    string key = MandantSettingStrings.ProfiUserLocked;

                    Log.Info(
                        $"{nameof(ResetFinishFarmdataAsync)} => Start to save mandant setting {key} for user {SecurityUserCache.Current.UserName}, mandant {SecurityUserCache.Current.CurrentMandantID} and year {SecurityUserCache.Current.CurrentYear}.");

                    BetriebsdatenViewModel.IsBusy = true;

                    List<MandantSetting> settings = new List<MandantSetting>
                    {
                        new MandantSetting
                        {
                            Key = key,
                            Value = false.ToString(),
                            Jahr = SecurityUserCache.Current.CurrentYear,
                            MandantID = SecurityUserCache.Current.CurrentMandantID
                        }
                    };

                    Management management = new Management();

                    if (await management.SaveMandantSettingsAsync(settings, SecurityUserCache.Current))
                    {
                        // Unlocking locally lets the following ActivateAsync build the inventory
                        // and export groups again.
                        SecurityUserCache.Current.FarmdataLocked = false;

                        BetriebsdatenViewModel.Menu.Clear();

                        await ActivateAsync();

                        Log.Info(
                            $"{nameof(ResetFinishFarmdataAsync)} => Successfully saved mandant setting {key} for user {SecurityUserCache.Current.UserName}, mandant {SecurityUserCache.Current.CurrentMandantID} and year {SecurityUserCache.Current.CurrentYear}.");

                        DialogService.Current.Alert(
                            BetriebsdatenLocalization.ResetFinishFarmdataSuccessfulDialogText,
                            BetriebsdatenLocalization.ResetFinishFarmdataSuccessfulDialogTitle);
                    }
                    else
                    {
                        Log.Warn($"{nameof(ResetFinishFarmdataAsync)} => Could not save mandant setting {key}.");

                        DialogService.Current.Alert(
                            BetriebsdatenLocalization.ResetFinishFarmdataUnsuccessfulDialogText,
                            BetriebsdatenLocalization.ResetFinishFarmdataUnsuccessfulDialogTitle);
                    }
                }
                catch (Exception ex)
                {
                    Log.Warn(
                        $"{nameof(ResetFinishFarmdataAsync)} => Exception occured while trying to ResetFinish farmdata. Exception: {ex.Message}, StackTrace: {ex.StackTrace}");

                    DialogService.Current.Alert(
                        BetriebsdatenLocalization.ResetFinishFarmdataUnsuccessfulDialogText,
                        BetriebsdatenLocalization.ResetFinishFarmdataUnsuccessfulDialogTitle);
                }
                finally
                {
                    BetriebsdatenViewModel.IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Moves the current year's inventory into the final inventory after confirmation, then has
        /// the owner rebuild its menu; there is no catch, so an exception leaves this method after
        /// the finally clears IsBusy.
        /// </summary>
        private async Task TransferInventoryToFinalInventoryAsync()
        {
            if (DialogService.Current.Confirm(
                string.Format(BetriebsdatenLocalization.TransferToFinalInventoryInfo,
                    SecurityUserCache.Current.CurrentYear),
                BetriebsdatenLocalization.TransferToFinalInventoryInfoTitle))
            {
                try
                {
                    BetriebsdatenViewModel.IsBusy = true;

                    CP.Betriebsdaten.Betriebsdaten betriebsdaten = new CP.Betriebsdaten.Betriebsdaten();
                    await betriebsdaten.TransferInventoryToFinalInventoryAsync(SecurityUserCache.Current,
                        SecurityUserCache.Current.CurrentYear);

                    // Only the owner's InitMenuAsync runs afterwards; the command flags are not
                    // reloaded here.
                    await BetriebsdatenViewModel.InitMenuAsync();
                }
                finally
                {
                    BetriebsdatenViewModel.IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Deletes the current year's inventory data with the business object captured in
        /// ActivateAsync, then reloads flags, screen data and menu whether or not the delete
        /// succeeded.
        /// </summary>
        private async Task DeleteCurrentYearAsync(CP.Betriebsdaten.Betriebsdaten betriebsdaten)
        {
            if (DialogService.Current.Confirm(
                string.Format(BetriebsdatenLocalization.DeleteCurrentYearMessage,
                    SecurityUserCache.Current.CurrentYear),
                BetriebsdatenLocalization.DeleteCurrentYearTitle))
            {
                // IsBusy is raised before the try so the finally always pairs with it.
                BetriebsdatenViewModel.IsBusy = true;
                try
                {

                bool deleteResult =
                    await betriebsdaten.DeleteInventoryDataAsync(SecurityUserCache.Current,
                        SecurityUserCache.Current.CurrentYear);

                // Reloading the flags first means the rebuilt menu sees CanCopy and CanDelete as
                // they are after the delete.
                await InitCommandsAsync();
                await InitDataAsync();
                await BetriebsdatenViewModel.InitMenuAsync();

                if (deleteResult)
                {
                    DialogService.Current.Alert(BetriebsdatenLocalization.DeleteInventoryDataSuccessful,
                        BetriebsdatenLocalization.DeleteInventoryDataSuccessfulTitle);

                    // After a successful delete the view switches to the state that prompts
                    // importing from the previous year.
                    BetriebsdatenViewModel.BetriebsdatenViewType = BetriebsdatenViewType.NeedsToImportFromPreviousYear;
                }
                else
                {
                    DialogService.Current.Alert(BetriebsdatenLocalization.DeleteInventoryDataUnsuccessful,
                        BetriebsdatenLocalization.DeleteInventoryDataUnsuccessfulTitle);
                }

                }
                finally
                {
                    BetriebsdatenViewModel.IsBusy = false;
                }
            }
        }

        /// <summary>
        /// Shows the import dialog fed with all mandant settings, then copies the items the user
        /// selected from year N-1 into year N; a cancelled dialog skips everything but the finally.
        /// </summary>
        private async Task ImportFromLastYearAsync(CP.Betriebsdaten.Betriebsdaten betriebsdaten)
        {
            BetriebsdatenViewModel.IsBusy = true;
            try
            {

            Management management = new Management();

            // GetMandantSettings is called without a year here and runs on the thread pool.
            List<MandantSetting> mandantSettings = await Task.Run(() => management.GetMandantSettings(SecurityUserCache.Current));

            ImportFinalInventoryDialog.ImportFinalInventoryDialogResult result =
                DialogService.Current.ShowImportFromFinalInventoryDialog(mandantSettings);

            if (result.Successful)
            {
                // Only the selected items are copied, between the same pair of years that
                // InitCommandsAsync checks for CanCopy.
                bool copyResult = await betriebsdaten.CopyDataAsync(SecurityUserCache.Current,
                    result.SelectedItems, SecurityUserCache.Current.CurrentYear - 1,
                    SecurityUserCache.Current.CurrentYear);

                // Reloading flags, data and menu happens before the result alert, so the screen is
                // already refreshed when the message appears.
                await InitCommandsAsync();
                await InitDataAsync();
                await BetriebsdatenViewModel.InitMenuAsync();

                if (copyResult)
                {
                    DialogService.Current.Alert(BetriebsdatenLocalization.CopyInventoryDataSuccessful,
                        BetriebsdatenLocalization.CopyInventoryDataSuccessfulTitle);
                }
                else
                {
                    DialogService.Current.Alert(BetriebsdatenLocalization.CopyInventoryDataUnsuccessful,
                        BetriebsdatenLocalization.CopyInventoryDataUnsuccessfulTitle);
                }
            }

            }
            finally
            {
                BetriebsdatenViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Loads general and current-year mandant settings plus the user's settings, requires a
        /// datapool user and password, then runs the DaldaRia import and rebuilds the menu;
        /// exceptions are only logged, with no alert.
        /// </summary>
        private async Task ImportFromDaldaRiaAsync(CP.Betriebsdaten.Betriebsdaten betriebsdaten)
        {
            try
            {
                this.BetriebsdatenViewModel.IsBusy = true;

                Management management = new Management();

                // The three settings loads run one after another, each on the thread pool.
                List<MandantSetting> mandantSettings =
                    await Task.Run(() => management.GetMandantSettings(SecurityUserCache.Current));
                List<MandantSetting> mandantSettingsYear =
                    await Task.Run(() => management.GetMandantSettings(SecurityUserCache.Current,
                        SecurityUserCache.Current.CurrentYear));
                List<UserSetting> userSettings =
                    await Task.Run(() => management.GetUserSettings(SecurityUserCache.Current.UserID));

                UserSetting dataPoolUser =
                    userSettings.Find(u => u.Key == UserSettingStrings.DataPoolUser);
                UserSetting dataPoolPassword =
                    userSettings.Find(u => u.Key == UserSettingStrings.DataPoolPassword);

                // Both credentials must be non-empty; an absent setting and an empty value are
                // treated the same.
                if (string.IsNullOrEmpty(dataPoolUser?.Value) || string.IsNullOrEmpty(dataPoolPassword?.Value))
                {
                    DialogService.Current.Alert(BetriebsdatenLocalization.ImportDaldaRiaMissingUserDialogDescription,
                        BetriebsdatenLocalization.ImportDaldaRiaMissingUserDialogTitle);

                    this.BetriebsdatenViewModel.IsBusy = false;
                    return;
                }

                await DaldaRiaHelper.ImportFromDaldaRiaAsync(this.BetriebsdatenViewModel, management, mandantSettings,
                    mandantSettingsYear, betriebsdaten, true);

                // ActivateAsync runs without clearing the menu first, so it relies on its header
                // checks to avoid duplicate groups.
                await this.ActivateAsync();

                this.BetriebsdatenViewModel.IsBusy = false;
            }
            catch (Exception ex)
            {
                Log.Warn($"{nameof(ImportFromDaldaRiaAsync)} => Exception occured while importing from DaldaRia. Message: {ex.Message}, StackTrace: {ex.StackTrace}");
            }
            finally
            {
                // This method also runs at the end of the one-click export, and this finally
                // clears IsBusy there before the combined result dialog is shown.
                this.BetriebsdatenViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Writes the current year's capital inventories into the WinBiz directory stored for the
        /// mandant; the write result is not shown to the user and exceptions are only logged.
        /// </summary>
        private async Task WriteInventoriesToWinBizAsync()
        {
            try
            {
                this.BetriebsdatenViewModel.IsBusy = true;
                Management management = new Management();

                // The path comes from the WinBiz9ImportPath mandant setting; no path stops the
                // action with an alert.
                var winbizSetting = await management.GetMandantSettingAsync(SecurityUserCache.Current, MandantSettingStrings.WinBiz9ImportPath);

                if (string.IsNullOrEmpty(winbizSetting?.Value))
                {
                    Log.Warn(
                        $"{nameof(WriteInventoriesToWinBizAsync)} => The mandant {SecurityUserCache.Current.CurrentMandantID} doesn't have a winbiz path. The user needs to set the path first.");

                    DialogService.Current.Alert(BetriebsdatenLocalization.MissingWinBizPath,
                        BetriebsdatenLocalization.MissingWinBizPathTitle);

                    this.BetriebsdatenViewModel.IsBusy = false;

                    return;
                }

                string importPath = winbizSetting.Value;

                // If the last folder name is a number above 2000 and below the current year plus
                // three, the parent folder is used. Example: a last folder named 2010 is dropped;
                // one named 1999 or a non-number is kept.
                if (int.TryParse(new DirectoryInfo(importPath).Name, out int year) && year > 2000)
                {
                    if (year < DateTime.Now.Year + 3)
                    {
                        importPath = Directory.GetParent(winbizSetting.Value).FullName;
                    }
                }

                WinBizCheckResult canSendWinBizToDataPool =
                    await WinBizToDataPoolHelper.CanSendWinBizToDataPoolAsync(importPath,
                        SecurityUserCache.Current.CurrentYear);

                // Only an explicit false stops here; a null check result compares as not false and
                // lets the write go on.
                if (canSendWinBizToDataPool?.Successful == false)
                {
                    Log.Warn(
                        $"{nameof(WriteInventoriesToWinBizAsync)} => The mandant {SecurityUserCache.Current.CurrentMandantID} has a wrong winbiz configuration. Check the directory {importPath} in the year {SecurityUserCache.Current.CurrentYear}.");

                    DialogService.Current.Alert(
                        string.Format(BetriebsdatenLocalization.WrongWinBizPath, importPath,
                            SecurityUserCache.Current.CurrentYear), BetriebsdatenLocalization.WrongWinBizPathTitle);

                    this.BetriebsdatenViewModel.IsBusy = false;

                    return;
                }

                CP.Betriebsdaten.Betriebsdaten betriebsdaten = new CP.Betriebsdaten.Betriebsdaten();
                // Only inventories of class Capital for the current year are written.
                List<Inventar> inventoryEntries = await betriebsdaten.GetAllInventarAsync(SecurityUserCache.Current, InventoryClass.Capital, SecurityUserCache.Current.CurrentYear);

                // The property list in AtSharedCache is loaded before it is handed to the writer
                // below.
                await AtSharedCache.LoadAtEigenschaftAsync();

                await WinBizToDataPoolHelper.WriteInventoriesToWinBizAsync(importPath, SecurityUserCache.Current.CurrentYear, inventoryEntries, SecurityUserCache.Current.Office, AtSharedCache.AtEigenschafts, SecurityUserCache.Current.CurrentMandant.ShowCostUnit, SecurityUserCache.Current.CurrentMandant.MandantNumber);
            }
            catch (Exception ex)
            {
                Log.Warn(
                    $"{nameof(WriteInventoriesToWinBizAsync)} => Exception occured while transmitting inventories to Winbiz. Message: {ex.Message}, StackTrace: {ex.StackTrace}");
            }
            finally
            {
                this.BetriebsdatenViewModel.IsBusy = false;
            }
        }

        #endregion
        
        #region Databool Export

        /// <summary>
        /// Runs the chosen export steps in a fixed order: write inventories, send WinBiz, send
        /// DaldaRia, send cash, then show one combined result. All checks run before any step
        /// writes or sends anything, so a failed check leaves nothing half-done.
        /// </summary>
        private async Task OneClickToDatapoolAsync()
        {
            try
            {
                this.BetriebsdatenViewModel.IsBusy = true;
                Management management = new Management();

                // The AtePath setting from all mandant settings; null when no such key exists,
                // which the dialog and the DaldaRia checks treat as not set.
                var ateSetting = (await Task.Run(() => management.GetMandantSettings(SecurityUserCache.Current))).Find(s => s.Key == MandantSettingStrings.AtePath)?.Value;

                // The suggested shared path is the office's AteShared when not blank, else the
                // first default path.
                string path = !string.IsNullOrWhiteSpace(SecurityUserCache.Current.Office?.AteShared) ? SecurityUserCache.Current.Office.AteShared : DaldaRiaToDataPoolHelper.DefaultAteSharedPath;

                if (!File.Exists(path))
                {
                    // When the suggested file does not exist, the second default path is suggested
                    // instead, without checking that one exists.
                    path = DaldaRiaToDataPoolHelper.DefaultAteSharedPath2;
                }

                // The dialog is told whether an Ate path is set and gets the suggested shared
                // path; the path the user ends up with comes back as AteSharedPath.
                var dialogResult = DialogService.Current.ShowOneClickToDataPoolDialog(true, !string.IsNullOrWhiteSpace(ateSetting), path);

                if (dialogResult.Confirmed)
                {
                    // Log entries in this method use the ExportToDatapoolCommand name, so they
                    // appear next to that command's entries.
                    Log.Info($"{nameof(ExportToDatapoolCommand)} => Checking if username and password has been set to export to datapool. Started by {SecurityUserCache.Current.UserName} ({SecurityUserCache.Current.UserName}) for mandant with id {SecurityUserCache.Current.CurrentMandantID}");
                    var userSettings = await Task.Run(() => management.GetUserSettings(SecurityUserCache.Current.UserID));
                    var dataPoolUser = userSettings.Find(u => u.Key == UserSettingStrings.DataPoolUser);
                    var dataPoolPassword = userSettings.Find(u => u.Key == UserSettingStrings.DataPoolPassword);

                    // get winbiz path
                    var workingDirectory = await management.GetMandantSettingAsync(SecurityUserCache.Current, MandantSettingStrings.WinBiz9ImportPath);

                    // Stays null unless WinBiz sending is chosen; it is filled during the checks
                    // and sent later unchanged.
                    WinBizDataPoolEntity winBizData = null;

                    // Credentials are checked for every export choice, because the DaldaRia send
                    // below uses them directly.
                    if (dataPoolUser == null || string.IsNullOrEmpty(dataPoolUser.Value) || dataPoolPassword == null || string.IsNullOrEmpty(dataPoolPassword.Value))
                    {
                        Log.Warn($"{nameof(ExportToDatapoolCommand)} => Username and/or password has not been set. Username: {dataPoolUser?.Value}");
                        DialogService.Current.Alert(CommonLocalization.DataPoolUserNotSet, CommonLocalization.DataPoolUserNotSetTitle);

                        this.BetriebsdatenViewModel.IsBusy = false;
                        return;
                    }

                    // check winbiz
                    if (dialogResult.SendWinBiz)
                    {
                        // The same path checks as in WriteInventoriesToWinBizAsync, with
                        // CommonLocalization texts.
                        if (string.IsNullOrEmpty(workingDirectory?.Value))
                        {
                            Log.Warn(
                                $"{nameof(OneClickToDatapoolAsync)} => The mandant {SecurityUserCache.Current.CurrentMandantID} doesn't have a winbiz path. The user needs to set the path first.");

                            DialogService.Current.Alert(CommonLocalization.MissingWinBizPath, CommonLocalization.MissingWinBizPathTitle);

                            this.BetriebsdatenViewModel.IsBusy = false;

                            return;
                        }

                        string importPath = workingDirectory.Value;

                        // Same folder-name rule as in WriteInventoriesToWinBizAsync: a last folder
                        // named by a number above 2000 and below the current year plus three is
                        // replaced by its parent.
                        if (int.TryParse(new DirectoryInfo(importPath).Name, out int year) && year > 2000)
                        {
                            if (year < DateTime.Now.Year + 3)
                            {
                                importPath = Directory.GetParent(workingDirectory.Value).FullName;
                            }
                        }

                        WinBizCheckResult canSendWinBizToDataPool = await WinBizToDataPoolHelper.CanSendWinBizToDataPoolAsync(importPath, SecurityUserCache.Current.CurrentYear);

                        if (canSendWinBizToDataPool?.Successful == false)
                        {
                            Log.Warn(
                                $"{nameof(OneClickToDatapoolAsync)} => The mandant {SecurityUserCache.Current.CurrentMandantID} has a wrong winbiz configuration. Check the directory {importPath} in the year {SecurityUserCache.Current.CurrentYear}.");

                            DialogService.Current.Alert(
                                string.Format(CommonLocalization.WrongWinBizPath, importPath,
                                    SecurityUserCache.Current.CurrentYear), CommonLocalization.WrongWinBizPathTitle);

                            this.BetriebsdatenViewModel.IsBusy = false;

                            return;
                        }

                        this.BetriebsdatenViewModel.BusyContentName = CommonLocalization.OneClickToDataPoolReadWinBiz;
                        // The WinBiz data is read here, during the check phase, so its mandant
                        // number can be compared before anything is sent.
                        winBizData = await WinBizToDataPoolHelper.GetWinBizDataAsync(importPath, SecurityUserCache.Current.CurrentYear);

                        // A null winBizData gives a null number, which fails against any mandant
                        // number that is set and stops the export.
                        if (winBizData?.MandantNumber != SecurityUserCache.Current.CurrentMandant?.MandantNumber)
                        {
                            // The message gets the expected mandant number first and the one found
                            // in WinBiz second.
                            DialogService.Current.Alert(
                                string.Format(CommonLocalization.WrongWinBizMandant,
                                    SecurityUserCache.Current?.CurrentMandant.MandantNumber, winBizData?.MandantNumber),
                                CommonLocalization.WrongWinBizMandantTitle);

                            this.BetriebsdatenViewModel.IsBusy = false;
                            return;
                        }
                    }

                    // check datapool beltato
                    string importPathBeltaTo = null;

                    // DaldaRia needs an Ate path that is set and points to an existing file, plus
                    // an existing shared file at the path chosen in the dialog.
                    if (dialogResult.SendDaldaRia)
                    {
                        if (string.IsNullOrWhiteSpace(ateSetting))
                        {
                            DialogService.Current.Alert(CommonLocalization.OneClickToDataPoolAteDatabaseNotSet,
                                CommonLocalization.OneClickToDataPoolAteDatabaseNotSetTitle);

                            this.BetriebsdatenViewModel.IsBusy = false;
                            return;
                        }

                        if (!File.Exists(ateSetting))
                        {
                            DialogService.Current.Alert(
                                string.Format(CommonLocalization.OneClickToDataPoolAteDatabaseNotExists, ateSetting),
                                CommonLocalization.OneClickToDataPoolAteDatabaseNotExistsTitle);

                            this.BetriebsdatenViewModel.IsBusy = false;
                            return;
                        }

                        importPathBeltaTo = dialogResult.AteSharedPath;

                        if (!File.Exists(importPathBeltaTo))
                        {
                            DialogService.Current.Alert(
                                string.Format(CommonLocalization.OneClickToDataPoolAtSharedNotExists,
                                    importPathBeltaTo), CommonLocalization.OneClickToDataPoolAtSharedNotExistsTitle);

                            this.BetriebsdatenViewModel.IsBusy = false;
                            return;
                        }
                    }

                    // Used for the inventory read and the cash export below, and then handed to
                    // ImportFromDaldaRiaAsync.
                    var betriebsdaten = new CP.Betriebsdaten.Betriebsdaten();

                    // write winbiz files
                    WriteInventoriesResult inventoriesWriteResult = null;
                    WinBizDataPoolResult resultWinBiz = null;
                    DataPoolExportResult exportResult = null;
                    // -1 marks that DaldaRia was not sent, and it is passed as such to the result
                    // dialog.
                    int daldaRiaResult = -1;

                    // Inventory writing can be chosen without WinBiz sending, so it repeats the
                    // path and configuration checks; no earlier step has written anything when it
                    // can stop here.
                    if (dialogResult.WriteInventories)
                    {
                        this.BetriebsdatenViewModel.BusyContentName = CommonLocalization.OneClickToDataPoolWriteInventoriesToWinBiz;
                        if (string.IsNullOrEmpty(workingDirectory?.Value))
                        {
                            Log.Warn(
                                $"{nameof(OneClickToDatapoolAsync)} => The mandant {SecurityUserCache.Current.CurrentMandantID} doesn't have a winbiz path. The user needs to set the path first.");

                            DialogService.Current.Alert(CommonLocalization.MissingWinBizPath, CommonLocalization.MissingWinBizPathTitle);

                            this.BetriebsdatenViewModel.IsBusy = false;

                            return;
                        }

                        string importPath = workingDirectory.Value;

                        // Same folder-name rule as above, applied again because importPath is
                        // local to this block.
                        if (int.TryParse(new DirectoryInfo(importPath).Name, out int year) && year > 2000)
                        {
                            if (year < DateTime.Now.Year + 3)
                            {
                                importPath = Directory.GetParent(workingDirectory.Value).FullName;
                            }
                        }

                        WinBizCheckResult canSendWinBizToDataPool = await WinBizToDataPoolHelper.CanSendWinBizToDataPoolAsync(importPath, SecurityUserCache.Current.CurrentYear);

                        if (canSendWinBizToDataPool?.Successful == false)
                        {
                            Log.Warn(
                                $"{nameof(OneClickToDatapoolAsync)} => The mandant {SecurityUserCache.Current.CurrentMandantID} has a wrong winbiz configuration. Check the directory {importPath} in the year {SecurityUserCache.Current.CurrentYear}.");

                            DialogService.Current.Alert(
                                string.Format(CommonLocalization.WrongWinBizPath, importPath,
                                    SecurityUserCache.Current.CurrentYear), CommonLocalization.WrongWinBizPathTitle);

                            this.BetriebsdatenViewModel.IsBusy = false;

                            return;
                        }

                        List<Inventar> inventoryEntries = await betriebsdaten.GetAllInventarAsync(SecurityUserCache.Current, InventoryClass.Capital, SecurityUserCache.Current.CurrentYear);

                        await AtSharedCache.LoadAtEigenschaftAsync();

                        // Unlike the single-action write, this keeps the write result so the
                        // combined dialog can report it.
                        inventoriesWriteResult = await WinBizToDataPoolHelper.WriteInventoriesToWinBizAsync(importPath, SecurityUserCache.Current.CurrentYear, inventoryEntries, SecurityUserCache.Current.Office, AtSharedCache.AtEigenschafts, SecurityUserCache.Current.CurrentMandant.ShowCostUnit, SecurityUserCache.Current.CurrentMandant.MandantNumber);

                        importPath = null;
                        inventoryEntries = null;
                    }

                    if (dialogResult.SendWinBiz)
                    {
                        this.BetriebsdatenViewModel.BusyContentName = CommonLocalization.OneClickToDataPoolSendWinBiz;
                        // Sends the data read and checked against the mandant number during the
                        // check phase.
                        resultWinBiz = await management.SendWinBizDataToDataPoolAsync(SecurityUserCache.Current, winBizData);
                    }

                    if (dialogResult.SendDaldaRia)
                    {
                        // daldaria
                        this.BetriebsdatenViewModel.BusyContentName = CommonLocalization.OneClickToDataPoolSendDaldaRia;
                        // This call is synchronous and runs on the calling thread. Mandant and
                        // office numbers fall back to 0; the language argument is 0 when Sprache
                        // contains "de" and 1 otherwise, for example "de-CH" gives 0, "fr" or null
                        // gives 1.
                        daldaRiaResult = DaldaRiaToDataPoolHelper.SendDaldaRiaToDataPool(SecurityUserCache.Current?.CurrentMandant?.MandantNumber ?? 0,
                            SecurityUserCache.Current?.Office?.OfficeNumber ?? 0, SecurityUserCache.Current.CurrentYear, (SecurityUserCache.Current?.CurrentMandant?.Sprache?.Contains("de") == true ? 0 : 1), ateSetting,
                            dialogResult.AteSharedPath, dataPoolUser.Value, dataPoolPassword.Value);
                    }

                    if (dialogResult.SendCash)
                    {
                        this.BetriebsdatenViewModel.BusyContentName = CommonLocalization.OneClickToDataPoolSendCash;
                        Log.Info($"{nameof(ExportToDatapoolCommand)} => Started by {SecurityUserCache.Current.UserName} ({SecurityUserCache.Current.UserName}) for mandant with id {SecurityUserCache.Current.CurrentMandantID}");
                        // The cash export uses the same business object as the inventory read
                        // above.
                        exportResult = await betriebsdaten.ExportToDataPoolAsync(SecurityUserCache.Current);
                        Log.Info($"{nameof(ExportToDatapoolCommand)} => Finished by {SecurityUserCache.Current.UserName} ({SecurityUserCache.Current.UserName}) for mandant with id {SecurityUserCache.Current.CurrentMandantID}. Successful: {exportResult?.Successful}");
                    }

                    // Runs after the chosen steps whether or not DaldaRia was chosen; it rebuilds
                    // the menu and clears IsBusy before the result dialog appears.
                    await this.ImportFromDaldaRiaAsync(betriebsdaten);

                    // Each flag is paired with its result; a result stays null, or -1 for
                    // DaldaRia, when its step was not chosen.
                    DialogService.Current.ShowExportToDataPoolResult(dialogResult.SendCash, exportResult, dialogResult.WriteInventories, inventoriesWriteResult, dialogResult.SendWinBiz, resultWinBiz, dialogResult.SendDaldaRia, daldaRiaResult);

                    this.BetriebsdatenViewModel.IsBusy = false;

                    dataPoolUser = null;
                    dataPoolPassword = null;
                    workingDirectory = null;
                    winBizData = null;
                    betriebsdaten = null;
                    inventoriesWriteResult = null;
                    resultWinBiz = null;
                    exportResult = null;
                }
            }
            catch (Exception ex)
            {
                // An exception in any step ends the run with a generic alert; steps already
                // completed are not undone.
                Log.Warn($"{nameof(OneClickToDatapoolAsync)} => Exception occured while transmitting data to datapool. Message: {ex.Message}, StackTrace: {ex.StackTrace}");
                DialogService.Current.Alert(CommonLocalization.OneClickToDataPoolUnknownError, CommonLocalization.OneClickToDataPoolUnknownErrorTitle);
            }
            finally
            {
                // Runs on every exit, including the early returns after failed checks, so the busy
                // text and flag are always reset.
                this.BetriebsdatenViewModel.BusyContentName = string.Empty;
                this.BetriebsdatenViewModel.IsBusy = false;
            }
        }

        #endregion
    }
}
