using System.Windows.Controls;

namespace ELNOVAN.UI.Cashbook.Views.Menu
{
    /// <summary>
    /// Module menu: the side menu and the menu entries of the active view; CashbookModule sets the data context.
    /// </summary>
    public partial class CashbookMenu : UserControl
    {
        public CashbookMenu()
        {
            this.InitializeComponent();
        }
    }
}
