using System.Windows.Controls;

namespace ELNOVAN.UI.Taltanor.View.Menu
{
    /// <summary>
    /// The module's menus: the side menu that switches the screen and the command menu of the
    /// open screen.
    /// </summary>
    public partial class TaltanorMenu : UserControl
    {
        public TaltanorMenu()
        {
            this.InitializeComponent();
        }
    }
}
