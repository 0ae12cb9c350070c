/*
 * Loads the XAML markup of the view that lists created payments.
 */
namespace ELNOVAN.UI.Banking.Views.CreatedPayments
{
    using System.Windows.Controls;

    public partial class CreatedPaymentsView
    {
        public CreatedPaymentsView()
        {
            this.InitializeComponent();
        }
    }
}
