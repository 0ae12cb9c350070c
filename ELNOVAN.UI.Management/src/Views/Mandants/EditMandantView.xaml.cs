/*
 * Moves users and user groups between the available and assigned lists on double click by changing
 * the view model's SelectedUsers and SelectedUserGroups collections. The view model is read from
 * DataContext on each click.
 */
using System.Windows.Controls;
using System.Windows.Input;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Management.ViewModels.Mandants;

namespace ELNOVAN.UI.Management.Views.Mandants
{
    /// <summary>
    /// Create or edit a client: its data, settings, users and user groups. A double click moves a
    /// user or group between the available and the assigned list.
    /// </summary>
    public partial class EditMandantView : UserControl
    {
        public EditMandantView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Null when DataContext is not an EditMandantViewModelBase, in which case the handlers do
        /// nothing.
        /// </summary>
        private EditMandantViewModelBase ViewModel => DataContext as EditMandantViewModelBase;

        private void OnAvailableUserDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double click with no selected item, or an item of another type, does nothing.
            if (availableUsers.SelectedItem is User user)
            {
                ViewModel?.SelectedUsers.Add(user);
            }
        }

        private void OnSelectedUserDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (selectedUsers.SelectedItem is User user)
            {
                // Removing an item that is not in the collection leaves it unchanged.
                ViewModel?.SelectedUsers.Remove(user);
            }
        }

        private void OnAvailableUserGroupDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (availableUserGroups.SelectedItem is UserGroup userGroup)
            {
                ViewModel?.SelectedUserGroups.Add(userGroup);
            }
        }

        private void OnSelectedUserGroupDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (selectedUserGroups.SelectedItem is UserGroup userGroup)
            {
                ViewModel?.SelectedUserGroups.Remove(userGroup);
            }
        }
    }
}
