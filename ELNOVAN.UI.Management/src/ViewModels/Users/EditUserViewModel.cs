/*
 * Prepares the user currently selected in the users overview for editing, each time this view is
 * activated. It gives the user a type, falling back to the default type when none is set. It
 * clears the password entry fields and keeps the stored password as the old one, then loads the
 * user's settings. It fetches all user groups and the groups this user belongs to on background
 * tasks. For a demo user it adds a menu entry that converts the account to a regular one after
 * confirmation.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using Telerik.ReportViewer.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Management.Commands.Users;
using ELNOVAN.UI.Management.Localization;

namespace ELNOVAN.UI.Management.ViewModels.Users
{
    public class EditUserViewModel : EditUserViewModelBase
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public EditUserViewModel(IManagement management, ManagementViewModel managementViewModel) : base(management, managementViewModel)
        {
        }

        public override void Activated()
        {
            base.Activated();
            // ActivateAsync is async void and is not awaited, so Activated returns before the
            // groups are loaded and any exception there is not seen by the caller.
            ActivateAsync();
        }

        private async void ActivateAsync()
        {
            User = ManagementViewModel.UsersOverviewListViewModel.CurrentUser;

            // The stored type is an int, so it is cast to UserType and looked up in the offered
            // types so the selection refers to an item of that list.
            if (User?.UserType != null)
            {
                SelectedUserType = UserTypes.Find(u => u == (UserType)User?.UserType);
            }
            else if (User != null)
            {
                SelectedUserType = UserTypes.Find(u => u == UserType.Default);
                // Writes the default back as an int so the user record carries a type when it is
                // saved.
                User.UserType = (int)SelectedUserType;
            }

            CanEditPassword = true;

            // set entered password to an empty string and preserve old password in an extra property in order to enable checking against old password
            User.Password = string.Empty;
            User.PasswordConfirmation = string.Empty;
            // The previous password is kept in OldPassword so the newly entered one can be checked
            // against it.
            User.OldPassword = User.OriginalPassword;

            new LoadUserSettingsCommand(ManagementViewModel, this).Execute(null);

            var management = new CP.Management.Management();

            UserGroupsList.Clear();
            // Both service calls run inside Task.Run, off the calling thread; each list is cleared
            // before it is refilled, and a null result leaves it empty.
            var group = await Task.Run(()=>management.GetUserGroups(SecurityUserCache.Current));
            if (group != null)
               group.ForEach(UserGroupsList.Add);

            SelectedUserGroups.Clear();  
            var selected =await Task.Run(()=>management.GetBelongingUserGroupsByUser(SecurityUserCache.Current, User));    
            if (selected != null)
                selected.ForEach(SelectedUserGroups.Add);
           
            // Runs only after both group lists are filled, so the filtered list is built from the
            // current data.
            UpdateFilteredUserGroupList();
            if (User?.IsDemoUser == true)
            {
                ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.ConvertDemoUser,
                    new RelayCommand(async p => await ConvertDemoUserAsync())));
            }
        }

        private async Task ConvertDemoUserAsync()
        {
            Log.Info($"ConvertDemoUserAsync => Started to convert demo user {User.UserName} (ID: {User.UserID})");

            Log.Debug($"ConvertDemoUserAsync => Asking user if he wants to convert the user {User.UserName} (ID: {User.UserID}).");
            // The conversion runs only if the user confirms; either way the view returns to the
            // users overview list at the end.
            var convertDemoUser = DialogService.Current.Confirm(ManagementLocalization.ConvertDemoUserDialog,
                ManagementLocalization.ConvertDemoUserDialogTitle);
            Log.Debug($"ConvertDemoUserAsync => Finished asking user if he wants to convert the user {User.UserName} (ID: {User.UserID}). Result: {convertDemoUser}");

            if (convertDemoUser)
            {
                try
                {
                    ManagementViewModel.IsBusy = true;
                    var management = new CP.Management.Management();
                    User.IsDemoUser = false;

                    // The suffix is removed only when the name ends with it: a name made of some
                    // text X followed by the suffix is saved as just X.
                    if (User.UserName.EndsWith(UserSettingStrings.DemoSuffix))
                    {
                        User.UserName = User.UserName.Substring(0, User.UserName.Length - UserSettingStrings.DemoSuffix.Length);
                    }

                    Log.Debug($"ConvertDemoUserAsync => Start saving user {User.UserName} (ID: {User.UserID}) without demo flag.");

                    // User is replaced by the object SaveUser returns, so later logging and
                    // editing use the saved record.
                    User = await Task.Run(()=>management.SaveUser(User, SecurityUserCache.Current));

                    Log.Info($"ConvertDemoUserAsync => Successfully converted demo user {User.UserName} (ID: {User.UserID})");

                    // The menu entry is found by its header text, the same localized string used
                    // when it was added.
                    ManagementViewModel.Menu.Remove(ManagementViewModel.Menu.Find(m => m.Header == ManagementLocalization.ConvertDemoUser));

                    DialogService.Current.Alert(ManagementLocalization.ConvertDemoUserSuccess,
                        ManagementLocalization.ConvertDemoUserSuccessTitle);
                }
                catch (Exception e)
                {
                    Log.Warn($"ConvertDemoUserAsync => Exception occured while converting a demo user {User.UserName} (ID: {User.UserID}). Exception: {e.Message}, StackTrace: {e.StackTrace}");
                    DialogService.Current.Alert(ManagementLocalization.ConvertDemoUserUnsuccessful,
                        ManagementLocalization.ConvertDemoUserUnsuccssfulTitle);
                }
                finally
                {
                    // Runs after both success and failure, so the busy indicator is always
                    // cleared.
                    ManagementViewModel.IsBusy = false;
                }
            }

            ManagementViewModel.MainView = MainViewType.UsersOverviewList;
        }
    }
}
