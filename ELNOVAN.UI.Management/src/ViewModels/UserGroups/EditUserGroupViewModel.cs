/*
 * Loads what is needed to edit an existing user group. Activation refills the user and mandant
 * lists from the management service on background threads, then copies the group's current users
 * and mandants into the selection lists and rebuilds the filtered lists. Unlike the create view,
 * it keeps the UserGroup already assigned to it. IsBusy on the owning view model stays raised
 * until the load ends, and a finally block lowers it.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common.Management;
using Microsoft.Practices.ObjectBuilder2;

namespace ELNOVAN.UI.Management.ViewModels.UserGroups
{
    public class EditUserGroupViewModel : EditUserGroupViewModelBase
    {
        public EditUserGroupViewModel(ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
        }

        public override void Activated()
        {
            base.Activated();

            // ActivateAsync is async void, so activation returns at its first await and the rest
            // of the load continues later on the captured context.
            this.ActivateAsync();
        }

        private async void ActivateAsync()
        {
            ManagementViewModel.IsBusy = true;

            try
            {
            var management = new CP.Management.Management();

            UsersList.Clear();
            var usersList = await Task.Run(() => management.GetUsersForUserGroups(SecurityUserCache.Current));
            if (usersList != null)
            {
                usersList.ForEach(UsersList.Add);
                UsersList.ForEach(user => user.RoleMemberName = ELNOVAN.UI.Management.Common.RoleHelper.GetRoleMemberName((ELNOVAN.Common.Role)user.RolesMember));
            }

            MandantsList.Clear();
            var mandantList = await Task.Run(() => management.GetMandants(SecurityUserCache.Current, false, string.Empty, int.MaxValue));
            if (mandantList != null)
            {
                mandantList.ForEach(MandantsList.Add);
            }

            // Selections are copied from the group only after both source lists are loaded. A null
            // group or a null member collection leaves that selection empty.
            SelectedUsers.Clear();
            if (UserGroup != null && UserGroup.Users != null)
            {
                // ToList takes a snapshot of the group's users before they are added one by one to
                // SelectedUsers.
                UserGroup.Users.ToList().ForEach(u => SelectedUsers.Add(u));
            }

            SelectedMandants.Clear();
            if (UserGroup != null && UserGroup.Mandants != null)
            {
                UserGroup.Mandants.ForEach(SelectedMandants.Add);
            }

            UpdateFilteredMandantList();
            UpdateFilteredUserList();
            }
            finally
            {
                ManagementViewModel.IsBusy = false;
            }
        }
    }
}
