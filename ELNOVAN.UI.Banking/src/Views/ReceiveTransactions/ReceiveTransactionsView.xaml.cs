/*
 * Loads the XAML markup of the view for receiving transactions.
 */
namespace ELNOVAN.UI.Banking.Views.ReceiveTransactions
{
    using System.Windows.Controls;

    public partial class ReceiveTransactionsView
    {
        public ReceiveTransactionsView()
        {
            this.InitializeComponent();
        }
    }
}
