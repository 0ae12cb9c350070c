/*
 * Saves the edited divisor row as three divisors, one per DivisorArt (Umfang, Leistung, Free).
 * Each is matched to an existing divisor in the overview's DivisorList by art and KostenkontoNr,
 * or created new. The three saves are awaited in sequence, and each returned divisor is merged
 * into a clone of the edited row through ResultToResultListConverter. The clone then replaces the
 * row in the view model. If none of the results has errors, the view switches to the divisor
 * overview; otherwise the row is updated and an alert shows the combined error texts.
 */
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;

using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Commands.Base;
using ELNOVAN.UI.Betriebsdaten.Converters;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Divisors;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.Common.Betriebsdaten;

namespace ELNOVAN.UI.Betriebsdaten.Commands.Divisors
{
	/// <summary>
	/// Command which saves and updates the edited divisor.
	/// </summary>
	public class SaveDivisorCommand : BaseLockableAsyncCommand
	{
		/// <summary>
		/// This holds DivisorListItemEntry, BusinessErrors and the parent BetriebsdatenViewModel
		/// that all steps below use.
		/// </summary>
		private DivisorEditBaseViewModel viewModel;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="viewModel"><see cref="DivisorEditBaseViewModel"/></param>
		public SaveDivisorCommand( DivisorEditBaseViewModel viewModel )
		{
			this.viewModel = viewModel;
		}

		/// <summary>
		/// This command can be executed only if the divisor is valid.
		/// </summary>
		/// <param name="parameter">This parameter isn't used.</param>
		/// <returns>Returns true if the command can be executed.</returns>
		public override bool CanExecute( object parameter )
		{
			// DivisorListItemEntry is required because ExecuteAsync reads and clones it.
			return ( viewModel != null ) && ( viewModel.DivisorListItemEntry != null )
						&& base.CanExecute( parameter );
		}

		/// <summary>
		/// Asynchronously executes the command.
		/// </summary>
		/// <param name="parameter">The parameter is not used.</param>
		public override async Task ExecuteAsync( object parameter )
		{
			// ExecuteAsync does not call CanExecute itself; IsBusy is cleared in finally even if a
			// save throws.
			viewModel.BetriebsdatenViewModel.IsBusy = true;
			try
			{

			CP.Betriebsdaten.Betriebsdaten divisorsManager = new CP.Betriebsdaten.Betriebsdaten();

			// UpdateOrCreateDivisor modifies a matching divisor inside DivisorList in place before
			// the save is awaited.
			Divisor divisorEntryUmfang = await divisorsManager.SaveDivisorAsync(
				SecurityUserCache.Current,
				UpdateOrCreateDivisor(
					viewModel.BetriebsdatenViewModel.DivisorOverviewViewModel.DivisorList,
					viewModel.DivisorListItemEntry,
					DivisorArt.Umfang ) );

			Divisor divisorEntryLeistung = await divisorsManager.SaveDivisorAsync(
				SecurityUserCache.Current,
				UpdateOrCreateDivisor(
					viewModel.BetriebsdatenViewModel.DivisorOverviewViewModel.DivisorList,
					viewModel.DivisorListItemEntry,
					DivisorArt.Leistung ) );

			Divisor divisorEntryFree = await divisorsManager.SaveDivisorAsync(
				SecurityUserCache.Current,
				UpdateOrCreateDivisor(
					viewModel.BetriebsdatenViewModel.DivisorOverviewViewModel.DivisorList,
					viewModel.DivisorListItemEntry,
					DivisorArt.Free ) );

			// Every non-null result appends a line here, including results without errors.
			StringBuilder allErrorMessages = new StringBuilder();

			bool errorUmfang = false;
			bool errorLeistung = false;
			bool errorFree = false;

			// Earlier business errors are cleared before this save's results are merged.
			viewModel.BusinessErrors.Clear();

			// Results are merged into a copy, and the copy is assigned back as a new object below
			// instead of the bound entry being changed in place.
			DivisorListItem divisorListItemEntryTemp = (DivisorListItem)viewModel.DivisorListItemEntry.Clone();

			// A null result is skipped entirely and counts as no error.
			if ( divisorEntryUmfang != null )
			{
				errorUmfang = divisorEntryUmfang.HasErrors;
				ResultToResultListConverter.ConvertToDivisorResultListItem( divisorListItemEntryTemp, divisorEntryUmfang, viewModel );
				allErrorMessages.AppendLine( divisorEntryUmfang.GetAllErrorsAsString() );
			}

			if ( divisorEntryLeistung != null )
			{
				errorLeistung = divisorEntryLeistung.HasErrors;
				ResultToResultListConverter.ConvertToDivisorResultListItem( divisorListItemEntryTemp, divisorEntryLeistung, viewModel );
				allErrorMessages.AppendLine( divisorEntryLeistung.GetAllErrorsAsString() );
			}

			if ( divisorEntryFree != null )
			{
				errorFree = divisorEntryFree.HasErrors;
				ResultToResultListConverter.ConvertToDivisorResultListItem( divisorListItemEntryTemp, divisorEntryFree, viewModel );
				allErrorMessages.AppendLine( divisorEntryFree.GetAllErrorsAsString() );
			}

			viewModel.DivisorListItemEntry = divisorListItemEntryTemp;

			if ( !errorUmfang && !errorLeistung && !errorFree )
			{
				new SwitchBetriebsdatenViewCommand( viewModel.BetriebsdatenViewModel, BetriebsdatenViewType.DivisorOverview ).Execute( null );
			}
			else
			{
				viewModel.UpdateItem();
				// Newlines in the collected messages become "<br/>" before they are formatted into
				// the localized description.
				DialogService.Current.Alert( string.Format( BetriebsdatenLocalization.DivisorCannotBeSavedDescription, allErrorMessages.ToString().Replace( "\n", "<br/>" ) ), "Title" );
			}

			// This is set on both paths, so the overview remembers the newly assigned entry.
			viewModel.BetriebsdatenViewModel.DivisorOverviewViewModel.LastSelectedDivisorListItem = viewModel.DivisorListItemEntry;
			}
			finally
			{
				viewModel.BetriebsdatenViewModel.IsBusy = false;
			}
		}

