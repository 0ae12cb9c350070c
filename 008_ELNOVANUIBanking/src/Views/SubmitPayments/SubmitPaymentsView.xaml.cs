namespace ELNOVAN.UI.Banking.Views.SubmitPayments
{
    using System.Windows.Controls;

    public partial class SubmitPaymentsView
    {
        public SubmitPaymentsView()
        {
            this.InitializeComponent();
        }
    }
}
