/*
 * Modal dialog for choosing a QR payment address from a grid. Cancel resets the view model's
 * selection and closes with DialogResult false. A double click or Enter in the grid runs the view
 * model's ConfirmCommand when it can execute, and the view does not close itself on that path. New
 * stores a blank address as SelectedItem and closes with DialogResult true.
 */
using System.Windows;
using System.Windows.Input;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.SelectQrPaymentAddressDialog;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Controlling.Views.BookingTemplates.SelectQrPaymentAddressDialog
{
  /// <summary>
  /// Interaction logic for SelectQrPaymentAddressDialogView.xaml
  /// </summary>
  public partial class SelectQrPaymentAddressDialogView : RadWindow
  {
    public SelectQrPaymentAddressDialogView()
    {
      InitializeComponent();
    }

    private void OnCancelClicked(object sender, RoutedEventArgs e)
    {
      var viewModel = this.DataContext as SelectQrPaymentAddressDialogViewModel;
      if (viewModel != null)
      {
        viewModel.ResetSelectedItem();
      }

      this.DialogResult = false;
      this.Close();
    }

    /// <summary>
    /// A missing view model or command, or a command that cannot execute, makes this do nothing.
    /// </summary>
    private void HandleOkClicked()
    {
      var viewModel = this.DataContext as SelectQrPaymentAddressDialogViewModel;
      if (viewModel != null)
      {
        if (viewModel.ConfirmCommand != null)
        {
          if (viewModel.ConfirmCommand.CanExecute(null))
          {
            viewModel.ConfirmCommand.Execute(null);
          }
        }
      }
    }

    private void RadGridView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      this.HandleOkClicked();
    }

    private void RadGridView_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return)
      {
        this.HandleOkClicked();
      }
    }


    private void OnNewClicked(object sender, RoutedEventArgs e)
    {
      var viewModel = this.DataContext as SelectQrPaymentAddressDialogViewModel;
      if (viewModel != null)
      {
        // A fresh empty address replaces any row selected in the grid before the dialog closes as
        // accepted.
        viewModel.SelectedItem = new ELNOVAN.Common.Banking.QrPaymentAddress();
      }

      this.DialogResult = true;
      this.Close();
    }
  }
}
