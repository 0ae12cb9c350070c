/*
 * Opens the modal year dialog for the client selected in the list, with the list view model as its
 * data context. The confirm command gets a close action, so the dialog closes once the confirm
 * command has finished. Before showing, it sets the selectable year range and preselects a
 * business year.
 */
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using ELNOVAN.UI.Management.Views.Mandanten;
using System;
using System.Windows;
using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
	public class SelectMandantCommand : BaseCommand
	{
		private MandantOverviewListViewModelBase viewModel;

		public SelectMandantCommand(MandantOverviewListViewModelBase viewModel)
		{
			this.viewModel = viewModel;
		}

		public override bool CanExecute(object parameter)
		{
			return viewModel != null && viewModel.SelectedMandant != null;
		}

		public override void Execute(object parameter)
		{
			if (CanExecute(parameter))
			{				
				SelectMandantYearDialog view = new SelectMandantYearDialog();
				view.DataContext = viewModel;
				// The confirm command calls this action when it finishes, whether or not loading
				// succeeded.
				viewModel.SelectedMandantConfirmCommand.CloseAction = () =>
				{
					view.Close();
				};
				// The range runs from the year of the client's first financial year to three years
				// after the current one. For example, a client starting in year Y, opened in year
				// N, can pick Y through N+3.
				viewModel.FirstPossibleBusinessYear = viewModel.SelectedMandant.StartFinancialYear.Year;
				viewModel.LastPossibleBusinessYear = DateTime.Now.Year + 3;

				// A session year inside the range is kept. One above the range is clamped to the
				// last year. Zero or a year before the first goes to the first year.
				if ((SecurityUserCache.Current.CurrentYear > 0) &
					(SecurityUserCache.Current.CurrentYear >= viewModel.FirstPossibleBusinessYear) &
					(SecurityUserCache.Current.CurrentYear <= viewModel.LastPossibleBusinessYear))
				{
					viewModel.SelectedBusinessYear = SecurityUserCache.Current.CurrentYear;
				}
				else if (SecurityUserCache.Current.CurrentYear > viewModel.LastPossibleBusinessYear)
				{
					viewModel.SelectedBusinessYear = viewModel.LastPossibleBusinessYear;
				}
				else
				{
					viewModel.SelectedBusinessYear = viewModel.FirstPossibleBusinessYear;
				}
				view.Owner = (ContentControl)Application.Current.MainWindow;
				// ShowDialog blocks until the dialog is closed, either through the close action or
				// by the user.
				view.ShowDialog();
			}
		}
	}
}
