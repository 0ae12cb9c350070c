using System.Windows.Controls;

namespace ELNOVAN.UI.Controlling.Views.Menu
{
    /// <summary>
    /// Interaction logic for SideMenuView.xaml
    /// </summary>
    public partial class SideMenuView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; this code-behind holds no other logic.
        /// </summary>
        public SideMenuView()
        {
            this.InitializeComponent();
        }
    }
}
