/*
 * Prepares the view for a new user group. Activation starts a load that replaces the edited group
 * with an empty one, clears any earlier selection, and refills the user and mandant lists from the
 * management service on background threads. It then rebuilds both filtered lists. The shared
 * IsBusy flag on the owning view model stays raised for the whole load and is lowered in a finally
 * block, so it drops even if a service call throws.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Cache;
using System;
using ELNOVAN.Common.Management;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;

namespace ELNOVAN.UI.Management.ViewModels.UserGroups
{
    public class CreateUserGroupViewModel : EditUserGroupViewModelBase
    {
        public CreateUserGroupViewModel(ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
        }

        public override void Activated()
        {
            base.Activated();

            // Not awaited: activation returns at once and the load finishes later; IsBusy covers
            // the gap.
            this.ActivateAsync();
        }

        public async Task ActivateAsync()
        {
            ManagementViewModel.IsBusy = true;

            try
            {
            // Each activation starts from a new, empty UserGroup rather than the one left from a
            // previous visit.
            UserGroup = new UserGroup();

            var management = new CP.Management.Management();

            UsersList.Clear();
            SelectedUsers.Clear();
            var usersList = await Task.Run(() => management.GetUsersForUserGroups(SecurityUserCache.Current));
            if (usersList != null)
            {
                usersList.ForEach(UsersList.Add);
                // Runs after all adds, so every loaded user gets a role label derived from its
                // RolesMember value cast to Role.
                UsersList.ForEach(user => user.RoleMemberName = ELNOVAN.UI.Management.Common.RoleHelper.GetRoleMemberName((ELNOVAN.Common.Role)user.RolesMember));
            }

            MandantsList.Clear();
            SelectedMandants.Clear();
            var mandantList = await Task.Run(() => management.GetMandants(SecurityUserCache.Current, false, string.Empty, Int32.MaxValue));
            if (mandantList != null)
            {
                mandantList.ForEach(MandantsList.Add);
            }

            // The filtered lists are rebuilt only after both source lists are complete.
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
