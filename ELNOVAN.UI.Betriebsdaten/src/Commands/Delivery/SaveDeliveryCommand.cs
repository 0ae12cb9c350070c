using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands.Base;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Delivery;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System.Threading.Tasks;
using ELNOVAN.Common.Betriebsdaten;

namespace ELNOVAN.UI.Betriebsdaten.Commands.Delivery
{
	/// <summary>
	/// Save the entries of the delivery as a new delivery or triggers an update for an existing one.
	/// The user got the feedback, if the saving or update failed.
	/// </summary>
	public class SaveDeliveryCommand : BaseLockableAsyncCommand
	{
		private DeliveryEditBaseViewModel viewModel;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="viewModel"><see cref="DeliveryEditBaseViewModel"/></param>
		public SaveDeliveryCommand( DeliveryEditBaseViewModel viewModel )
		{
			this.viewModel = viewModel;
		}

		/// <summary>
		/// This command can be executed only if the delivery form is valid.
		/// </summary>
		/// <param name="parameter">This parameter isn't used.</param>
		/// <returns>Returns true if the command can be executed.</returns>
		public override bool CanExecute( object parameter )
		{
			return ( viewModel != null ) && ( viewModel.DeliveryEntry != null )
						&& base.CanExecute( parameter );
		}

		/// <summary>
		/// Asynchronously executes the command.
		/// </summary>
		/// <param name="parameter">The parameter is not used.</param>
		public override async Task ExecuteAsync( object parameter )
		{
			viewModel.BetriebsdatenViewModel.IsBusy = true;
			try
			{

			// Mandant and fiscal year are always overwritten from the current session before
			// saving.
			viewModel.DeliveryEntry.MandantID = SecurityUserCache.Current.CurrentMandantID;
			viewModel.DeliveryEntry.GeschaeftsJahr = SecurityUserCache.Current.CurrentYear;
			
			Lieferung lieferung = await new CP.Betriebsdaten.Betriebsdaten().SaveLieferungAsync( SecurityUserCache.Current, viewModel.DeliveryEntry );

			// On errors, the returned delivery with its error state replaces the entry and the
			// user stays in the edit view; a null return is treated as success and switches back
			// to the overview.
			if ( lieferung != null && lieferung.HasErrors )
			{
				viewModel.DeliveryEntry = lieferung;
				string message = lieferung.GetAllErrorsAsString();
				// The alert reuses the plot title text.
				DialogService.Current.Alert( message, BetriebsdatenLocalization.PlotCannotBeSavedTitle );
			}
			else
			{
				new SwitchBetriebsdatenViewCommand( viewModel.BetriebsdatenViewModel, BetriebsdatenViewType.DeliveryOverview ).Execute( null );
			}

			}
			finally
			{
				viewModel.BetriebsdatenViewModel.IsBusy = false;
			}
		}		
	}
}
