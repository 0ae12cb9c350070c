using System.Windows.Controls;

namespace ELNOVAN.UI.Cashbook.Views.FinanceAccountCashbook
{
    /// <summary>
    /// Finance accounts that can still be added; the menu submits the selected one.
    /// </summary>
    public partial class CreateNewFinanceAccountView : UserControl
    {
        public CreateNewFinanceAccountView()
        {
            this.InitializeComponent();
        }
    }
}
