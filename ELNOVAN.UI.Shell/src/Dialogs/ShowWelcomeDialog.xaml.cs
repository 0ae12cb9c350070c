/*
 * Shows the welcome PDF in a viewer and closes once the view model's NextAsync has finished after
 * OK.
 */
namespace ELNOVAN.UI.Shell.Dialogs
{
    public partial class ShowWelcomeDialog : Telerik.Windows.Controls.RadWindow
    {
        public ShowWelcomeDialog()
        {
            this.InitializeComponent();
        }

        private void LoadFromStream(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Reflection.Assembly a = System.Reflection.Assembly.GetExecutingAssembly();

            System.IO.Stream fileStream;
            // A LanguageCode of 1 selects the Welcome-de resource, and any other code gets
            // Welcome-fr. The manifest names must match the embedded resource names exactly, or
            // GetManifestResourceStream returns null.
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
                // Close waits for NextAsync, so the dialog stays up while it runs.
                this.Close();
            }
        }
    }
}
