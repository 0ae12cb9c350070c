namespace ELNOVAN.UI.Shell.Dialogs
{

    public class EditPasswordDialog : Telerik.Windows.Controls.RadWindow, System.Windows.Markup.IComponentConnector
    {
        private bool _contentLoaded;

        public EditPasswordDialog()
        {
            this.InitializeComponent();
            this.Loaded += EditPasswordDialog_Loaded;
        }

        private void EditPasswordDialog_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Window mainWindow = System.Windows.Application.Current.MainWindow;
            this.Left = mainWindow.Left + (mainWindow.Width - this.ActualWidth) / 2;
            this.Top = mainWindow.Top + (mainWindow.Height - this.ActualHeight) / 2;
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
            System.Uri resourceLocater = new System.Uri("/A-TWIN.APPS;component/dialogs/editpassworddialog.xaml", System.UriKind.Relative);

#line 1 "..\..\..\..\A-TWIN.APPS\Dialogs\EditPasswordDialog.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

#line default
#line hidden
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
    }
}
