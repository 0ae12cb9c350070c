using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.Menu
{
    /// <summary>
    /// The side menu of the administration area.
    /// </summary>
    public partial class ManagementMenu : UserControl
    {
        public ManagementMenu()
        {
            this.InitializeComponent();
        }
    }
}
