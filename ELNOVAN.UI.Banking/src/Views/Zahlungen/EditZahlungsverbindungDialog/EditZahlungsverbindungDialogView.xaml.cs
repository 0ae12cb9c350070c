/*
 * Code-behind for a Telerik dialog window: Save awaits the view model's save and then closes, and
 * Cancel closes without saving.
 */
using System.Windows;

using ELNOVAN.UI.Banking.ViewModels.Zahlungen.EditZahlungsverbindungDialog;

using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Banking.Views.Zahlungen.EditZahlungsverbindungDialog
{
    public partial class EditZahlungsverbindungDialogView : RadWindow
    {
        public EditZahlungsverbindungDialogView()
        {
            this.InitializeComponent();
        }

        private async void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            // If the DataContext is not this view model type, saving is skipped but the window
            // still closes.
            EditZahlungsverbindungDialogViewModel viewModel = this.DataContext as EditZahlungsverbindungDialogViewModel;
            if (viewModel != null)
            {
                // Close runs only after this save completes; if SaveAsync throws, Close is not
                // reached.
                await viewModel.SaveAsync();
            }

            this.Close();
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
