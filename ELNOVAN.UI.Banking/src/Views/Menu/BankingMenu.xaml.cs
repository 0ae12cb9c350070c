/*
 * Loads the XAML markup of the banking menu control.
 */
namespace ELNOVAN.UI.Banking.Views.Menu
{
    using System.Windows.Controls;

    public partial class BankingMenu
    {
        public BankingMenu()
        {
            this.InitializeComponent();
        }
    }
}
