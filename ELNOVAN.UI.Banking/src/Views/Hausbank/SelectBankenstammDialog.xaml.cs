/*
 * Links the bank selection dialog to its view model. After the first load it waits once for the
 * view model to finish activating, then selects and scrolls to the entry that matches the
 * preselected bank. Enter in the filter box reloads the list, and a double-click on the grid
 * confirms the choice.
 */
using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Banking.ViewModels.Hausbank;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ELNOVAN.UI.Banking.Views.Hausbank
{
	/// <summary>
	/// Interaction logic for SelectBankenstammDialog.xaml
	/// </summary>
	public partial class SelectBankenstammDialog
	{
		public SelectBankenstammDialog()
		{
			this.InitializeComponent();

			Loaded += SelectBankenstammDialog_Loaded;
		}

		void SelectBankenstammDialog_Loaded(object sender, RoutedEventArgs e)
		{
			var viewModel = this.DataContext as ISelectBankenstammViewModel;

			if (viewModel != null)
			{
				viewModel.FinishedActivating += this.viewModel_FinishedActivating;
			}

			// The handler removes itself, so the subscription happens only on the first load.
			Loaded -= SelectBankenstammDialog_Loaded;
		}

		void viewModel_FinishedActivating(object sender, EventArgs e)
		{
			var viewModel = this.DataContext as ISelectBankenstammViewModel;

			if (viewModel != null && viewModel.PreselectedBankenstamm != null)
			{
				// An entry must match both the clearing number and the branch ID; if none does,
				// FirstOrDefault returns null and the selection is cleared.
				viewModel.SelectedBankenstamm = viewModel.BankenstammList.FirstOrDefault(b => b.ClearingNummer == viewModel.PreselectedBankenstamm.ClearingNummer && b.FilialeID == viewModel.PreselectedBankenstamm.FilialeID);
				this.dataGrid.ScrollIntoView(viewModel.SelectedBankenstamm);
			}

			// Unsubscribing here makes the preselection run once per dialog.
			viewModel.FinishedActivating -= this.viewModel_FinishedActivating;
		}

		private void OnFilterKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				var viewModel = this.DataContext as ISelectBankenstammViewModel;

				// The returned task is not awaited, so the key handler returns at once.
				if (viewModel != null)
					viewModel.LoadBankenstammAsync(true);
			}
		}

		private void RadGridView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			var viewModel = this.DataContext as SelectBankenstammDialogViewModel;

			if (viewModel != null)
				viewModel.ConfirmCommand.Execute(null);

			// The event is marked handled even when no view model is found, so the double-click
			// stops here.
			e.Handled = true;
		}
	}
}
