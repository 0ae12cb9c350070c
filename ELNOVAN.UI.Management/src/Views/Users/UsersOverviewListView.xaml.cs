using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.Users
{
    /// <summary>
    /// The user list, active or deactivated, with the filter presets.
    /// </summary>
    public partial class UsersOverviewListView : UserControl
    {
        public UsersOverviewListView()
        {
            this.InitializeComponent();
        }
    }
}
