/*
 * Code-behind for a Telerik RadWindow in which the user picks a QR payment address from a grid.
 * Cancel asks the view model to reset its selection and closes with a false result. New puts a
 * freshly constructed QrPaymentAddress into SelectedItem and closes with a true result.
 * Double-click or Return in the grid runs the view model's ConfirmCommand instead and leaves
 * DialogResult and closing to that command. Each handler reaches the view model only by casting
 * DataContext, so with any other DataContext only the DialogResult and Close steps run.
 */
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.SelectQrPaymentAddressDialog;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Banking.Views.Zahlungen.SelectQrPaymentAddressDialog
{
    /// <summary>
    /// Interaktionslogik für SelectQrPaymentAddressDialogView.xaml
    /// </summary>
    public partial class SelectQrPaymentAddressDialogView : RadWindow
    {
        public SelectQrPaymentAddressDialogView()
        {
            InitializeComponent();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is SelectQrPaymentAddressDialogViewModel viewModel)
            {
                viewModel.ResetSelectedItem();
            }
                
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Double-click and Return both come here. The command runs only when it exists and
        /// CanExecute(null) agrees; otherwise the gesture is ignored.
        /// </summary>
        private void HandleOkClicked()
        {
            if (this.DataContext is SelectQrPaymentAddressDialogViewModel viewModel &&
                viewModel.ConfirmCommand != null && viewModel.ConfirmCommand.CanExecute(null))
            {
                viewModel.ConfirmCommand.Execute(null);
            }
        }

        private void RadGridView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            HandleOkClicked();
        }

        private void RadGridView_KeyDown(object sender, KeyEventArgs e)
        {
            // e.Handled is never set, so every key, Return included, still reaches the grid's own
            // handling.
            if(e.Key == Key.Return)
            {
                HandleOkClicked();
            }
        }

        private void OnNewClicked(object sender, RoutedEventArgs e)
        {
            if(this.DataContext is SelectQrPaymentAddressDialogViewModel viewModel)
            {
                // If the cast fails, the dialog still closes with true but no new address is set.
                viewModel.SelectedItem = new ELNOVAN.Common.Banking.QrPaymentAddress();
            }
            this.DialogResult = true;
            this.Close();
        }
    }
}
