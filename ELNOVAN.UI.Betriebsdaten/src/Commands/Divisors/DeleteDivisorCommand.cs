/*
 * Deletes the selected divisor row after the user confirms. A row can carry up to three divisors:
 * Umfang, Leistung and Free. Each non-null divisor gets the row's current value, decimals, type
 * and unit copied onto it and is deleted in sequence, and a missing divisor counts as success.
 * Only if all three results are true is the overview list reloaded; otherwise a failure alert is
 * shown and the list is left unchanged.
 */
using ELNOVAN.UI.Betriebsdaten.Commands.Base;
using System.Threading.Tasks;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Divisors;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.Common.Betriebsdaten;

namespace ELNOVAN.UI.Betriebsdaten.Commands.Divisors
{
	/// <summary>
	/// Command which deletes divisor asynchronously.
	/// </summary>
	public class DeleteDivisorCommand : BaseLockableAsyncCommand
	{
		private DivisorOverviewViewModel viewModel;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="viewModel"><see cref="DivisorOverviewViewModel"/></param>
		public DeleteDivisorCommand( DivisorOverviewViewModel viewModel )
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
			return ( viewModel != null ) && ( viewModel.SelectedDivisorListItem != null ) && base.CanExecute( parameter );
		}

		/// <summary>
		/// Asynchronously executes the command.
		/// </summary>
		/// <param name="parameter">The parameter is not used.</param>
		public override async Task ExecuteAsync( object parameter )
		{
			// CanExecute is evaluated after the user answers, so either a declined dialog or a
			// missing selection skips the deletion.
			bool shouldDelete = DialogService.Current.Confirm( BetriebsdatenLocalization.DivisorDeleteDescription,
														BetriebsdatenLocalization.DivisorDeleteTitle );

			if ( CanExecute( parameter )
				&& shouldDelete )
			{
				CP.Betriebsdaten.Betriebsdaten divisorsManager = new CP.Betriebsdaten.Betriebsdaten();
				// The item is captured once, and all three deletions work on it even if the
				// selection changes during the awaits.
				DivisorListItem listItem = viewModel.SelectedDivisorListItem;

				// Each flag starts as true, so a row without that divisor does not fail the
				// overall result.
				bool resultUmfang = true;
				bool resultLeistung = true;
				bool resultFree = true;
				Divisor divisorUmfang = listItem.DivisorUmfang;

				if ( divisorUmfang != null )
				{
					// The row's displayed fields are written onto the divisor object the list item
					// holds before it is sent for deletion.
					divisorUmfang.Value = listItem.DivisorUmfangValue;
					divisorUmfang.Decimals = listItem.DivisorUmfangDecimals;
					divisorUmfang.Type = listItem.DivisorUmfangType;
					divisorUmfang.Text = listItem.DivisorUmfangUnit;
					// Deletions run one after another, and a failure here does not stop the later
					// ones.
					resultUmfang = await divisorsManager.DeleteDivisorAsync( SecurityUserCache.Current, divisorUmfang );
				}

				Divisor divisorLeistung = listItem.DivisorLeistung;

				if ( divisorLeistung != null )
				{
					divisorLeistung.Value = listItem.DivisorLeistungValue;
					divisorLeistung.Decimals = listItem.DivisorLeistungDecimals;
					divisorLeistung.Type = listItem.DivisorLeistungType;
					divisorLeistung.Text = listItem.DivisorLeistungUnit;
					resultLeistung = await divisorsManager.DeleteDivisorAsync( SecurityUserCache.Current, divisorLeistung );
				}

				Divisor divisorFree = listItem.DivisorFree;

				if ( divisorFree != null )
				{
					divisorFree.Value = listItem.DivisorFreeValue;
					divisorFree.Decimals = listItem.DivisorFreeDecimals;
					divisorFree.Type = listItem.DivisorFreeType;
					divisorFree.Text = listItem.DivisorFreeUnit;
					resultFree = await divisorsManager.DeleteDivisorAsync( SecurityUserCache.Current, divisorFree );
				}

				// For example, if Umfang returns true, Leistung is absent (true) and Free returns
				// false, the alert is shown and no reload happens, although Umfang was already
				// deleted.
				if( resultUmfang && resultLeistung && resultFree)
				{
					await viewModel.LoadDivisorsListAsync();
				}
				else
				{
					DialogService.Current.Alert( BetriebsdatenLocalization.DivisorDeleteFailedDescription,
														BetriebsdatenLocalization.DivisorDeleteFailedTitle );
				}
			}
		}
	}
}
