/*
 * Dialog for editing several bookings at once. The start button, Ctrl+S and Ctrl+Return all go
 * through StartSaveAsync, which runs the view model's StartMultipleEditAsync and then closes the
 * window. Unlike the single-booking dialog, it sets no DialogResult, and it closes even when no
 * matching view model is bound.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Controlling.ViewModels.CollectiveCorrections;
using Telerik.Windows.Controls;
using Microsoft.Practices.ObjectBuilder2;

namespace ELNOVAN.UI.Controlling.Views.CollectiveCorrections
{
    /// <summary>
    /// Interaction logic for EditCollectiveCollectionsDialogView.xaml
    /// </summary>
    public partial class EditCollectiveCollectionsDialogView : RadWindow
    {
        public EditCollectiveCollectionsDialogView()
        {
            this.InitializeComponent();

            // Adds input bindings that start saving by using Ctrl+S or Ctrl+Return.
            var saveCommand = new RelayCommand(async p => await this.StartSaveAsync());
            this.InputBindings.Add(new KeyBinding(saveCommand, Key.S, ModifierKeys.Control));
            this.InputBindings.Add(new KeyBinding(saveCommand, Key.Return, ModifierKeys.Control));
        }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private async void OnStartEditingClicked(object sender, RoutedEventArgs e)
        {
            await this.StartSaveAsync();
        }

        private async Task StartSaveAsync()
        {
            var viewModel = this.DataContext as EditCollectiveCollectionsDialogViewModel;
            if (viewModel != null)
            {
                await viewModel.StartMultipleEditAsync();
            }

            // Close runs only after the awaited edit finishes, so the window stays open while the
            // edit runs. If StartMultipleEditAsync throws, this line is not reached.
            this.Close();
        }
    }
}
