using ELNOVAN.UI.Banking.Model;
using ELNOVAN.UI.Banking.ViewModels.SubmitPayments;
using System.Windows;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Banking.Views.SubmitPayments
{
    /// <summary>
    /// Interaction logic for the bank institute selection dialog.
    /// </summary>
    public partial class PaymentBankInstituteDialogView : RadWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PaymentBankInstituteDialogView"/> class and the UI components.
        /// </summary>
        public PaymentBankInstituteDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the click on the manual-transmission button.
        /// </summary>
        private void OnManualTransmission(object sender, RoutedEventArgs e)
        {
            // The choice is recorded on the view model's DialogResult, not on the window. Without
            // a matching DataContext, the window closes with no choice stored.
            if (this.DataContext is PaymentBankInstituteDialogViewModel vm)
            {
                vm.DialogResult = PaymentBankInstituteDialogResult.ManualTransmission;
            }
            // DialogResult is set before closing, so it is already in place once the window has
            // closed.
            this.Close();
        }

        /// <summary>
        /// Handles the click on the online-transmission (CREALOGIX) button.
        /// </summary>
        private void OnCrealogixTransmission(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is PaymentBankInstituteDialogViewModel vm)
            {
                // Same order as the manual button: record the online choice first, then close.
                vm.DialogResult = PaymentBankInstituteDialogResult.CrealogixTransmission;
            }
            this.Close();
        }
    }
}
