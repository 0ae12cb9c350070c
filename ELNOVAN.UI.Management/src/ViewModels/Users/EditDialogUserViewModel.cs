/*
 * Prepares the dialog for editing an existing user by loading the groups that user already belongs
 * to into the selection, with the group section hidden. User must be set before activation,
 * because it is passed to the group query. Data-pool editing is allowed only for a current user
 * holding the GlobalAdmin or OrderMgt role check.
 */
using System;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Localization;

namespace ELNOVAN.UI.Management.ViewModels.Users
{
    public class EditDialogUserViewModel : EditUserViewModelBase
    {
        #region Construtors

        /// <summary>
        /// No management view model is passed, so this dialog does not drive a parent busy
        /// indicator.
        /// </summary>
        public EditDialogUserViewModel(IManagement management)
            : base(management, null)
        {
        }

        #endregion

        #region Properties

        public override bool IsUserGroupVisible => false;

        #endregion

        #region Overriden Methods

        public override void Activated()
        {
            base.Activated();
            ActivateAsync();
        }

        private async void ActivateAsync()
        {
            var management = new CP.Management.Management();
            // The null-conditional chain yields false without calling CheckAccess when the cached
            // user, its User or its roles are missing.
            IsDataPoolEditable = SecurityUserCache.Current?.User?.RolesMember != null && SecurityUserCache.Current.CheckAccess(Role.GlobalAdmin, Role.OrderMgt);
            SelectedUserGroups.Clear();

            try
            {
                var userGroupsList = await Task.Run(() => management.GetBelongingUserGroupsByUser(SecurityUserCache.Current, User));
                if (userGroupsList != null)
                {
                    userGroupsList.ForEach(SelectedUserGroups.Add);
                }
            }
            catch (Exception e)
            {
                // Saving replaces the user's groups with the selection, so without the loaded
                // groups the user is not saved.
                SaveUserCommand = null;
                DialogService.Current.Alert(e.Message, ManagementLocalization.Error);
            }

            UpdateFilteredUserGroupList();
        }

        #endregion
    }
}
