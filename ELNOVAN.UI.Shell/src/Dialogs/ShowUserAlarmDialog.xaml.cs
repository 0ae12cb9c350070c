/*
 * Closes the alarm dialog after the view model's NextAsync completes. Without a
 * ShowUserAlarmDialogViewModel as DataContext, the click does nothing and the dialog stays open.
 */
namespace ELNOVAN.UI.Shell.Dialogs
{
    public partial class ShowUserAlarmDialog : Telerik.Windows.Controls.RadWindow
    {
        public ShowUserAlarmDialog()
        {
            this.InitializeComponent();
        }

        private async void OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.DataContext is ViewModels.ShowUserAlarmDialogViewModel viewModel)
            {
                await viewModel.NextAsync();
                this.Close();
            }
        }
    }
}
