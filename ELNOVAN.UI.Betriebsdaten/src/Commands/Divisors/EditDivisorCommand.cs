using ELNOVAN.UI.Betriebsdaten.ViewModels.Divisors;
using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Common.Base;

namespace ELNOVAN.UI.Betriebsdaten.Commands.Divisors
{
	/// <summary>
	/// Command which opens the edit divisor view.
	/// </summary>
	public class EditDivisorCommand : BaseCommand
	{
		private DivisorOverviewViewModel viewModel;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="viewModel"><see cref="DivisorOverviewViewModel"/></param>
		public EditDivisorCommand( DivisorOverviewViewModel viewModel )
		{
			this.viewModel = viewModel;
		}

		/// <summary>
		/// This command can be executed only if a divisor is selected.
		/// </summary>
		/// <param name="parameter">This parameter isn't used.</param>
		/// <returns>Returns true if the command can be executed.</returns>
		public override bool CanExecute( object parameter )
		{
			return ( viewModel != null ) && ( viewModel.SelectedDivisorListItem != null );
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="parameter">The parameter is not used.</param>
		public override void Execute( object parameter )
		{
			if ( CanExecute( parameter ) )
			{
				// The selected item is handed over before the switch, so the edit view finds it
				// when it opens.
				viewModel.BetriebsdatenViewModel.DivisorEditViewModel.DivisorListItemEntry = viewModel.SelectedDivisorListItem;
				new SwitchBetriebsdatenViewCommand( viewModel.BetriebsdatenViewModel, BetriebsdatenViewType.DivisorEdit ).Execute( null );
			}
		}
	}
}
