/*
 * Loads the XAML markup of the view shown once receiving transactions has finished.
 */
namespace ELNOVAN.UI.Banking.Views.ReceiveTransactions
{
    using System.Windows.Controls;

    public partial class FinishedReceivingTransactionsView
    {
        public FinishedReceivingTransactionsView()
        {
            this.InitializeComponent();
        }
    }
}
