using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands.Base;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Delivery;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Betriebsdaten.Commands.Delivery
{
	/// <summary>
	/// Opens a dialog where the user could confirm or cancel the deletion.
	/// After the confirmation, the deletion will be asynchronously triggered.
	/// The user got the feedback, when the deletion failed.
	/// </summary>
	public class DeleteDeliveryCommand : BaseLockableAsyncCommand
	{
		private DeliveryOverviewViewModel viewModel;

		/// <summary>
		/// The answer is stored in a field, so it is overwritten every time the command runs.
		/// </summary>
		private bool shouldDelete;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="viewModel"><see cref="DeliveryOverviewViewModel"/></param>
		public DeleteDeliveryCommand(DeliveryOverviewViewModel viewModel)
		{
			this.viewModel = viewModel;
		}

		/// <summary>
		/// This command can be executed only if a delivery is selected.
		/// </summary>
		/// <param name="parameter">This parameter isn't used.</param>
		/// <returns>Returns true if the command can be executed.</returns>
		public override bool CanExecute(object parameter)
		{
			return (viewModel != null) && (viewModel.SelectedDeliveryItem != null) && base.CanExecute(parameter);
		}

		/// <summary>
		/// Asynchronously executes the command.
		/// </summary>
		/// <param name="parameter">The parameter is not used.</param>
		public override async Task ExecuteAsync(object parameter)
		{
			// The user is asked before CanExecute is checked.
			shouldDelete = DialogService.Current.Confirm(BetriebsdatenLocalization.DeliveryDeleteDescription,
														BetriebsdatenLocalization.DeliveryDeleteTitle);

			if (CanExecute(parameter) && shouldDelete)
			{
				viewModel.BetriebsdatenViewModel.IsBusy = true;
				try
				{

				// On success the list is reloaded; on failure it is left as it was and only an
				// alert is shown.
				if (await new CP.Betriebsdaten.Betriebsdaten().DeleteLieferungAsync(SecurityUserCache.Current, viewModel.SelectedDeliveryItem))
				{
					await viewModel.LoadDeliveryListAsync();
				}
				else
				{
					DialogService.Current.Alert( BetriebsdatenLocalization.DeliveryDeleteFailedDescription,
												 BetriebsdatenLocalization.DeliveryDeleteFailedTitle );
				}


				}
				finally
				{
					// The busy flag is cleared even if the delete or the reload throws.
					viewModel.BetriebsdatenViewModel.IsBusy = false;
				}
			}
		}
	}
}
