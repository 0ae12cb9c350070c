/*
 * Hosts the password change dialog. It centres itself over the main window once loaded and copies
 * both password boxes into the view model's user on every change.
 */
namespace ELNOVAN.UI.Shell.Dialogs
{

    public partial class EditPasswordDialog : Telerik.Windows.Controls.RadWindow
    {
        public EditPasswordDialog()
        {
            this.InitializeComponent();
            this.Loaded += EditPasswordDialog_Loaded;
        }

        private void EditPasswordDialog_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Window mainWindow = System.Windows.Application.Current.MainWindow;
            // Centring example: a main window at Left 100 and Width 1000 with a dialog 400 wide
            // gives 100 + (1000 - 400) / 2 = 400.
            this.Left = mainWindow.Left + (mainWindow.Width - this.ActualWidth) / 2;
            this.Top = mainWindow.Top + (mainWindow.Height - this.ActualHeight) / 2;
        }

        /// <summary>
        /// RadPasswordBox.Password takes no binding, so the typed passwords are handed to the user here.
        /// </summary>
        private void OnPasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // Both boxes are copied whichever one fired; with no user, nothing is stored.
            if (this.DataContext is ELNOVAN.UI.Management.ViewModels.EditPasswordViewModel viewModel && viewModel.User != null)
            {
                viewModel.User.Password = this.passwordBox.Password;
                viewModel.User.PasswordConfirmation = this.passwordConfirmationBox.Password;
            }
        }
    }
}
