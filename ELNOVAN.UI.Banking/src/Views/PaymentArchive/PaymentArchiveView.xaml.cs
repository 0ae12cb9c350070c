/*
 * Loads the XAML markup of the payment archive view.
 */
namespace ELNOVAN.UI.Banking.Views.PaymentArchive
{
    using System.Windows.Controls;

    public partial class PaymentArchiveView
    {
        public PaymentArchiveView()
        {
            this.InitializeComponent();
        }
    }
}
