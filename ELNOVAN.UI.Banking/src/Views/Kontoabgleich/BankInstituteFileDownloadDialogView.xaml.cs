/*
 * Code-behind for a download dialog: opening the downloaded file sets IsCamtImportedFromFile on
 * the bound view model, if there is one, and then closes the window.
 */
namespace ELNOVAN.UI.Banking.Views.Kontoabgleich
{
	using System.Windows;
	using ELNOVAN.UI.Banking.ViewModels.Kontoabgleich;

	public partial class BankInstituteFileDownloadDialogView
	{
		public BankInstituteFileDownloadDialogView()
		{
			this.InitializeComponent();
		}

		private void OnOpenDownloadedFile(object sender, RoutedEventArgs e)
		{
			var viewModel = this.DataContext as BankInstituteFileDownloadDialogViewModel;
			if (viewModel != null)
			{
				viewModel.IsCamtImportedFromFile = true;
			}

			this.Close();
		}
	}
}
