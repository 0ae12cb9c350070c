using System.Windows.Controls;

namespace ELNOVAN.UI.Cashbook.Views.Menu
{
    /// <summary>
    /// Side menu of the module: the items and their sub items; selecting one runs its action.
    /// </summary>
    public partial class SideMenuView : UserControl
    {
        public SideMenuView()
        {
            this.InitializeComponent();
        }
    }
}
