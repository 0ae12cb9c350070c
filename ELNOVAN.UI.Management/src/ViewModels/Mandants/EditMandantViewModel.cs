/*
 * Loads everything the edit client screen shows when it is activated: the client, all users with
 * their role names, the client's assigned users, all user groups, the client's groups, and the
 * client settings. Each service call runs on a worker thread and is awaited in turn. A null result
 * leaves the just-cleared list empty. At the end both filtered lists are rebuilt, so the pick
 * lists leave out what is already assigned.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Management.Common;

namespace ELNOVAN.UI.Management.ViewModels.Mandants
{
    /// <summary>
    /// Edits the client selected in the active client list, which is the current client (the list
    /// offers Edit only then), with its users, user groups and client settings.
    /// </summary>
    public class EditMandantViewModel : EditMandantViewModelBase
    {
        public EditMandantViewModel(ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
        }

        public override void Activated()
        {
            base.Activated();
            // Not awaited; IsBusy covers the load.
            this.ActivateAsync();
        }

        /// <summary>
        /// Because this is async void, an exception escapes to the synchronization context rather
        /// than to Activated. The finally block still clears IsBusy before that happens.
        /// </summary>
        private async void ActivateAsync()
        {
            ManagementViewModel.IsBusy = true;
            try
            {
            var management = new CP.Management.Management();

            // Falls back to the current client in the security cache when the active list has no
            // selection.
            EditMandant = ManagementViewModel.MandantOverviewListViewModel.ActiveMandantOverviewListViewModel.SelectedMandant ?? SecurityUserCache.Current.CurrentMandant;

            UsersList.Clear();
            var users = await Task.Run(() => management.GetUsers(SecurityUserCache.Current, false));
            if (users != null)
            {
                // Role names are set before the users reach UsersList, using the resource text for
                // the Role whose int value equals RolesMember, or else its enum name.
                users.ForEach(u => u.RoleMemberName = RoleHelper.GetRoleMemberName((Role)u.RolesMember));
                users.ForEach(UsersList.Add);
            }

            SelectedUsers.Clear();
            var mandantUsers = await Task.Run(() => management.GetUsersByMandant(SecurityUserCache.Current, EditMandant));
            if (mandantUsers != null)
            {
                // Each add raises CollectionChanged, which base.Activated has already subscribed
                // to. As a result FilteredUsersList is rebuilt once per added user.
                mandantUsers.ForEach(SelectedUsers.Add);
            }

            UserGroupsList.Clear();
            var userGroups = await Task.Run(() => management.GetUserGroups(SecurityUserCache.Current));
            if (userGroups != null)
            {
                userGroups.ForEach(UserGroupsList.Add);
            }

            SelectedUserGroups.Clear();
            var mandantUserGroups = await Task.Run(() => management.GetBelongingUserGroupsByMandant(SecurityUserCache.Current, EditMandant));
            if (mandantUserGroups != null)
            {
                mandantUserGroups.ForEach(SelectedUserGroups.Add);
            }

            // The settings read are the current client's; a setting not stored yet stays empty or
            // false.
            List<MandantSetting> settings = await Task.Run(() => management.GetMandantSettings(SecurityUserCache.Current)) ?? new List<MandantSetting>();
            WinBizPath = settings.Find(s => s.Key == MandantSettingStrings.WinBiz9ImportPath)?.Value;
            AtePath = settings.Find(s => s.Key == MandantSettingStrings.AtePath)?.Value;
            AteBetriebsdaten = IsSet(settings, MandantSettingStrings.AteBetriebsdaten);
            AteTierregister = IsSet(settings, MandantSettingStrings.AteTierregister);
            AteGrundstuecke = IsSet(settings, MandantSettingStrings.AteGrundstücke);
            AteBodennutzung = IsSet(settings, MandantSettingStrings.AteBodennutzung);
            AteDivisoren = IsSet(settings, MandantSettingStrings.AteDivisoren);

            // The explicit rebuild also covers the case where no assignments were added and so no
            // change event fired.
            UpdateFilteredUsersList();
            UpdatedFilteredUserGroupsList();
            }
            finally
            {
                ManagementViewModel.IsBusy = false;
            }
        }

        private static bool IsSet(List<MandantSetting> settings, string key)
        {
            // A missing key, or a value that does not parse as a boolean, gives false.
            bool.TryParse(settings.Find(s => s.Key == key)?.Value, out bool value);
            return value;
        }
    }
}
