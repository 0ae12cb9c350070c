namespace ELNOVAN.UI.Shell.Dialogs
{

    public class LoginDialog : Telerik.Windows.Controls.RadWindow, System.Windows.Markup.IComponentConnector
    {
        internal Telerik.Windows.Controls.RadMaskedTextInput userName;
        internal Telerik.Windows.Controls.RadPasswordBox passwordBox;
        private bool _contentLoaded;

        public LoginDialog()
        {
            this.InitializeComponent();
            this.DataContextChanged += LoginDialog_DataContextChanged;
        }

        private void LoginDialog_DataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            this.DataContextChanged -= LoginDialog_DataContextChanged;
            if (this.DataContext is ViewModels.LoginViewModel vm)
            {
                this.passwordBox.Password = vm.Password;
                if (!string.IsNullOrWhiteSpace(this.passwordBox.Password))
                {
                    this.passwordBox.ShowPasswordButtonVisibility = Telerik.Windows.Controls.ShowPasswordButtonVisibilityMode.Never;
                }
            }
        }

        private void RadWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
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

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/A-TWIN.APPS;component/dialogs/logindialog.xaml", System.UriKind.Relative);

#line 1 "..\..\..\..\A-TWIN.APPS\Dialogs\LoginDialog.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

#line default
#line hidden
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
            case 1:
                ((ELNOVAN.UI.Shell.Dialogs.LoginDialog)(target)).Loaded += this.RadWindow_Loaded;
                return;
            case 2:
                this.userName = ((Telerik.Windows.Controls.RadMaskedTextInput)(target));
                return;
            case 3:
                this.passwordBox = ((Telerik.Windows.Controls.RadPasswordBox)(target));
                this.passwordBox.PasswordChanged += this.RadPasswordBox_PasswordChanged;
                this.passwordBox.KeyUp += this.RadPasswordBox_KeyDown;
                return;
            default:
                this._contentLoaded = true;
                return;
            }
        }
    }
}
