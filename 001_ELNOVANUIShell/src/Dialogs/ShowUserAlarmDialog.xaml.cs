namespace ELNOVAN.UI.Shell.Dialogs
{
    public class ShowUserAlarmDialog : Telerik.Windows.Controls.RadWindow, System.Windows.Markup.IComponentConnector
    {
        internal Telerik.Windows.Controls.RadPdfViewer pdfViewer;
        private bool _contentLoaded;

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

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (this._contentLoaded)
            {
                return;
            }
            this._contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/A-TWIN.APPS;component/dialogs/showuseralarmdialog.xaml", System.UriKind.Relative);

#line 1 "..\..\..\..\A-TWIN.APPS\Dialogs\ShowUserAlarmDialog.xaml"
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
                this.pdfViewer = ((Telerik.Windows.Controls.RadPdfViewer)(target));
                return;
            case 2:
                ((Telerik.Windows.Controls.RadButton)(target)).Click += this.OnClick;
                return;
            default:
                this._contentLoaded = true;
                return;
            }
        }
    }
}
