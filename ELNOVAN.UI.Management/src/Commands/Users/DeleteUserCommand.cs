/*
 * Removes or deactivates the selected user and then reloads the user list. The boolean parameter
 * picks the action: true removes and false deactivates. A parameter that is not a bool leaves the
 * background run without any effect. After a successful call the list is fetched according to
 * onlyDeleted and, on completion, replaces UsersList with each user's role name filled in;
 * otherwise an alert is shown. The busy flag is set before the run and cleared after it.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Common;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels;
using ELNOVAN.UI.Management.ViewModels.Users;
using System.ComponentModel;

namespace ELNOVAN.UI.Management.Commands.Users
{
    public class DeleteUserCommand : BaseBackgroundWorkerCommand
    {
		#region // FIELDS

		private readonly ManagementViewModel managementViewModel;
        private readonly IEditableUserViewModel editableUserViewModel;
        /// <summary>
        /// Passed to GetUsers when the list is reloaded after the deletion.
        /// </summary>
        private readonly bool onlyDeleted;

        #endregion

        public DeleteUserCommand(ManagementViewModel managementViewModel, IEditableUserViewModel editableUserViewModel, bool onlyDeleted)
        {
            this.managementViewModel = managementViewModel;
            this.editableUserViewModel = editableUserViewModel;
            this.onlyDeleted = onlyDeleted;
        }

        public override void BeforeExecute(object parameter)
        {
            managementViewModel.IsBusy = true;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            if (parameter is bool)
            {
                var parameterValue = (bool)parameter;
                ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();
                bool isRemovalSuccessfull;
                if (parameterValue)  // REMOVE
                {
                    isRemovalSuccessfull = management.RemoveUser(editableUserViewModel.CurrentUser, SecurityUserCache.Current);
                }
                else  // DEACTIVATE
                {
                    isRemovalSuccessfull = management.DeactivateUser(editableUserViewModel.CurrentUser, SecurityUserCache.Current);
                }

                // If removal or deactivation fails, Result stays null and the completion step
                // reports the deletion as unsuccessful.
                if (isRemovalSuccessfull)
                {
                    var loadedUserList = management.GetUsers(SecurityUserCache.Current, onlyDeleted);
                    eventArgs.Result = loadedUserList;
                }
            }
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null && e.Result is System.Collections.Generic.List<ELNOVAN.Common.Management.User>)
            {
                // CurrentUser is cleared first so the selection no longer points at the removed
                // user.
                editableUserViewModel.CurrentUser = null;
                editableUserViewModel.UsersList.Clear();
                foreach (var user in e.Result as System.Collections.Generic.List<ELNOVAN.Common.Management.User>)
                {
                    // RolesMember is cast to Role to look up the display name shown in the list.
                    user.RoleMemberName = RoleHelper.GetRoleMemberName((ELNOVAN.Common.Role)user.RolesMember);
                    editableUserViewModel.UsersList.Add(user);
                }
            }
            else
            {
                DialogService.Current.Alert(ManagementLocalization.UserDeleteUnsuccessful, ManagementLocalization.UserDeleteUnsuccessfulTitle);
            }

            managementViewModel.IsBusy = false;
        }

        public override bool CanExecute(object parameter)
        {
            // CanExecute is false when there is no selection and also when the selection is the
            // logged-in user's own account.
            return managementViewModel != null && editableUserViewModel != null && editableUserViewModel.CurrentUser != null && editableUserViewModel.CurrentUser.UserID != SecurityUserCache.Current.UserID;
        }
    }
}
