/*
 * Code-behind for a dialog with two choice handlers. Each one writes its transmission choice into
 * DialogResult on the bound view model, if the DataContext is that type, and then closes the
 * window.
 */
namespace ELNOVAN.UI.Banking.Views.Kontoabgleich
{
	using System.Windows;
	using ELNOVAN.UI.Banking.Model;
	using ELNOVAN.UI.Banking.ViewModels.Kontoabgleich;

	public partial class BankInstituteDialogView
	{
		public BankInstituteDialogView()
		{
			this.InitializeComponent();
		}

		private void OnManualTransmission(object sender, RoutedEventArgs e)
		{
			var viewModel = this.DataContext as BankInstituteDialogViewModel;
			if (viewModel != null)
			{
				viewModel.DialogResult = BankInstituteDialogResult.ManualTransmission;
			}

			// The window closes even without a matching view model, and DialogResult is then left
			// unset.
			this.Close();
		}

		private void OnCrealogixTransmission(object sender, RoutedEventArgs e)
		{
			var viewModel = this.DataContext as BankInstituteDialogViewModel;
			if (viewModel != null)
			{
				viewModel.DialogResult = BankInstituteDialogResult.CrealogixTransmission;
			}

			this.Close();
		}
	}
}
