using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Management.ViewModels.Users;

namespace ELNOVAN.UI.Management.Views.Users
{
    /// <summary>
    /// Create or edit a user. The password boxes write to the user (a PasswordBox does not bind);
    /// a double click moves a group between the available and the assigned list, which keeps the
    /// filtered list in step.
    /// </summary>
    public partial class EditUserView : UserControl
    {
        public EditUserView()
        {
            this.InitializeComponent();
        }

        private EditUserViewModelBase ViewModel => DataContext as EditUserViewModelBase;

        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            if (ViewModel?.User != null)
            {
                ViewModel.User.Password = password.Password;
                ViewModel.User.PasswordConfirmation = passwordConfirmation.Password;
            }
        }

        private void OnAvailableUserGroupDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (availableUserGroups.SelectedItem is UserGroup userGroup && ViewModel != null)
            {
                ViewModel.SelectedUserGroups.Add(userGroup);
                ViewModel.UpdateFilteredUserGroupList();
            }
        }

        private void OnSelectedUserGroupDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (selectedUserGroups.SelectedItem is UserGroup userGroup && ViewModel != null)
            {
                ViewModel.SelectedUserGroups.Remove(userGroup);
                ViewModel.UpdateFilteredUserGroupList();
            }
        }
    }
}