		/// <summary>
		/// Updates or creates a divisor
		/// </summary>
		/// <param name="divisorList"><see cref="Divisor"/> list</param>
		/// <param name="item">The <see cref="DivisorListItem"/> to save</param>
		/// <param name="art"><see cref="DivisorArt"/> Defines if the divisor has kostenkontoType assigned or free</param>
		/// <returns>The divisor to update or save</returns>
		private static Divisor UpdateOrCreateDivisor(
			List<Divisor> divisorList,
			DivisorListItem item,
			DivisorArt art )
		{
			// Find returns the first divisor whose Art equals the enum cast to int and whose
			// KostenkontoNr equals the row's; otherwise it returns null.
			Divisor divisor = divisorList.Find( d => ( d.Art == ( int ) art ) && ( d.KostenkontoNr == item.KostenkontoNr ) );

			// These defaults (value 0, type 0, unit 0, decimals 2) stay only for an art outside
			// the three cases below.
			decimal? value = decimal.Zero;
			int type = 0;
			int unit = 0;
			int decimals = 2;

			switch ( art )
			{
				case DivisorArt.Umfang:
					value = item.DivisorUmfangValue;
					type = item.DivisorUmfangType;
					unit = item.DivisorUmfangUnit;
					decimals = item.DivisorUmfangDecimals;
					break;
				case DivisorArt.Leistung:
					value = item.DivisorLeistungValue;
					type = item.DivisorLeistungType;
					unit = item.DivisorLeistungUnit;
					decimals = item.DivisorLeistungDecimals;
					break;
				case DivisorArt.Free:
					value = item.DivisorFreeValue;
					type = item.DivisorFreeType;
					unit = item.DivisorFreeUnit;
					decimals = item.DivisorFreeDecimals;
					break;
			}

			// A new divisor is tagged as Kostenträger and takes year and mandant from the session.
			// An existing one has only value, unit, type and decimals overwritten, keeping its
			// KostenkontoType, Art and year; for example, a Leistung match gets
			// DivisorLeistungValue and the related fields.
			if ( divisor == null )
			{
				divisor = new Divisor
				{
					KostenkontoNr = item.KostenkontoNr,
					KostenkontoType = (int)ELNOVAN.Common.Enums.DivisorKostenkontoTypeEnum.Kostenträger,
					Type = type,
					Value = value,
					Text = unit,
					Decimals = decimals,
					Art = (int)art,
					Jahr = SecurityUserCache.Current.CurrentYear,
					MandantID = SecurityUserCache.Current.CurrentMandantID
				};
			}
			else
			{
				divisor.Value = value;
				divisor.Text = unit;
				divisor.Type = type;
				divisor.Decimals = decimals;			
			}
			return divisor;
		}
	}
}
