/*
 * Holds the shared state and behaviour behind a paged, searchable list of Mandant records in the
 * management UI, and leaves filling the list to derived classes through ReloadMandantData.
 * Changing the page index, page size or search pattern goes through this class's own
 * PropertyChanged handler, which remembers the value and reloads; the page size is also stored as
 * a user setting on a background worker. Selecting a Mandant loads its users and groups, and when
 * the selection is the current Mandant in SecurityUserCache.Current, UpdateMandantToolsMenu can
 * add tool entries to the shared management menu. Two of those tools run long jobs, copying a
 * Mandant and a one-click transfer to DataPool, and keep ManagementViewModel.IsBusy set while they
 * run.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.Common.WinBiz;
using ELNOVAN.UI.Betriebsdaten.Common;
using ELNOVAN.UI.Common;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Extensions;
using ELNOVAN.UI.Common.Helper;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Commands.Mandants;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Management.Commands;
using ELNOVAN.UI.Management.Common;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Common;
using log4net;
using Microsoft.Practices.ObjectBuilder2;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using ELNOVAN.CP.Management;
using MandantSettingStrings = ELNOVAN.Common.Localization.MandantSettingStrings;
using UserSettingStrings = ELNOVAN.Common.Localization.UserSettingStrings;

namespace ELNOVAN.UI.Management.ViewModels.Mandants
{
    public abstract partial class MandantOverviewListViewModelBase : ManagementViewModelBase
    {
        /// <summary>
        /// Logger named after the declaring type, found by reflection at type initialisation; the
        /// copy and DataPool methods write their progress and failures to it.
        /// </summary>
        static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Fields

        /// <summary>
        /// Total used for paging; the constructor starts it at 50 and derived code is expected to
        /// update it when the list reloads.
        /// </summary>
        int mandantCount;
        /// <summary>
        /// Zero-based or not is decided by the derived reload; the setter only rejects negative
        /// values.
        /// </summary>
        int mandantPageIndex;
        /// <summary>
        /// Copy of the last page index seen by OnPropertyChanged, so a later activation can return
        /// to the same page.
        /// </summary>
        int lastMandantPageIndex;
        /// <summary>
        /// Filled by derived classes; this class only walks it in RefreshMandantList and never
        /// replaces the instance, so bindings to MandantList stay attached.
        /// </summary>
        private readonly ObservableCollection<Mandant> mandantList = new ObservableCollection<Mandant>();
        protected int mandantPageSize;
        string mandantListSearchPattern;
        string lastMandantListSearchPattern;
        int firstPossibleBusinessYear;
        int lastPossibleBusinessYear;
        int selectedBusinessYear;
        /// <summary>
        /// Fixed choices offered for the page size.
        /// </summary>
        private readonly ObservableCollection<int> pageSizeCollection = new ObservableCollection<int> { 10, 20, 50, 100 };
        /// <summary>
        /// Fallback of 20 used when the user has no stored page size; the constructor passes it as
        /// the default to GetUserSetting.
        /// </summary>
        private int lastMandantPageSize = 20;
        bool doNotReloadMandantList;
        Mandant selectedMandant;
        DateTime exportTimestamp;
        bool searchForActiveMandant;
        private ICommand selectMandantCommand;
        private ICloseActionCommand selectedMandantConfirmCommand;
        private LoadMandantDataCommand loadMandantViewCommand;
        bool isActiveMandantList;
        /// <summary>
        /// Read once in the constructor from the user's settings and not refreshed afterwards by
        /// this class.
        /// </summary>
        bool hasLicenseEInventar;

        #endregion

        #region Events

        /// <summary>
        /// Raised by RaiseFinishedActivating with EventArgs.Empty; handlers added here are invoked
        /// on the caller's thread.
        /// </summary>
        public EventHandler FinishedActivating;

        #endregion

        #region .ctor

        /// <summary>
        /// The commands are created first, then the paging defaults and user settings; the
        /// PropertyChanged handler is attached last, so these initial assignments reach no handler
        /// of this class and cause neither a reload nor a saved page size.
        /// </summary>
        public MandantOverviewListViewModelBase(ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
            SelectMandantCommand = new SelectMandantCommand(this);
            SelectedMandantConfirmCommand = new SelectedMandantConfirmCommand(this);
            LoadMandantDataCommand = new LoadMandantDataCommand(this);
            // MandantPageSize starts at 10 here; the stored user choice only goes into
            // LastMandantPageSize below and is not copied into MandantPageSize by this
            // constructor.
            MandantPageSize = 10;
            MandantCount = 50;
            // Read as a boolean user setting keyed by the license type name, with false when the
            // user has no such setting.
            HasLicenseEInventar = SecurityUserCache.Current.User.UserSettings.ToList().GetUserSetting(UserLicenseType.LicenseEInventar.ToString(), false);       // Check if user has licensed E-Inventar
            // The page size the user chose last time, as SaveMandantPageSize stored it.
            LastMandantPageSize = SecurityUserCache.Current.User.UserSettings.ToList().GetUserSetting(UserSettingStrings.MandantPageSize, LastMandantPageSize);
            // From here on every property change on this instance, including those from derived
            // classes, passes through OnPropertyChanged.
            this.PropertyChanged += OnPropertyChanged;
        }

        #endregion

        #region Properties

        public ObservableCollection<Mandant> MandantList
        {
            get { return mandantList; }
        }

        public int MandantCount
        {
            get { return this.mandantCount; }
            set { this.Set(() => this.MandantCount, ref this.mandantCount, value); }
        }

        /// <summary>
        /// Changing the page index triggers a reload through OnPropertyChanged.
        /// </summary>
        public int MandantPageIndex
        {
            get { return this.mandantPageIndex; }
            set
            {
                // A negative value is dropped without a notification, so the index stays where it
                // was; for example, stepping back from page 0 to -1 leaves it at 0.
                if (value >= 0)
                {
                    this.Set(() => this.MandantPageIndex, ref this.mandantPageIndex, value);
                }
            }
        }

        public int LastMandantPageIndex
        {
            get { return this.lastMandantPageIndex; }
            set { this.Set(() => this.LastMandantPageIndex, ref this.lastMandantPageIndex, value); }
        }

        public ObservableCollection<int> PageSizeList
        {
            get { return pageSizeCollection; }
        }

        /// <summary>
        /// Changing this both reloads the list and saves the value for the user, as
        /// OnPropertyChanged arranges.
        /// </summary>
        public int MandantPageSize
        {
            get { return this.mandantPageSize; }
            set { this.Set(() => this.MandantPageSize, ref this.mandantPageSize, value); }
        }

        public int LastMandantPageSize
        {
            get { return this.lastMandantPageSize; }
            set { this.Set(() => this.LastMandantPageSize, ref this.lastMandantPageSize, value); }
        }

        /// <summary>
        /// Each change reloads the list, so a bound text box updating per keystroke causes one
        /// ReloadMandantData call per keystroke.
        /// </summary>
        public string MandantListSearchPattern
        {
            get { return this.mandantListSearchPattern; }
            set { this.Set(() => this.MandantListSearchPattern, ref this.mandantListSearchPattern, value); }
        }

        public string LastMandantListSearchPattern
        {
            get { return this.lastMandantListSearchPattern; }
            set { this.Set(() => this.LastMandantListSearchPattern, ref this.lastMandantListSearchPattern, value); }
        }

        public int FirstPossibleBusinessYear
        {
            get { return this.firstPossibleBusinessYear; }
            set { this.Set(() => this.FirstPossibleBusinessYear, ref this.firstPossibleBusinessYear, value); }
        }

        public int LastPossibleBusinessYear
        {
            get { return this.lastPossibleBusinessYear; }
            set { this.Set(() => this.LastPossibleBusinessYear, ref this.lastPossibleBusinessYear, value); }
        }

        public int SelectedBusinessYear
        {
            get { return this.selectedBusinessYear; }
            set { this.Set(() => this.SelectedBusinessYear, ref this.selectedBusinessYear, value); }
        }

        public Mandant SelectedMandant
        {
            get { return this.selectedMandant; }
            set { this.Set(() => this.SelectedMandant, ref this.selectedMandant, value); }
        }

        public DateTime ExportTimestamp
        {
            get { return this.exportTimestamp; }
            set { this.Set(() => this.ExportTimestamp, ref this.exportTimestamp, value); }
        }

        /// <summary>
        /// Only code in this assembly can set it; nothing in this class reads it.
        /// </summary>
        public bool SearchForActiveMandant
        {
            get { return this.searchForActiveMandant; }
            internal set { this.Set(() => this.SearchForActiveMandant, ref this.searchForActiveMandant, value); }
        }

        /// <summary>
        /// Derived from SelectedMandant and the cache with no field of its own, so
        /// OnPropertyChanged raises its change notice by hand when the selection changes. False
        /// when nothing is selected or no user is cached.
        /// </summary>
        public bool IsSameMandant
        {
            get
            {
                return this.SelectedMandant != null
                       && SecurityUserCache.Current != null
                       && this.SelectedMandant.MandantID == SecurityUserCache.Current.CurrentMandantID;
            }
        }

        /// <summary>
        /// Import and export share the same rule: shown only to a cached user with Administrator or
        /// MandantAdministrator access.
        /// </summary>
        public bool IsMenuImportMandantVisible
        {
            get
            {
                return SecurityUserCache.Current != null && SecurityUserCache.Current.CheckAccess(Role.Administrator, Role.MandantAdministrator);
            }
        }

        public bool IsMenuExportMandantVisible
        {
            get
            {
                return SecurityUserCache.Current != null && SecurityUserCache.Current.CheckAccess(Role.Administrator, Role.MandantAdministrator);
            }
        }

        /// <summary>
        /// A new Management object is created on every read. Administrator or Support access is
        /// enough; otherwise the user needs AgriProSetup access and the installation must be an
        /// Office installation that GetNewInstallation reports as new. Because of short-circuiting,
        /// the two Management calls only run when the user has neither Administrator nor Support
        /// access.
        /// </summary>
        public bool IsMenuNewMandantVisible
        {
            get
            {
                var management = new CP.Management.Management();
                return
                    SecurityUserCache.Current != null &&
                       (SecurityUserCache.Current.CheckAccess(Role.Administrator) ||
                        SecurityUserCache.Current.CheckAccess(Role.Support) ||
                        (management.GetInstallationType() == InstallationType.Office &&
                        management.GetNewInstallation(SecurityUserCache.InstallationType) &&
                        SecurityUserCache.Current.CheckAccess(Role.AgriProSetup)));
            }
        }

        public bool IsActiveMandantList
        {
            get { return this.isActiveMandantList; }
            // Only derived classes set this, to say which kind of list they show.
            protected set { this.Set(() => this.IsActiveMandantList, ref this.isActiveMandantList, value); }
        }

        public bool HasLicenseEInventar
        {
            get { return this.hasLicenseEInventar; }
            set { this.Set(() => this.HasLicenseEInventar, ref this.hasLicenseEInventar, value); }
        }

        /// <summary>
        /// The three command properties are assigned once in the constructor and have private
        /// setters.
        /// </summary>
        public ICommand SelectMandantCommand
        {
            get { return this.selectMandantCommand; }
            private set { this.Set(() => this.SelectMandantCommand, ref this.selectMandantCommand, value); }
        }

        public ICloseActionCommand SelectedMandantConfirmCommand
        {
            get { return this.selectedMandantConfirmCommand; }
            private set { this.Set(() => this.SelectedMandantConfirmCommand, ref selectedMandantConfirmCommand, value); }
        }

        public LoadMandantDataCommand LoadMandantDataCommand
        {
            get { return this.loadMandantViewCommand; }
            private set { this.Set(() => this.LoadMandantDataCommand, ref this.loadMandantViewCommand, value); }
        }

        public bool DoNotReloadMandantList
        {
            get { return this.doNotReloadMandantList; }
            set { this.Set(() => this.DoNotReloadMandantList, ref this.doNotReloadMandantList, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called by OnPropertyChanged after a page, page size or search change and by
        /// CopyMandantAsync after a copy, so the derived implementation must read MandantPageIndex,
        /// MandantPageSize and MandantListSearchPattern itself.
        /// </summary>
        public abstract void ReloadMandantData();

        /// <summary>
        /// Does not reload anything; it asks each listed Mandant to raise its ID change notice, so
        /// bindings on the existing items are re-evaluated.
        /// </summary>
        public void RefreshMandantList()
        {
            foreach (Mandant mandant in this.MandantList)
            {
                mandant.RaiseMandantIdChanged();
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Async void wrapper so RelayCommand can take it as an Action; the parameter is ignored,
        /// and CopyMandantAsync catches its own exceptions.
        /// </summary>
        private async void CopyMandant(object parameter)
        {
            await CopyMandantAsync();
        }

        /// <summary>
        /// Same wrapper shape as CopyMandant: the parameter is ignored and OneClickToDatapoolAsync
        /// handles its own exceptions and busy state.
        /// </summary>
        private async void OneClickToDatapool(object parameter)
        {
            await OneClickToDatapoolAsync();
        }

        #endregion

        #region Helper

        /// <summary>
        /// Runs as DoWork of a BackgroundWorker started by OnPropertyChanged, so it runs off the UI
        /// thread and reads MandantPageSize when it runs, not when it was queued. The caller has
        /// already checked that SecurityUserCache.Current is set.
        /// </summary>
        private void SaveMandantPageSize(object s, DoWorkEventArgs args)
        {
            var management = new CP.Management.Management();
            var userSettings = new List<UserSetting>();
            // One setting is saved, keyed by UserSettingStrings.MandantPageSize with the size as a
            // string; the constructor reads the same key back into LastMandantPageSize.
            userSettings.Add(new UserSetting { Key = UserSettingStrings.MandantPageSize, Value = this.MandantPageSize.ToString(), UserID = SecurityUserCache.Current.UserID });
            management.SaveUserSettings(userSettings, SecurityUserCache.Current);
        }

        /// <summary>
        /// A new page, page size or search pattern reloads the list (unless DoNotReloadMandantList
        /// is set) and is remembered for the next activation; a new page size is also stored for
        /// the user. A new selection loads the client's users and groups.
        /// </summary>
        private async void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Names are compared through GetPropertyName on expressions, so renaming a property
            // keeps this dispatch working; changes to any other property fall through all branches
            // and do nothing.
            if (e.PropertyName == GetPropertyName(() => this.MandantPageIndex))
            {
                // The last index, size and pattern are copied before the reload so they are kept
                // even if the reload fails.
                this.LastMandantPageIndex = this.MandantPageIndex;
                this.ReloadMandantData();
            }
            else if (e.PropertyName == GetPropertyName(() => this.MandantPageSize))
            {
                this.LastMandantPageSize = this.MandantPageSize;
                if (SecurityUserCache.Current != null)
                {
                    // The save runs on a worker so the settings round trip does not hold up the
                    // reload below; no RunWorkerCompleted handler is attached, so the outcome of
                    // the save is not observed here.
                    var worker = new BackgroundWorker();
                    worker.DoWork += this.SaveMandantPageSize;
                    worker.RunWorkerAsync();
                }
                // The reload runs whether or not a user is cached; only the save depends on
                // SecurityUserCache.Current.
                this.ReloadMandantData();
            }
            else if (e.PropertyName == GetPropertyName(() => this.MandantListSearchPattern))
            {
                this.LastMandantListSearchPattern = this.MandantListSearchPattern;
                this.ReloadMandantData();
            }
            else if (e.PropertyName == GetPropertyName(() => this.SelectedMandant))
            {
                // IsSameMandant is raised before the await, so views and the tools menu logic see
                // the new value while the details are still loading.
                this.OnPropertyChanged(GetPropertyName(() => this.IsSameMandant));
                await this.LoadingDetailsAsync(this.SelectedMandant);
            }
        }

        /// <summary>
        /// Holds exactly the entries this class put into the shared ManagementViewModel.Menu, so
        /// they can be taken out again without touching entries that other code added.
        /// </summary>
        private readonly List<MenuViewModel> mandantToolsMenu = new List<MenuViewModel>();

        /// <summary>
        /// The client tools act on the current client, so they are offered while it is the
        /// selected one: edit, the import and export menus (by role), backup, restore, copy and
        /// one click to DataPool.
        /// </summary>
        internal void UpdateMandantToolsMenu()
        {
            // Removing the previous entries first means repeated calls replace the tools instead
            // of adding them twice.
            this.mandantToolsMenu.ForEach(m => this.ManagementViewModel.Menu.Remove(m));
            this.mandantToolsMenu.Clear();
            // When the selection is not the current Mandant, the menu is left with all tool
            // entries removed.
            if (!this.IsSameMandant)
            {
                return;
            }

            this.mandantToolsMenu.Add(new MenuViewModel(ManagementLocalization.Edit, new SwitchManagementViewCommand(this.ManagementViewModel, MainViewType.EditMandantView)));
            if (this.IsMenuImportMandantVisible)
            {
                var importMenu = new MenuViewModel(ManagementLocalization.Importer, null);
                importMenu.SubItems.Add(new MenuViewModel(ManagementLocalization.MenuImportFromCash, new SelectMandantImportFromCashCommand(this)));
                importMenu.SubItems.Add(new MenuViewModel(ManagementLocalization.MenuRestoreMandant, new SelectMandantRestoreFromFileCommand(this)));
                this.mandantToolsMenu.Add(importMenu);
            }
            if (this.IsMenuExportMandantVisible)
            {
                var exportMenu = new MenuViewModel(ManagementLocalization.ExportToWinBiz, null);
                exportMenu.SubItems.Add(new MenuViewModel(ManagementLocalization.MenuExportWinBiz, new SelectWinBizExportDatabaseCommand(this)));
                exportMenu.SubItems.Add(new MenuViewModel(ManagementLocalization.MenuExportWinBizInventar, new SelectWinBizExportInventarDatabaseCommand(this)));
                exportMenu.SubItems.Add(new MenuViewModel(ManagementLocalization.MenuExportWinBizRepeat, new SelectWinBizExportRepeatDatabaseCommand(this)));
                exportMenu.SubItems.Add(new MenuViewModel(ManagementLocalization.ExportDatesDelete, new SelectExportSerieDateToRemoveDatesCommand(this)));
                exportMenu.SubItems.Add(new MenuViewModel(ManagementLocalization.ExportedAccountEntriesDelete, new SelectExportSerieDateToRemoveAccountEntriesCommand(this)));
                exportMenu.SubItems.Add(new MenuViewModel(ManagementLocalization.MenuBackupMandant, new SelectMandantBackupToFileCommand(this)));
                this.mandantToolsMenu.Add(exportMenu);
            }
            this.mandantToolsMenu.Add(new MenuViewModel(ManagementLocalization.MenuCopyMandant, new RelayCommand(this.CopyMandant)));
            this.mandantToolsMenu.Add(new MenuViewModel(ManagementLocalization.MenuOneClickToDataPool, new RelayCommand(this.OneClickToDatapool)));
            // Entries are added to the shared menu only after the whole list is built, so the menu
            // never shows a partial set.
            this.mandantToolsMenu.ForEach(this.ManagementViewModel.Menu.Add);
        }

        /// <summary>
        /// Does nothing for null. IsLoadingData stays true while both server calls run; users are
        /// fetched first on the thread pool, then groups, and each result is stored on the Mandant
        /// object itself.
        /// </summary>
        public async Task LoadingDetailsAsync(Mandant mandant)
        {
            if (mandant != null)
            {
                mandant.IsLoadingData = true;
                var management = new CP.Management.Management();
                mandant.Users = await Task.Run(() => management.GetUsersByMandant(SecurityUserCache.Current, mandant));

                // A null user list is stored as is and skips the role name mapping.
                if (mandant.Users != null)
                {
                    mandant.Users.ForEach(user =>
                    {
                        // RolesMember is cast to Role and turned into a display name through
                        // RoleHelper.
                        user.RoleMemberName = RoleHelper.GetRoleMemberName((Role)user.RolesMember);
                    });
                }
                mandant.UserGroups = await Task.Run(() => management.GetBelongingUserGroupsByMandant(SecurityUserCache.Current, mandant));
                mandant.IsLoadingData = false;
            }
        }

        internal void RaiseFinishedActivating()
        {
            // Copies the delegate into a local first, so a handler removed between the null check
            // and the call cannot leave a null to invoke.
            var evnt = this.FinishedActivating;
            if (evnt != null)
            {
                evnt(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Flow: mark busy, ask for the new number and description, check the number is unused,
        /// copy, reload and confirm; the finally block clears IsBusy on every path.
        /// </summary>
        private async Task CopyMandantAsync()
        {
            try
            {
                Log.Info("CopyMandantAsync => Started.");

                var management = new CP.Management.Management();

                // IsBusy is set before the dialog opens, so the management view shows busy while
                // the user is still typing in the dialog.
                this.ManagementViewModel.IsBusy = true;

                var result = DialogService.Current.ShowCopyMandantDialog();
                // A null result or a cancelled dialog ends the method without a message; the
                // finally block still clears IsBusy.
                if (result?.Confirmed == true)
                {
                    Log.Info($"{nameof(CopyMandantAsync)} => Dialog confirmed. Mandant number {result.MandantNumber}.");

                    // The number is checked before copying; a number that is already used only
                    // shows a message and copies nothing.
                    if (await management.IsNewMandantNumberAsync(SecurityUserCache.Current, result.MandantNumber))
                    {
                        Log.Info($"{nameof(CopyMandantAsync)} => Mandant number {result.MandantNumber} is new.");

                        await management.CopyMandantAsync(SecurityUserCache.Current, result.MandantNumber, result.MandantDescription, true, true, true, true);

                        // Reload so the new Mandant appears in the list before the success message
                        // is shown.
                        ReloadMandantData();

                        DialogService.Current.Alert(ManagementLocalization.MandantCopiedDescription, ManagementLocalization.MandantCopiedTitle, false);
                    }
                    else
                    {
                        Log.Warn($"{nameof(CopyMandantAsync)} => Mandant number {result.MandantNumber} is NOT new, abort.");

                        DialogService.Current.Alert(String.Format(ManagementLocalization.MandantNumberNotNewDescription, result.MandantNumber), ManagementLocalization.MandantNumberNotNewTitle, false);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are only logged at warning level; no message is shown to the user for
                // them.
                Log.Warn($"CopyMandantAsync => Ended with an exception. Message: {ex.Message}, StackTrace: {ex.StackTrace}");
            }
            finally
            {
                this.ManagementViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Order of work: load settings, show the options dialog, check credentials, validate every
        /// selected step's configuration, then run inventory write, WinBiz send, DaldaRia transfer
        /// and cash export, and show one combined result. Each validation failure shows an alert
        /// and returns early.
        /// </summary>
        private async Task OneClickToDatapoolAsync()
        {
            try
            {
                // IsBusy is set before the settings load, so the whole run, dialog included, shows
                // as busy.
                this.ManagementViewModel.IsBusy = true;

                var management = new CP.Management.Management();

                // Load information
                var mandantSettings = await Task.Run(() => management.GetMandantSettings(SecurityUserCache.Current));
                // Find returns null when the Mandant has no AtePath setting, so mandantSetupPath
                // is null in that case and the dialog is told no database is set.
                string mandantSetupPath = mandantSettings.Find(s => s.Key == MandantSettingStrings.AtePath)?.Value;

                // An empty or whitespace AteShared value on the office, or no office at all, falls
                // back to DefaultAteSharedPath.
                string atSharedPath = !string.IsNullOrWhiteSpace(SecurityUserCache.Current.Office?.AteShared) ?
                        SecurityUserCache.Current.Office.AteShared :
                        DaldaRiaToDataPoolHelper.DefaultAteSharedPath;
                // If the configured or default shared file does not exist, the second default is
                // used without checking that it exists. The file is only checked when SendDaldaRia
                // is selected, against the path the dialog returns.
                if (!File.Exists(atSharedPath))
                {
                    atSharedPath = DaldaRiaToDataPoolHelper.DefaultAteSharedPath2;
                }

                // Check if user has configured oneclick
                var oneClickResult = DialogService.Current.ShowOneClickToDataPoolDialog(true, !string.IsNullOrWhiteSpace(mandantSetupPath), atSharedPath);
                // Without confirmation nothing is checked or sent; the finally block clears the
                // busy state.
                if (oneClickResult.Confirmed)
                {
                    Log.Info($"{"ExportToDatapoolCommand"} => Checking if username and password has been set to export to datapool. Started by {SecurityUserCache.Current.UserName} ({SecurityUserCache.Current.UserName}) for mandant with id {SecurityUserCache.Current.CurrentMandantID}");

                    // Check if username and password is set
                    var userSetting = await Task.Run(() => management.GetUserSettings(SecurityUserCache.Current.UserID));
                    // Find gives null for a missing key, which the check below treats the same as
                    // an empty value.
                    UserSetting usernameSetting = userSetting.Find(u => u.Key == UserSettingStrings.DataPoolUser);
                    UserSetting passwordSetting = userSetting.Find(u => u.Key == UserSettingStrings.DataPoolPassword);

                    // Loaded once whatever steps are chosen; both the SendWinBiz check and the
                    // WriteInventories step read this same setting.
                    MandantSetting winbizPath = await management.GetMandantSettingAsync(SecurityUserCache.Current, MandantSettingStrings.WinBiz9ImportPath);

                    // Both user name and password must be non-empty before any step runs,
                    // including the inventory write to WinBiz; the log records only whether a
                    // password exists, never its value.
                    if (usernameSetting == null || string.IsNullOrEmpty(usernameSetting.Value) || passwordSetting == null || string.IsNullOrEmpty(passwordSetting.Value))
                    {
                        Log.Warn($"ExportToDatapoolCommand => Username and/or password has not been set. Username: {usernameSetting?.Value}, Password set: {!string.IsNullOrEmpty(passwordSetting?.Value)}");

                        DialogService.Current.Alert(CommonLocalization.DataPoolUserNotSet, CommonLocalization.DataPoolUserNotSetTitle, false);

                        this.ManagementViewModel.IsBusy = false;
                        return;
                    }

                    // Stays null unless SendWinBiz is chosen; it carries the WinBiz data from the
                    // read here to the send step further down.
                    WinBizDataPoolEntity winBizEntity = null;
                    // Every configuration check, whether WinBiz path, WinBiz mandant, DaldaRia
                    // database or AT shared file, runs before the first write or send below. A bad
                    // setting therefore aborts the whole run before any data leaves the client.
                    if (oneClickResult.SendWinBiz)
                    {
                        // Covers both a missing setting and an empty value.
                        if (string.IsNullOrEmpty(winbizPath?.Value))
                        {
                            Log.Warn($"{nameof(OneClickToDatapoolAsync)} => The mandant {SecurityUserCache.Current.CurrentMandantID} doesn't have a winbiz path. The user needs to set the path first.");

                            DialogService.Current.Alert(CommonLocalization.MissingWinBizPath, CommonLocalization.MissingWinBizPathTitle, false);

                            this.ManagementViewModel.IsBusy = false;
                            return;
                        }

                        var winBizPath = winbizPath.Value;

                        // Check if a year has been added to the path, that it is removed
                        if (Int32.TryParse(new DirectoryInfo(winBizPath).Name, out int year)
                            && year > 2000
                            && year < DateTime.Now.Year + 3)
                        {
                            // GetParent is given the raw setting value, which is the same string
                            // as winBizPath at this point. A last folder whose name parses as an
                            // integer Y with 2000 < Y < current year + 3 is dropped, while a name
                            // that is not a number keeps the path unchanged.
                            winBizPath = Directory.GetParent(winbizPath.Value).FullName;
                        }

                        // Only an explicit Successful == false aborts; a null check result lets
                        // the run continue.
                        var winBizCheck = await WinBizToDataPoolHelper.CanSendWinBizToDataPoolAsync(winBizPath, SecurityUserCache.Current.CurrentYear);
                        if (winBizCheck?.Successful == false)
                        {
                            Log.Warn($"{nameof(OneClickToDatapoolAsync)} => The mandant {SecurityUserCache.Current.CurrentMandantID} has a wrong winbiz configuration. Check the directory {winBizPath} in the year {SecurityUserCache.Current.CurrentYear}.");

                            DialogService.Current.Alert(string.Format(CommonLocalization.WrongWinBizPath, winBizPath, SecurityUserCache.Current.CurrentYear), CommonLocalization.WrongWinBizPathTitle, false);
                            this.ManagementViewModel.IsBusy = false;
                            return;
                        }

                        // BusyContentName sets the text shown while busy, and each step below sets
                        // its own text before it starts.
                        this.ManagementViewModel.BusyContentName = CommonLocalization.OneClickToDataPoolReadWinBiz;

                        // The WinBiz data is read now, during validation, and held until the send
                        // step further down.
                        winBizEntity = await WinBizToDataPoolHelper.GetWinBizDataAsync(winBizPath, SecurityUserCache.Current.CurrentYear);


                        // The WinBiz data must carry the same Mandant number as the current
                        // Mandant, so data belonging to another Mandant is not sent in its name.
                        if (winBizEntity?.MandantNumber != SecurityUserCache.Current.CurrentMandant?.MandantNumber)
                        {
                            DialogService.Current.Alert(string.Format(CommonLocalization.WrongWinBizMandant, SecurityUserCache.Current?.CurrentMandant.MandantNumber, winBizEntity.MandantNumber), CommonLocalization.WrongWinBizMandantTitle, false);
                            this.ManagementViewModel.IsBusy = false;
                            return;
                        }

                        winBizPath = null;
                    }

                    if (oneClickResult.SendDaldaRia)
                    {
                        // DaldaRia needs a configured setup database, that file on disk, and the
                        // AT shared file chosen in the dialog.
                        if (string.IsNullOrWhiteSpace(mandantSetupPath))
                        {
                            DialogService.Current.Alert(CommonLocalization.OneClickToDataPoolAteDatabaseNotSet, CommonLocalization.OneClickToDataPoolAteDatabaseNotSetTitle, false);

                            this.ManagementViewModel.IsBusy = false;
                            return;
                        }

                        if (!File.Exists(mandantSetupPath))
                        {
                            DialogService.Current.Alert(string.Format(CommonLocalization.OneClickToDataPoolAteDatabaseNotExists, mandantSetupPath), CommonLocalization.OneClickToDataPoolAteDatabaseNotExistsTitle, false);

                            this.ManagementViewModel.IsBusy = false;
                            return;
                        }

                        // From here on the path returned by the dialog is used, for this check and
                        // for the transfer, not the atSharedPath worked out before the dialog.
                        string atAtStepExportPath = oneClickResult.AteSharedPath;
                        if (!File.Exists(atAtStepExportPath))
                        {
                            DialogService.Current.Alert(string.Format(CommonLocalization.OneClickToDataPoolAtSharedNotExists, atAtStepExportPath), CommonLocalization.OneClickToDataPoolAtSharedNotExistsTitle, false);

                            this.ManagementViewModel.IsBusy = false;
                            return;
                        }
                    }

                    // One Betriebsdaten instance serves both the inventory read and the cash book
                    // export.
                    var curBetrDataMgmt = new CP.Betriebsdaten.Betriebsdaten();
                    WriteInventoriesResult writeInventoriesToWinBizResult = null;
                    WinBizDataPoolResult sendWinBizResult = null;
                    DataPoolExportResult resultCp = null;
                    // -1 marks "DaldaRia step not run" and is passed to the result dialog as it is
                    // when SendDaldaRia is off.
                    int transferRes = -1;
                    if (oneClickResult.WriteInventories)
                    {
                        this.ManagementViewModel.BusyContentName = CommonLocalization.OneClickToDataPoolWriteInventoriesToWinBiz;

                        // The path checks are repeated here because WriteInventories can be chosen
                        // without SendWinBiz, in which case the checks above did not run.
                        if (string.IsNullOrEmpty(winbizPath?.Value))
                        {
                            Log.Warn($"{nameof(OneClickToDatapoolAsync)} => The mandant {SecurityUserCache.Current.CurrentMandantID} doesn't have a winbiz path. The user needs to set the path first.");

                            DialogService.Current.Alert(CommonLocalization.MissingWinBizPath, CommonLocalization.MissingWinBizPathTitle, false);

                            this.ManagementViewModel.IsBusy = false;
                            return;
                        }

                        var winBizPath = winbizPath.Value;

                        // Check if a year has been added to the path, that it is removed
                        if (Int32.TryParse(new DirectoryInfo(winBizPath).Name, out int year)
                            && year > 2000
                            && year < DateTime.Now.Year + 3)
                        {
                            // Same year folder stripping as in the SendWinBiz block: a trailing
                            // folder whose numeric name lies between 2000 and current year + 3,
                            // both bounds excluded, is removed.
                            winBizPath = Directory.GetParent(winbizPath.Value).FullName;
                        }

                        var winBizCheck = await WinBizToDataPoolHelper.CanSendWinBizToDataPoolAsync(winBizPath, SecurityUserCache.Current.CurrentYear);
                        if (winBizCheck?.Successful == false)
                        {
                            Log.Warn($"{nameof(OneClickToDatapoolAsync)} => The mandant {SecurityUserCache.Current.CurrentMandantID} has a wrong winbiz configuration. Check the directory {winBizPath} in the year {SecurityUserCache.Current.CurrentYear}.");

                            DialogService.Current.Alert(string.Format(CommonLocalization.WrongWinBizPath, winBizPath, SecurityUserCache.Current.CurrentYear), CommonLocalization.WrongWinBizPathTitle, false);
                            this.ManagementViewModel.IsBusy = false;
                            return;
                        }

                        // Only inventories of class Plant for the current year are written to
                        // WinBiz.
                        var allInventories = await curBetrDataMgmt.GetAllInventarAsync(SecurityUserCache.Current, InventoryClass.Plant, SecurityUserCache.Current.CurrentYear);
                        List<Inventar> inventories = allInventories;

                        // The AT property cache is loaded before the write because
                        // AtSharedCache.AtEigenschafts is passed to it.
                        await AtSharedCache.LoadAtEigenschaftAsync();

                        // The write also gets the office and the Mandant's ShowCostUnit flag and
                        // number from the cache; its result is kept for the combined result
                        // dialog.
                        writeInventoriesToWinBizResult = await WinBizToDataPoolHelper.WriteInventoriesToWinBizAsync(winBizPath,
                                                                                                                SecurityUserCache.Current.CurrentYear,
                                                                                                                inventories,
                                                                                                                SecurityUserCache.Current.Office,
                                                                                                                AtSharedCache.AtEigenschafts,
                                                                                                                SecurityUserCache.Current.CurrentMandant.ShowCostUnit,
                                                                                                                SecurityUserCache.Current.CurrentMandant.MandantNumber); 

                        winBizPath = null;
                        inventories = null;
                    }

                    if (oneClickResult.SendWinBiz)
                    {
                        this.ManagementViewModel.BusyContentName = CommonLocalization.OneClickToDataPoolSendWinBiz;

                        // Sends the entity read and number-checked in the validation block above.
                        sendWinBizResult = await management.SendWinBizDataToDataPoolAsync(SecurityUserCache.Current, winBizEntity);
                    }

                    if (oneClickResult.SendDaldaRia)
                    {
                        this.ManagementViewModel.BusyContentName = CommonLocalization.OneClickToDataPoolSendDaldaRia;
                        // Called without await, so this method waits for the transfer directly. A
                        // missing Mandant or office number becomes 0, and the language argument is
                        // 0 when the Mandant's Sprache contains "de" and 1 otherwise, including
                        // when Sprache is missing. The credentials checked earlier are passed
                        // through here.
                        transferRes = DaldaRiaToDataPoolHelper.SendDaldaRiaToDataPool(SecurityUserCache.Current?.CurrentMandant?.MandantNumber ?? 0,
                                                                                      SecurityUserCache.Current?.Office?.OfficeNumber ?? 0,
                                                                                      SecurityUserCache.Current.CurrentYear,
                                                                                      SecurityUserCache.Current?.CurrentMandant?.Sprache?.Contains("de") == true ? 0 : 1,
                                                                                      mandantSetupPath,
                                                                                      oneClickResult.AteSharedPath,
                                                                                      usernameSetting.Value,
                                                                                      passwordSetting.Value);
                    }

                    if (oneClickResult.SendCash)
                    {
                        this.ManagementViewModel.BusyContentName = CommonLocalization.OneClickToDataPoolSendCash;

                        Log.Info($"ExportToDatapoolCommand => Started by {SecurityUserCache.Current.UserName} ({SecurityUserCache.Current.UserName}) for mandant with id {SecurityUserCache.Current.CurrentMandantID}");
                        // The cash book export runs last, after the inventory write, WinBiz send
                        // and DaldaRia transfer.
                        resultCp = await curBetrDataMgmt.ExportToDataPoolAsync(SecurityUserCache.Current);

                        Log.Info($"ExportToDatapoolCommand => Finished by {SecurityUserCache.Current.UserName} ({SecurityUserCache.Current.UserName}) for mandant with id {SecurityUserCache.Current.CurrentMandantID}. Successful: {resultCp?.Successful}");
                    }

                    // The result dialog gets one flag and one result per step. A result stays
                    // null, or -1 for DaldaRia, when its step was not selected.
                    DialogService.Current.ShowExportToDataPoolResult(oneClickResult.SendCash, resultCp, oneClickResult.WriteInventories, writeInventoriesToWinBizResult, oneClickResult.SendWinBiz, sendWinBizResult, oneClickResult.SendDaldaRia, transferRes);

                    // Reset busy flags
                    this.ManagementViewModel.IsBusy = false;

                    // Release memory
                    usernameSetting = null;
                    passwordSetting = null;
                    winbizPath = null;
                    winBizEntity = null;
                    curBetrDataMgmt = null;
                    writeInventoriesToWinBizResult = null;
                    sendWinBizResult = null;
                    resultCp = null;
                }

                // Release memory
                oneClickResult = null;
                mandantSetupPath = null;
                atSharedPath = null;
            }
            catch (Exception ex)
            {
                // Any exception from any step ends here with one generic alert; since the result
                // dialog only comes after every step, results of steps that already finished are
                // not shown.
                Log.Warn($"OneClickToDatapoolAsync => Exception occured while transmitting data to datapool. Message: {ex.Message}, StackTrace: {ex.StackTrace}");

                DialogService.Current.Alert(CommonLocalization.OneClickToDataPoolUnknownError, CommonLocalization.OneClickToDataPoolUnknownErrorTitle, false);
            }
            finally
            {
                // Runs after early returns as well, so the busy text and flag are cleared however
                // the method ends.
                this.ManagementViewModel.BusyContentName = string.Empty;
                this.ManagementViewModel.IsBusy = false;
            }
        }

        #endregion
    }
}
