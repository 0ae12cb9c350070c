using System.Windows.Controls;
using System.Windows.Input;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Management.ViewModels.UserGroups;

namespace ELNOVAN.UI.Management.Views.UserGroups
{
    /// <summary>
    /// Create or edit a user group: a double click adds an available user or client, the x button
    /// of an assigned one removes it.
    /// </summary>
    public partial class EditUserGroupView : UserControl
    {
        public EditUserGroupView()
        {
            this.InitializeComponent();
        }

        private EditUserGroupViewModelBase ViewModel => DataContext as EditUserGroupViewModelBase;

        private void OnAvailableUserDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (availableUsers.SelectedItem is User user)
            {
                ViewModel?.SelectedUsers.Add(user);
            }
        }

        private void OnAvailableMandantDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (availableMandants.SelectedItem is Mandant mandant)
            {
                ViewModel?.SelectedMandants.Add(mandant);
            }
        }
    }
}
