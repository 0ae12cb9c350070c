using ELNOVAN.UI.Betriebsdaten.ViewModels.Delivery;
using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Common.Base;

namespace ELNOVAN.UI.Betriebsdaten.Commands.Delivery
{
	/// <summary>
	/// Opens the edit view with the values of the selected deliveries.
	/// </summary>
	public class EditDeliveryCommand : BaseCommand
	{
		private DeliveryOverviewViewModel viewModel;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="viewModel"><see cref="DeliveryOverviewViewModel"/></param>
		public EditDeliveryCommand( DeliveryOverviewViewModel viewModel )
		{
			this.viewModel = viewModel;
		}

		/// <summary>
		/// This command can be executed only if a delivery is selected.
		/// </summary>
		/// <param name="parameter">This parameter isn't used.</param>
		/// <returns>Returns true if the command can be executed.</returns>
		public override bool CanExecute( object parameter )
		{
			return ( viewModel != null ) && ( viewModel.SelectedDeliveryItem != null );
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="parameter">The parameter is not used.</param>
		public override void Execute( object parameter )
		{
			if ( CanExecute( parameter ) )
			{
				viewModel.BetriebsdatenViewModel.DeliveryEditViewModel.DeliveryEntry = viewModel.SelectedDeliveryItem;
				// The flag is only true while the view switch runs, so the overview can tell a
				// switch to the edit view apart from other view changes.
				viewModel.BetriebsdatenViewModel.DeliveryOverviewViewModel.IsSwitchingToEditView = true;
				new SwitchBetriebsdatenViewCommand( viewModel.BetriebsdatenViewModel, BetriebsdatenViewType.DeliveryEdit ).Execute( null );
				viewModel.BetriebsdatenViewModel.DeliveryOverviewViewModel.IsSwitchingToEditView = false;
			}
		}
	}
}
