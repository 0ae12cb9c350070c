namespace ELNOVAN.UI.Shell.Dialogs
{

    public class TanLoginDialog : Telerik.Windows.Controls.RadWindow, System.Windows.Markup.IComponentConnector
    {
        internal Telerik.Windows.Controls.RadMaskedTextInput tanNumber;
        private bool _contentLoaded;

        public TanLoginDialog()
        {
            this.InitializeComponent();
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

            this.tanNumber.Focus();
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
            System.Uri resourceLocater = new System.Uri("/A-TWIN.APPS;component/dialogs/tanlogindialog.xaml", System.UriKind.Relative);

#line 1 "..\..\..\..\A-TWIN.APPS\Dialogs\TanLoginDialog.xaml"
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
                ((ELNOVAN.UI.Shell.Dialogs.TanLoginDialog)(target)).Loaded += this.RadWindow_Loaded;
                return;
            case 2:
                this.tanNumber = ((Telerik.Windows.Controls.RadMaskedTextInput)(target));
                return;
            default:
                this._contentLoaded = true;
                return;
            }
        }
    }
}
