namespace ELNOVAN.UI.Shell.Dialogs
{
    public class ShowWelcomeDialog : Telerik.Windows.Controls.RadWindow, System.Windows.Markup.IComponentConnector
    {
        internal Telerik.Windows.Controls.RadPdfViewer pdfViewer;
        private bool _contentLoaded;

        public ShowWelcomeDialog()
        {
            this.InitializeComponent();
        }

        private void LoadFromStream(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Reflection.Assembly a = System.Reflection.Assembly.GetExecutingAssembly();

            System.IO.Stream fileStream;
            if (ELNOVAN.UI.Common.Cache.SecurityUserCache.Current.LanguageCode == 1)
            {
                fileStream = a.GetManifestResourceStream("ELNOVAN.UI.Shell.Resources.Welcome-de.pdf");
            }
            else
            {
                fileStream = a.GetManifestResourceStream("ELNOVAN.UI.Shell.Resources.Welcome-fr.pdf");
            }

            this.pdfViewer.DocumentSource = new Telerik.Windows.Documents.Fixed.PdfDocumentSource(fileStream);
        }

        private async void OnOkClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.DataContext is ViewModels.ShowWelcomeDialogViewModel viewModel)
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
            System.Uri resourceLocater = new System.Uri("/A-TWIN.APPS;component/dialogs/showwelcomedialog.xaml", System.UriKind.Relative);

#line 1 "..\..\..\..\A-TWIN.APPS\Dialogs\ShowWelcomeDialog.xaml"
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
                this.pdfViewer.Loaded += this.LoadFromStream;
                return;
            case 2:
                ((Telerik.Windows.Controls.RadButton)(target)).Click += this.OnOkClicked;
                return;
            default:
                this._contentLoaded = true;
                return;
            }
        }
    }
}
