using System.Windows.Controls;

namespace ELNOVAN.UI.Cashbook.Views.FinanceAccountCashbook
{
    /// <summary>
    /// Cash book of one finance account: its balance, the shared booking-entry view and the buttons that repeat a field of the last booking.
    /// </summary>
    public partial class FinanceAccountCashbookView : UserControl
    {
        public FinanceAccountCashbookView()
        {
            this.InitializeComponent();
        }
    }
}
