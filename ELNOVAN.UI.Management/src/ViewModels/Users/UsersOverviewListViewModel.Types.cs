/*
 * Defines the users list view type (active or deactivated users) and a contract for view models
 * that hold a current user and a user list they can reload.
 */
using ELNOVAN.Common.Management;
using System.Collections.ObjectModel;

namespace ELNOVAN.UI.Management.ViewModels.Users
{
    public enum UsersOverviewListViewType
    {
        None,
        ActiveUsers,
        DeactivatedUsers
    }
    public interface IEditableUserViewModel
    {
        #region Properties

        User CurrentUser { get; set; }

        ObservableCollection<User> UsersList { get; }

        #endregion

        #region Functions

        void ReloadUserList();

        #endregion
    }
}
