/*
 * Loads the XAML markup of the main banking view.
 */
namespace ELNOVAN.UI.Banking.Views
{
    using System.Windows.Controls;

    public partial class BankingView
    {
        public BankingView()
        {
            this.InitializeComponent();
        }
    }
}
