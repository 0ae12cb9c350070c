using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views
{
    /// <summary>
    /// The administration area: the command menu of the active screen above the screen chosen by MainView.
    /// </summary>
    public partial class ManagementView : UserControl
    {
        public ManagementView()
        {
            this.InitializeComponent();
        }
    }
}
