/*
 * Code-behind of the login dialog. It prefills the password box from the LoginViewModel once and
 * keeps the view model's Password in step with the box. It styles the hosting window when loaded,
 * and maps Return to the login command and Escape to closing.
 */
namespace ELNOVAN.UI.Shell.Dialogs
{

    public partial class LoginDialog : Telerik.Windows.Controls.RadWindow
    {
        public LoginDialog()
        {
            this.InitializeComponent();
            this.DataContextChanged += LoginDialog_DataContextChanged;
        }

        private void LoginDialog_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Unsubscribing first makes this run only for the first DataContext, so later changes
            // do not overwrite what the user typed.
            this.DataContextChanged -= LoginDialog_DataContextChanged;
            if (this.DataContext is ViewModels.LoginViewModel vm)
            {
                this.passwordBox.Password = vm.Password;
                if (!string.IsNullOrWhiteSpace(this.passwordBox.Password))
                {
                    // A prefilled password gets no reveal button; once the box is cleared,
                    // RadPasswordBox_PasswordChanged sets the button back to Always.
                    this.passwordBox.ShowPasswordButtonVisibility = Telerik.Windows.Controls.ShowPasswordButtonVisibilityMode.Never;
                }
            }
        }

        private void RadWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The host Window is styled only when the dialog sits directly in one. It then gets a
            // taskbar entry, the header as title, centring and the application icon.
            if (this.Parent is System.Windows.Window)
            {
                System.Windows.Window window = this.Parent as System.Windows.Window;
                window.ShowInTaskbar = true;
                window.Title = this.Header.ToString();
                window.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                window.Icon = new System.Windows.Media.Imaging.BitmapImage(new System.Uri("pack://application:,,,/Resources/MainWindowIcon.ico"));
            }

            this.userName.Focus();
        }

        private void RadPasswordBox_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            // The button is never hidden again here, so after a prefilled password is cleared it
            // stays visible for newly typed text.
            if (string.IsNullOrWhiteSpace(this.passwordBox.Password))
            {
                this.passwordBox.ShowPasswordButtonVisibility = Telerik.Windows.Controls.ShowPasswordButtonVisibilityMode.Always;
            }

            if (this.DataContext is ViewModels.LoginViewModel vm)
            {
                vm.Password = this.passwordBox.Password;
            }
        }

        private void RadPasswordBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return || e.Key == System.Windows.Input.Key.Escape)
            {
                // Both keys are ignored unless the DataContext is a LoginViewModel.
                if (this.DataContext is ViewModels.LoginViewModel vm)
                {
                    if (e.Key == System.Windows.Input.Key.Return)
                    {
                        vm.LoginCommand.Execute(null);
                    }
                    else if (e.Key == System.Windows.Input.Key.Escape)
                    {
                        this.Close();
                    }
                }
            }
        }
    }
}
