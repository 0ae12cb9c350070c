/*
 * Each test builds a ManagementViewModel for a chosen role with NewManagementViewModel, which
 * replaces the session user and uses a fresh Unity container. It then drives a screen by setting
 * MainView or a selection, and runs either a menu entry or a command. Background commands are run
 * on the test thread: ExecuteAsync fills a DoWorkEventArgs, and its Result is handed to
 * ExecuteAsyncCompleted, the same way the worker would hand it on. Loads that start on their own
 * are awaited by polling with Until. Results are read from FakeManagement's static fields and from
 * SecurityUserCache.Current.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Commands.Mandants;
using ELNOVAN.UI.Management.Commands.Offices;
using ELNOVAN.UI.Management.Model;
using ELNOVAN.UI.Management.ViewModels;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using Unity;
using Xunit;
using Texts = ELNOVAN.UI.Management.Localization.ManagementLocalization;

namespace ELNOVAN.UI.Management.Tests
{
    /// <summary>
    /// The administration area as the module starts it: ManagementViewModel with its side menu, the screens MainView
    /// switches to, and their menus. The session user is static, so these tests share the collection of the report
    /// tests and run one after the other.
    /// </summary>
    [Collection("report data")]
    public class ManagementViewModelTests
    {
        /// <summary>
        /// The expected string lists the top-level MainViewType values in order. An entry with
        /// sub-items is followed by their types in parentheses, so for Owner the first None entry
        /// holds six reporting screens and the two final None entries hold none. SimpleUser gets a
        /// single entry.
        /// </summary>
        [Theory]
        [InlineData(Role.Owner, "OfficesOverviewList UsersOverviewList UserGroupsOverview MandantOverviewList UserAlarmsOverview None(OfficesOverviewReporting UsersOverviewReporting MandantsOverviewReporting AppsUsagesReporting TreuhandstelleAppsUsageInvoiceReporting ManagementOverviewReporting) None None")]
        [InlineData(Role.Agency, "OfficesOverviewList UsersOverviewList UserGroupsOverview MandantOverviewList UserAlarmsOverview TransitoryPostingsOverview None(UsersOverviewReporting MandantsOverviewReporting AppsUsagesReporting)")]
        [InlineData(Role.SimpleUser, "MandantOverviewList")]
        public void SideMenu_OffersTheEntriesOfTheUsersRole(Role role, string expected)
        {
            var items = NewManagementViewModel(role).SideMenuViewModel.SideMenuItems;

            // Builds the string described above: top-level types separated by spaces, with
            // sub-item types in parentheses only when there are any.
            Assert.Equal(expected, string.Join(" ", items.Select(i => i.MainViewType + (i.SubItems.Count > 0
                ? "(" + string.Join(" ", i.SubItems.Cast<ManagementSideMenuItem>().Select(s => s.MainViewType)) + ")"
                : string.Empty))));
        }

        [Fact]
        public void UserAlarms_ListsTheAlarmsAndEditsTheSelectedOne()
        {
            // Both display data arrays are non-null, one byte long, so the edit screen has data
            // for the German document source it is expected to build.
            var alarm = new UserAlarm { DisplayDataGerman = new byte[1], DisplayDataFrench = new byte[1] };
            // The list is replaced and not cleared, because the field is static and shared with
            // other tests.
            FakeManagement.UserAlarms = new List<UserAlarm> { new UserAlarm(), alarm };
            var vm = NewManagementViewModel(Role.Owner);

            vm.MainView = MainViewType.UserAlarmsOverview;
            vm.UserAlarmsOverviewViewModel.CurrentUserAlarm = alarm;
            // Two entries can only come from a call with onlyActiveAlarms set to false, since the
            // fake answers an empty list otherwise.
            Assert.Equal(2, vm.UserAlarmsOverviewViewModel.UserAlarmsList.Count);
            // Run needs exactly one menu entry with this header; it throws if there is none or
            // more than one.
            Run(vm.Menu, ELNOVAN.UI.Management.Localization.ManagementLocalization.Edit);

            Assert.Equal(MainViewType.EditUserAlarm, vm.MainView);
            Assert.Same(alarm, vm.EditUserAlarmViewModel.UserAlarm);
            Assert.NotNull(vm.EditUserAlarmViewModel.DocumentSourceGermanFile);
        }

        [Fact]
        public void TransitoryPostings_ListsTheTemplatesAndEditsTheSelectedOne()
        {
            var template = new TransitoryPostingsTemplate { Name = "B" };
            // Template "B" is the second of two, so the edit screen must receive the selected
            // template and not the first one.
            FakeManagement.Templates = new List<TransitoryPostingsTemplate> { new TransitoryPostingsTemplate { Name = "A" }, template };
            var vm = NewManagementViewModel(Role.Agency);

            vm.MainView = MainViewType.TransitoryPostingsOverview;
            vm.TransitoryPostingsOverviewViewModel.CurrentTemplate = template;
            Run(vm.Menu, ELNOVAN.UI.Management.Localization.ManagementLocalization.Edit);

            Assert.Equal(MainViewType.TransitoryPostingsEdit, vm.MainView);
            Assert.Same(template, vm.TransitoryPostingsEditViewModel.TransitoryPostingsTemplate);
            // Leaving the overview takes its entries out of the menu: the edit screen has Save and Cancel.
            Assert.Equal(2, vm.Menu.Count);
        }

        [Fact]
        public void MandantList_LoadsThePageOfTheCurrentClientWithSearchAndRoleFilter()
        {
            var vm = NewManagementViewModel(Role.Administrator);
            var list = vm.MandantOverviewListViewModel.ActiveMandantOverviewListViewModel;
            list.DoNotReloadMandantList = true;
            vm.MandantOverviewListViewModel.SelectedRole = new RoleViewModel { Role = Role.ProfiUser, RoleName = "profi" };
            list.MandantListSearchPattern = "Hof";
            list.SearchForActiveMandant = true;

            // Run with argument false: the load runs on this thread, then its result goes to the
            // completion step, as a worker would pass it.
            var work = new DoWorkEventArgs(false);
            list.LoadMandantDataCommand.ExecuteAsync(false, work);
            list.LoadMandantDataCommand.ExecuteAsyncCompleted(false, new RunWorkerCompletedEventArgs(work.Result, null, false));

            // Expected query: not deleted, the search text "Hof", page size 10, page index 2 (the
            // fixed answer of GetMandantPageIndex), and the role chosen in the overview.
            Assert.Equal((false, "Hof", 10, 2, (Role?)Role.ProfiUser), FakeManagement.LastMandantQuery);
            Assert.Equal(2, list.MandantList.Count);
            // 25 comes from GetMandantCount and not from the two entries loaded.
            Assert.Equal(25, list.MandantCount);
            // The page the server found is shown, and it is the page the list opens on next time.
            Assert.Equal(2, list.MandantPageIndex);
            Assert.Equal(2, list.LastMandantPageIndex);
        }

        [Fact]
        public void MandantList_AFailedLoadEndsTheBusyStateAndKeepsTheList()
        {
            var vm = NewManagementViewModel(Role.Administrator);
            var list = vm.MandantOverviewListViewModel.ActiveMandantOverviewListViewModel;
            var mandant = new Mandant();
            list.MandantList.Add(mandant);
            // Only BeforeExecute runs, then completion with a TimeoutException as the error and a
            // null result, so there is no load result to replace the list with.
            list.LoadMandantDataCommand.BeforeExecute(false);

            list.LoadMandantDataCommand.ExecuteAsyncCompleted(false, new RunWorkerCompletedEventArgs(null, new TimeoutException(), false));

            Assert.False(vm.IsBusy);
            Assert.Same(mandant, list.MandantList.Single());
        }

        [Theory]
        [InlineData(Role.Owner, true)]
        [InlineData(Role.Administrator, false)]
        public void MandantList_OffersEachRoleBelowTheUsersOnceWithItsName(Role role, bool agencyOffered)
        {
            var list = NewManagementViewModel(role).MandantOverviewListViewModel;
            // LoadRoles is private and is called through reflection, so renaming it breaks this
            // test at run time and not at compile time.
            typeof(MandantOverviewListViewModel).GetMethod("LoadRoles", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, null);

            // The first entry is skipped and exempt from the uniqueness and name checks below.
            var roles = list.AllRoles.Skip(1).ToList();
            // Comparing the roles with their Distinct sequence checks that there are no duplicates
            // while keeping their order.
            Assert.Equal(roles.Select(r => r.Role).Distinct(), roles.Select(r => r.Role));
            Assert.All(roles, r => Assert.False(string.IsNullOrEmpty(r.RoleName)));
            // Owner is offered Agency, Administrator is not.
            Assert.Equal(agencyOffered, roles.Any(r => r.Role == Role.Agency));
        }

        [Fact]
        public void SelectedMandantConfirm_MakesClientAndYearCurrentOffersItsToolsAndClosesTheDialog()
        {
            var vm = NewManagementViewModel(Role.SimpleUser);
            var list = vm.MandantOverviewListViewModel.ActiveMandantOverviewListViewModel;
            // The test expects the accounting period to start on the start date's day and month in
            // the selected year: 1 Jan 2020 with year 2023 gives 1 Jan 2023.
            var mandant = new Mandant { MandantID = Guid.NewGuid(), OfficeID = Guid.NewGuid(), StartFinancialYear = new DateTime(2020, 1, 1) };
            list.SelectedMandant = mandant;
            list.SelectedBusinessYear = 2023;
            bool closed = false;
            var command = (SelectedMandantConfirmCommand)list.SelectedMandantConfirmCommand;
            // CloseAction is replaced so the test can see that the dialog was closed.
            command.CloseAction = () => closed = true;

            var work = new DoWorkEventArgs(null);
            command.ExecuteAsync(null, work);
            command.ExecuteAsyncCompleted(null, new RunWorkerCompletedEventArgs(work.Result, null, false));

            Assert.Same(mandant, SecurityUserCache.Current.CurrentMandant);
            Assert.Equal(2023, SecurityUserCache.Current.CurrentYear);
            Assert.Equal(new DateTime(2023, 1, 1), SecurityUserCache.Current.CurrentAccountingDateBegin);
            Assert.Equal(mandant.OfficeID, SecurityUserCache.Current.Office.OfficeID);
            // 42 is the fixed answer of FakeAccounting.CountNominalAccounts.
            Assert.Equal(42, SecurityUserCache.Current.AccountCount);
            Assert.Contains(vm.Menu, m => m.Header == Texts.Edit);
            Assert.True(closed);
        }

        [Fact]
        public async Task MandantSave_StoresANewClientWithItsUsersAndSettingsAndMakesItCurrentAndTheNextStartsAnew()
        {
            var vm = NewManagementViewModel(Role.Administrator);
            var edit = vm.CreateMandantViewModel;
            var user = new User { UserName = "u" };
            edit.EditMandant = new Mandant { MandantNumber = 7, Description = "Hof", Sprache = "de-CH" };
            edit.SelectedUsers.Add(user);
            edit.AtePath = "ate";
            // Set to 5 beforehand, so the later check for 0 shows the save reset it.
            SecurityUserCache.Current.AccountCount = 5;

            await edit.SaveMandantCommand.ExecuteAsync(null);

            Assert.Same(user, FakeManagement.SavedMandant.Users.Single());
            // The setting must carry the ID the fake gave the mandant during the save.
            Assert.Contains(FakeManagement.SavedMandantSettings, s => s.Key == MandantSettingStrings.AtePath && s.Value == "ate" && s.MandantID == FakeManagement.SavedMandant.MandantID);
            // An empty path is not stored, so it does not overwrite one stored before.
            Assert.DoesNotContain(FakeManagement.SavedMandantSettings, s => s.Key == MandantSettingStrings.WinBiz9ImportPath);
            Assert.Same(FakeManagement.SavedMandant, SecurityUserCache.Current.CurrentMandant);
            Assert.Equal(0, SecurityUserCache.Current.AccountCount);
            Assert.Equal(MainViewType.MandantOverviewList, vm.MainView);

            // The next new client starts without these settings, and the main view follows busy (once the client list
            // has loaded, so busy changes).
            await Until(() => !vm.IsBusy);
            var raised = new List<string>();
            // The load goes on raising changes on a worker thread while the list is read.
            vm.PropertyChanged += (s, e) => { lock (raised) raised.Add(e.PropertyName); };
            // Not awaited, so the checks below run while the activation may still be loading; the
            // last Until lets it finish before the test ends.
            edit.ActivateAsync();
            Assert.Null(edit.AtePath);
            lock (raised) Assert.Contains(nameof(vm.IsMainViewVisible), raised);
            await Until(() => !vm.IsBusy);
        }

        [Fact]
        public async Task OfficeAndUserGroupLists_FollowTheSelection()
        {
            // Combined role flags give the session both the Owner and the Agency entries.
            var vm = NewManagementViewModel(Role.Owner | Role.Agency);
            var office = new Office { OfficeID = Guid.NewGuid() };
            vm.OfficesOverviewListViewModel.CurrentOffice = new Office { OfficeID = Guid.NewGuid() };
            // Two offices are selected in turn, so the import command must follow the change and
            // not keep the first office.
            vm.OfficesOverviewListViewModel.CurrentOffice = office;
            // The scheme import goes to the office selected last.
            var import = vm.Menu.Single(m => m.Header == Texts.ImportUmkontierungsschemaMenu).SubItems[0].Command;
            // Reads ImportCommand's private field officeId through reflection; renaming that field
            // breaks this test at run time.
            Assert.Equal(office.OfficeID, typeof(ImportCommand).GetField("officeId", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(import));

            var groups = vm.UserGroupsOverviewViewModel;
            await groups.ActivateAsync();
            var group = new UserGroup();
            // The same two-step selection as for offices, after which the members of the second
            // group are loaded in the background.
            groups.CurrentUserGroup = new UserGroup();
            groups.CurrentUserGroup = group;
            await Until(() => !group.IsLoadingData);

            // The menu must hold exactly these three entries in this order.
            Assert.Equal(new[] { Texts.New, Texts.Edit, Texts.Delete }, vm.Menu.Select(m => m.Header));
            Assert.Equal("member", group.Users.Single().UserName);
            Assert.Single(group.Mandants);
        }

        [Fact]
        public async Task UserGroupDelete_AFailingServerShowsTheErrorAndEndsTheBusyState()
        {
            var vm = NewManagementViewModel(Role.Owner);
            var dialogs = new WinBizImportTests.DialogProxy();
            // DialogService.Current is set to the proxy's transparent proxy, and the test then
            // reads the names collected in its Calls.
            DialogService.Current = (IDialogService)dialogs.GetTransparentProxy();
            var groups = vm.UserGroupsOverviewViewModel;
            await groups.ActivateAsync();
            var group = new UserGroup();
            groups.CurrentUserGroup = group;
            await Until(() => !group.IsLoadingData);

            // Delete reaches FakeManagement.RemoveUserGroup, which always throws TimeoutException.
            Run(vm.Menu, Texts.Delete);
            await Until(() => !vm.IsBusy);

            Assert.Contains(nameof(IDialogService.Alert), dialogs.Calls);
            Assert.False(vm.IsBusy);
        }

        [Fact]
        public async Task UserGroupSelection_AFailingServerShowsTheErrorAndEndsTheLoading()
        {
            var vm = NewManagementViewModel(Role.Owner);
            var dialogs = new WinBizImportTests.DialogProxy();
            DialogService.Current = (IDialogService)dialogs.GetTransparentProxy();
            var groups = vm.UserGroupsOverviewViewModel;
            await groups.ActivateAsync();
            var group = new UserGroup();
            // Set before the selection, so loading the members throws. The finally block clears it
            // even if the wait fails, because the field is static.
            FakeManagement.UserGroupMembersError = new TimeoutException();
            try
            {
                groups.CurrentUserGroup = group;
                await Until(() => !group.IsLoadingData);
            }
            finally
            {
                FakeManagement.UserGroupMembersError = null;
            }

            Assert.False(group.IsLoadingData);
            Assert.Contains(nameof(IDialogService.Alert), dialogs.Calls);
        }

        [Fact]
        public void UserSave_StoresTheUserWithRoleAndGroupsAndItsSettings()
        {
            var vm = NewManagementViewModel(Role.Administrator);
            SecurityUserCache.Current.UserID = Guid.NewGuid();
            var edit = vm.CreateUserViewModel;
            var group = new UserGroup();
            // The user name starts with AB, the prefix of the office selected below.
            edit.User = new User { UserName = "AB-muster", Password = "Geheim-123" };
            edit.SelectedRole = new RoleViewModel { Role = Role.ProfiUser };
            edit.SelectedOffice = new Office { OfficeID = Guid.NewGuid(), OfficePrefix = "AB" };
            edit.SelectedUserGroups.Add(group);
            // The second language is expected to be stored as the Language setting "fr-CH".
            edit.SelectedLanguage = edit.Languages[1];
            edit.DataPoolUserName = "dp";
            bool closed = false;
            edit.SaveUserCommand.CloseAction = () => closed = true;

            var work = new DoWorkEventArgs(null);
            edit.SaveUserCommand.ExecuteAsync(null, work);
            edit.SaveUserCommand.ExecuteAsyncCompleted(null, new RunWorkerCompletedEventArgs(work.Result, null, false));

            var saved = FakeManagement.SavedUser;
            // The role is stored as its integer value in RolesMember.
            Assert.Equal((int)Role.ProfiUser, saved.RolesMember);
            Assert.Equal("Geheim-123", saved.Password);
            Assert.Same(group, saved.UserGroups.Single());
            // The settings are stored under the ID the save gave the new user.
            Assert.Contains(FakeManagement.SavedUserSettings, s => s.Key == UserSettingStrings.Language && s.Value == "fr-CH" && s.UserID == saved.UserID);
            Assert.Contains(FakeManagement.SavedUserSettings, s => s.Key == UserSettingStrings.DataPoolUser && s.Value == "dp" && s.UserID == saved.UserID);
            Assert.True(closed);
        }

        [Fact]
        public void PasswordSave_KeepsTheStoredPasswordAsOldAndTheSessionGoingOn()
        {
            var mandant = new Mandant { MandantID = Guid.NewGuid(), StartFinancialYear = new DateTime(2020, 1, 1), DurationMonthsFirstFinancialYear = 12 };
            var office = new Office { OfficeID = Guid.NewGuid() };
            // A full session state, all of which the test expects to find unchanged after the
            // password save.
            SecurityUserCache.Current = new SecurityUser(new User(), mandant.MandantID, 2023) { Office = office, AccountCount = 7, ShowAccountKind = true };
            SecurityUserCache.Current.CurrentMandant = mandant;
            var user = new User { Password = "Alt-1234" };
            // The second assignment to Password is expected to keep "Alt-1234" as OldPassword, and
            // that is the value the saved user must carry.
            user.Password = "Neu-12345";
            var edit = new EditPasswordViewModel { User = user };
            edit.SavePasswordCommand.CloseAction = () => { };
            var command = (Commands.Users.SavePasswordCommand)edit.SavePasswordCommand;

            var work = new DoWorkEventArgs(null);
            command.ExecuteAsync(null, work);
            command.ExecuteAsyncCompleted(null, new RunWorkerCompletedEventArgs(work.Result, null, false));

            Assert.Equal("Alt-1234", FakeManagement.SavedUser.OldPassword);
            Assert.Same(mandant, SecurityUserCache.Current.CurrentMandant);
            Assert.Equal(2023, SecurityUserCache.Current.CurrentYear);
            Assert.Same(office, SecurityUserCache.Current.Office);
            Assert.Equal(7, SecurityUserCache.Current.AccountCount);
            Assert.True(SecurityUserCache.Current.ShowAccountKind);
        }

        [Fact]
        public void OfficeSave_StoresTheOfficeAndReturnsToTheOfficeList()
        {
            var vm = NewManagementViewModel(Role.Owner);
            var office = new Office { OfficeNumber = 9, Description = "Neu" };
            vm.CreateOfficeViewModel.EditOffice = office;
            // The command is built directly over the create view model instead of being taken from
            // the menu.
            var command = new SaveOfficeCommand(vm.CreateOfficeViewModel);

            var work = new DoWorkEventArgs(null);
            command.ExecuteAsync(null, work);
            command.ExecuteAsyncCompleted(null, new RunWorkerCompletedEventArgs(work.Result, null, false));

            Assert.Same(office, FakeManagement.SavedOffice);
            Assert.Equal(MainViewType.OfficesOverviewList, vm.MainView);
        }

        [Fact]
        public void ExportRunSearch_ShowsTheMatchingRunsAndAllOfThemAgainWhenCleared()
        {
            // Three runs dated 1 March 2021, 2022 and 2023.
            var runs = new ObservableCollection<ExportBuchungRun>(new[] { 2021, 2022, 2023 }.Select(y => new ExportBuchungRun { ExportBuchungDate = new DateTime(y, 3, 1) }));
            var dialog = new SelectExportRunViewModel(runs, "runs");

            // "2022" matches exactly one run, and the empty text afterwards must bring all three
            // back in their original order.
            dialog.SearchText = "2022";
            Assert.Single(dialog.ItemsSource);
            dialog.SearchText = string.Empty;

            Assert.Equal(new[] { 2021, 2022, 2023 }, dialog.ItemsSource.Select(r => r.ExportBuchungDate.Year));
        }

        private static ManagementViewModel NewManagementViewModel(Role role)
        {
            // Role bits go into RolesMember, with an empty settings list, mandant Guid.Empty and
            // year 2024. This replaces the session left by any earlier test.
            SecurityUserCache.Current = new SecurityUser(new User { RolesMember = (int)role, UserSettings = new List<UserSetting>() }, Guid.Empty, 2024);
            var container = new UnityContainer();
            // The view model is expected to resolve the busy content from the container, so it is
            // registered as a singleton.
            container.RegisterSingleton<IBusyContentViewModel, BusyContentViewModel>();
            return new ManagementViewModel(container);
        }

        private static async Task Until(Func<bool> condition)
        {
            // Polls at most 500 times, 10 ms apart (about 5 s), and returns without error on
            // timeout. The assertions that follow are what reveal a condition that never came
            // true.
            for (int i = 0; i < 500 && !condition(); i++)
            {
                await Task.Delay(10);
            }
        }

        private static void Run(IEnumerable<MenuViewModel> menu, string header)
        {
            // Runs the command of the only entry with this header, passing null as the parameter.
            menu.Single(m => m.Header == header).Command.Execute(null);
        }
    }
}
