using System.Windows.Controls;

namespace ELNOVAN.UI.Controlling.Views.Menu
{
    /// <summary>
    /// Interaction logic for ControllingMenu.xaml
    /// </summary>
    public partial class ControllingMenu : UserControl
    {
        /// <summary>
        /// Only loads the XAML; ControllingModule sets the data context.
        /// </summary>
        public ControllingMenu()
        {
            this.InitializeComponent();
        }
    }
}
