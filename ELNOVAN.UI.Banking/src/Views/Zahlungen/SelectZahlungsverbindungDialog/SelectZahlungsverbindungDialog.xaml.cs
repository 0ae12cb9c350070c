/*
 * Code-behind for a Telerik RadWindow in which the user picks a Zahlungsverbindung from a grid. It
 * works like the QR address dialog. Cancel resets the view model's selection and closes with
 * false. Double-click or Return runs ConfirmCommand only when CanExecute allows it. New closes
 * with true after placing a new Zahlungsverbindung in SelectedItem. That new entry gets its
 * Teilnehmernummer from the view model's own Teilnehmernummer. The view model is reached only by
 * casting DataContext.
 */
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.SelectZahlungsverbindungDialog;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Banking.Views.Zahlungen.SelectZahlungsverbindungDialog
{
    /// <summary>
    /// Interaktionslogik für SelectZahlungsverbindungDialog.xaml
    /// </summary>
    public partial class SelectZahlungsverbindungDialog : RadWindow
    {
        public SelectZahlungsverbindungDialog()
        {
            InitializeComponent();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is SelectZahlungsverbindungDialogViewModel viewModel)
            {
                viewModel.ResetSelectedItem();
            }
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Does not set DialogResult or close the window; that is left to ConfirmCommand.
        /// </summary>
        private void HandleOkClicked()
        {
            if (this.DataContext is SelectZahlungsverbindungDialogViewModel viewModel &&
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
            // Only Return confirms. The key event is not marked handled, so the grid still
            // processes it.
            if (e.Key == Key.Return)
            {
                HandleOkClicked();
            }
        }

        private void OnNewClicked(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is SelectZahlungsverbindungDialogViewModel viewModel)
            {
                viewModel.SelectedItem = new ELNOVAN.Common.Banking.Zahlungsverbindung();
                // This must follow the assignment above because it writes through SelectedItem. It
                // gives the new entry the same Teilnehmernummer the dialog was opened with.
                viewModel.SelectedItem.Teilnehmernummer = viewModel.Teilnehmernummer;
            }
            this.DialogResult = true;
            this.Close();
        }
    }
}
