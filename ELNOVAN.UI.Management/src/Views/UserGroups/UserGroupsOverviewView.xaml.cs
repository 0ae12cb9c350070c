using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.UserGroups
{
    /// <summary>
    /// The list of user groups.
    /// </summary>
    public partial class UserGroupsOverviewView : UserControl
    {
        public UserGroupsOverviewView()
        {
            this.InitializeComponent();
        }
    }
}
