/*
 * Dialog window that saves its view model's changes and then closes on OK, or closes without
 * saving on cancel.
 */
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.EditQrPaymentAddressDialog;
using Telerik.Windows.Controls;
using System.Windows;

namespace ELNOVAN.UI.Banking.Views.Zahlungen.EditQrPaymentAddressDialog
{
    public partial class EditQrPaymentAddressDialogView : RadWindow
    {
        public EditQrPaymentAddressDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Close runs only after SaveAsync finishes, so a throwing save leaves the window open; any
        /// other DataContext closes it unsaved.
        /// </summary>
        private async void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            if (DataContext is EditQrPaymentAddressDialogViewModel vm)
            {
                await vm.SaveAsync();  // ✅ nur speichern, wenn OK geklickt wird
            }

            Close();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            Close(); // ❌ ohne Speichern
        }
    }
}
