/*
 * Modal dialog for one booking, opened by double-clicking a row in the collective corrections
 * grid. The save button, Ctrl+S and Ctrl+Return all call SaveAsync. Only a true result from the
 * view model sets DialogResult to true and closes the window, and that result is what makes the
 * grid reload. A failed save keeps the dialog open. Cancel closes with DialogResult false.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Controlling.ViewModels.CollectiveCorrections;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Controlling.Views.CollectiveCorrections
{
    /// <summary>
    /// Interaction logic for EditSingleBookingDialogView.xaml
    /// </summary>
    public partial class EditSingleBookingDialogView : RadWindow
    {
        public EditSingleBookingDialogView()
        {
            this.InitializeComponent();

            // Adds input bindings that save by using Ctrl+S or Ctrl+Return.
            var saveCommand = new RelayCommand(async p => await this.SaveAsync());
            this.InputBindings.Add(new KeyBinding(saveCommand, Key.S, ModifierKeys.Control));
            this.InputBindings.Add(new KeyBinding(saveCommand, Key.Return, ModifierKeys.Control));
        }

        private async void OnSaveClicked(object sender, RoutedEventArgs e)
        {
            await this.SaveAsync();
        }

        private async Task SaveAsync()
        {
            // Success stays false when no matching view model is bound, so the dialog then stays
            // open.
            var success = false;
            var viewModel = this.DataContext as EditSingleBookingDialogViewModel;
            if (viewModel != null)
            {
                success = await viewModel.SaveAsync();
            }

            if (success)
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
    }
}
