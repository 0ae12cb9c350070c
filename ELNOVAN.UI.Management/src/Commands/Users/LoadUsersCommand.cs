/*
 * Loads users for the overview list in a background run, using the filter preset selected in the
 * users overview. The preset is turned into two back-end arguments, a role and a same-client flag,
 * which go to GetUsers together with onlyDeleted. On success the list is rebuilt with role display
 * names and the main view switches to the users overview. The busy flag is set in BeforeExecute
 * and cleared on completion in either case.
 */
using ELNOVAN.Common;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Management.Common;
using ELNOVAN.UI.Management.Model;
using ELNOVAN.UI.Management.ViewModels;
using ELNOVAN.UI.Management.ViewModels.Users;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace ELNOVAN.UI.Management.Commands.Users
{
    public class LoadUsersCommand : BaseBackgroundWorkerCommand
    {
		#region // FIELDS

		private readonly ManagementViewModel managementViewModel;
        private readonly IEditableUserViewModel editableUserViewModel;
        private readonly bool onlyDeleted;

        #endregion

        public LoadUsersCommand(ManagementViewModel managementViewModel, IEditableUserViewModel editableUserViewModel, bool onlyDeleted)
        {
            this.managementViewModel = managementViewModel;
            this.editableUserViewModel = editableUserViewModel;
            this.onlyDeleted = onlyDeleted;
        }

        public override void BeforeExecute(object parameter)
        {
            base.BeforeExecute(parameter);
            managementViewModel.IsBusy = true;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();
            // With no preset selected both keep these defaults: no role filter and no client
            // filter.
            var filterByMandant = false;
            Role? filteredRole = null;
            var filterPreset = managementViewModel.UsersOverviewListViewModel.SelectedUserFilter;
            if (filterPreset != null)
            {
                // OnlySameMandant sets only the client flag, and each role preset sets only the
                // role, so a preset applies at most one filter. For example, RoleMandant gives
                // filteredRole = Role.Mandant and filterByMandant = false. Any other filter type
                // leaves both unset.
                filterByMandant = filterPreset.FilterType == UserFilterType.OnlySameMandant;
                if (filterPreset.FilterType == UserFilterType.RoleSimpleUser)
                {
                    filteredRole = Role.SimpleUser;
                }
                else if (filterPreset.FilterType == UserFilterType.RoleMandant)
                {
                    filteredRole = Role.Mandant;
                }
                else if (filterPreset.FilterType == UserFilterType.RoleProfiUser)
                {
                    filteredRole = Role.ProfiUser;
                }
            }

            eventArgs.Result = management.GetUsers(SecurityUserCache.Current, onlyDeleted, filteredRole, filterByMandant);
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs eventArgs)
        {
            if (eventArgs.Error == null && eventArgs.Result is List<ELNOVAN.Common.Management.User>)
            {
                var filteredUsers = eventArgs.Result as List<ELNOVAN.Common.Management.User>;

                editableUserViewModel.UsersList.Clear();

                foreach (var user in filteredUsers)
                {
                    user.RoleMemberName = RoleHelper.GetRoleMemberName((Role)user.RolesMember);
                    editableUserViewModel.UsersList.Add(user);
                }

                // The view switches only after a successful load; if the load fails, the current
                // view stays.
                managementViewModel.MainView = MainViewType.UsersOverviewList;
            }

            managementViewModel.IsBusy = false;
        }

        public override bool CanExecute(object parameter)
        {
            return managementViewModel != null;
        }
    }
}
