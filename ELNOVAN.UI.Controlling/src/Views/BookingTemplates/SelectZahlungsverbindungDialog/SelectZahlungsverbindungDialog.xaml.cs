/*
 * Modal dialog for choosing a Zahlungsverbindung from a grid. Cancel resets the view model's
 * selection and closes with DialogResult false. A double click or Enter in the grid runs the view
 * model's ConfirmCommand when it can execute, and the view does not close itself on that path. New
 * stores a blank Zahlungsverbindung as SelectedItem and closes with DialogResult true.
 */
using System.Windows;
using System.Windows.Input;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.SelectZahlungsverbindungDialog;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Controlling.Views.BookingTemplates.SelectZahlungsverbindungDialog
{
  /// <summary>
  /// Interaction logic for SelectZahlungsverbindungDialog.xaml
  /// </summary>
  public partial class SelectZahlungsverbindungDialogView : RadWindow
  {
    public SelectZahlungsverbindungDialogView()
    {
      InitializeComponent();
    }

    private void OnCancelClicked(object sender, RoutedEventArgs e)
    {
      var viewModel = this.DataContext as SelectZahlungsverbindungDialogViewModel;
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
      var viewModel = this.DataContext as SelectZahlungsverbindungDialogViewModel;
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
      var viewModel = this.DataContext as SelectZahlungsverbindungDialogViewModel;
      if (viewModel != null)
      {
        viewModel.SelectedItem = new ELNOVAN.Common.Banking.Zahlungsverbindung();
        // The new item takes the view model's Teilnehmernummer, so it starts with the same value
        // rather than an empty one.
        viewModel.SelectedItem.Teilnehmernummer = viewModel.Teilnehmernummer;
      }

      this.DialogResult = true;
      this.Close();
    }
  }
}
