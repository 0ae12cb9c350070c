using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Betriebsdaten.Commands.Base;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels.GeneralInformation;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.Localization;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Betriebsdaten.Commands.GeneralInformation
{
	/// <summary>
	/// Command which saves the values of the GeneralInformationView.
	/// </summary>
	public class SaveGeneralInformationCommand : BaseLockableAsyncCommand
	{
		private GeneralInformationViewModel viewModel;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="viewModel"><see cref="GeneralInformationViewModel"/></param>
		public SaveGeneralInformationCommand( GeneralInformationViewModel viewModel )
		{
			this.viewModel = viewModel;
		}

		/// <summary>
		/// This command can be executed only if all needed entries are valid.
		/// </summary>
		/// <param name="parameter">This parameter isn't used.</param>
		/// <returns>Returns true if the command can be executed.</returns>
		public override bool CanExecute( object parameter )
		{
			return ( viewModel != null )
				&& base.CanExecute( parameter );
		}

		/// <summary>
		/// Asynchronously executes the command.
		/// </summary>
		/// <param name="parameter">The parameter is not used.</param>
		public override async Task ExecuteAsync( object parameter )
		{
			// All settings and divisors below are written in one pass; the busy flag is raised
			// first so the view stays blocked until every save has been awaited.
			if ( CanExecute( parameter ) )
			{
				this.viewModel.BetriebsdatenViewModel.IsBusy = true;
				bool result;
				try
				{

				CP.Management.Management managementManager = new CP.Management.Management();

				List<MandantSetting> mandantSettingsList = new List<MandantSetting>();
				// Each setting is looked up by key in the loaded settings, so an existing entry is
				// updated in place and only a missing key produces a new setting for the current
				// year and mandant.
				mandantSettingsList.Add( UpdateOrCreateMandantSetting( MandantSettingStrings.Produktionskatasterzone, viewModel.ProduktionKatasterZone ) );
				mandantSettingsList.Add( UpdateOrCreateMandantSetting( MandantSettingStrings.Produktionsform, viewModel.ProduktionForm ) );
				mandantSettingsList.Add( UpdateOrCreateMandantSetting( MandantSettingStrings.Zusatz1, viewModel.Zusatz1 ) );
				mandantSettingsList.Add( UpdateOrCreateMandantSetting( MandantSettingStrings.Zusatz2, viewModel.Zusatz2 ) );
				mandantSettingsList.Add( UpdateOrCreateMandantSetting( MandantSettingStrings.Zusatz3, viewModel.Zusatz3 ) );
				mandantSettingsList.Add( UpdateOrCreateMandantSetting( MandantSettingStrings.Zusatz4, viewModel.Zusatz4 ) );
				mandantSettingsList.Add( UpdateOrCreateMandantSetting( MandantSettingStrings.StatistikZuordnungBetriebstyp, viewModel.BetriebTyp ) );
				mandantSettingsList.Add( UpdateOrCreateMandantSetting( MandantSettingStrings.StatistikZuordnungRegion, viewModel.Region ) );
				mandantSettingsList.Add( UpdateOrCreateMandantSetting( MandantSettingStrings.StatistikZuordnungGroesse, viewModel.Groesse ) );
				mandantSettingsList.Add( UpdateOrCreateMandantSetting( MandantSettingStrings.StatistikZuordnungEigentumsverhaeltnis, viewModel.EigentumVerhaeltnis ) );
				mandantSettingsList.Add( UpdateOrCreateMandantSetting( MandantSettingStrings.StatistikZuordnungLandbauform, viewModel.LandbauformStatistik ) );

				// This result is carried through every divisor save below, so a single failed step
				// anywhere turns the final outcome false while the remaining saves still run.
				result = await managementManager.SaveMandantSettingsAsync( mandantSettingsList, SecurityUserCache.Current );

				CP.Betriebsdaten.Betriebsdaten betriebsdaten = new CP.Betriebsdaten.Betriebsdaten();

				// When the farm divisor has element code 19, the value is taken from the
				// GveAnwesend divisor, or 0 if that divisor is not in the list; otherwise the
				// present GVE total is stored with unit 26.
				if ( ( viewModel.GlobalDivisorBetrieb != null ) && ( viewModel.GlobalDivisorBetrieb.ElementCode == 19 ) )
				{
					// Depending on the viewmodel we store the global divisor for the farm or we used the divisor GVE Anwesend but stored the
					// global divisor for the farm as a negative value
					Divisor divisorGveAnwesend = viewModel.DivisorList.Find( d => d.Type == ( int ) DivisorType.GveAnwesend );
					result = await SaveDivisorAsync( betriebsdaten, DivisorType.GlobalDivisorBetrieb, divisorGveAnwesend != null ? divisorGveAnwesend.Value : 0, 19, result );
				}
				else
				{
					result = await SaveDivisorAsync( betriebsdaten, DivisorType.GlobalDivisorBetrieb, viewModel.GveTotalAnwesend, 26, result );
				}

				// The general-information divisor types (24, 3, 4, 13, 14, 6, 8), the ones the view
				// model reads back: GveEigene and GveTotalEigene both receive the own GVE total, and
				// GveAnwesend and GveTotalAnwesend both receive the present GVE total.
				result = await SaveDivisorAsync( betriebsdaten, DivisorType.GveEigene, viewModel.GveTotalEigene, 26, result );
				result = await SaveDivisorAsync( betriebsdaten, DivisorType.GveTotalEigene, viewModel.GveTotalEigene, 26, result );
				result = await SaveDivisorAsync( betriebsdaten, DivisorType.GveAnwesend, viewModel.GveTotalAnwesend, 26, result );
				result = await SaveDivisorAsync( betriebsdaten, DivisorType.GveTotalAnwesend, viewModel.GveTotalAnwesend, 26, result );

				result = await SaveDivisorAsync( betriebsdaten, DivisorType.ArbeitskrafteinheitenTotal, viewModel.ArbeitskrafteinheitenTotal, 47, result );
				result = await SaveDivisorAsync( betriebsdaten, DivisorType.VerbrauchereinheitenTotal, viewModel.VerbrauchereinheitenTotal, 48, result );

				}
				finally
				{
					// The busy flag is cleared before the alert, so the dialog is not shown over a
					// blocked view, and also when a save above throws.
					viewModel.BetriebsdatenViewModel.IsBusy = false;
				}

				if ( !result )
				{
					DialogService.Current.Alert( BetriebsdatenLocalization.SaveGeneralInformationFailed, 
												 BetriebsdatenLocalization.SaveGeneralInformationFailedTitle );
				}
				
			}
		}

		/// <summary>
		/// A null property is stored as "-1", so a cleared selection is still written as a value
		/// rather than skipped.
		/// </summary>
		private MandantSetting UpdateOrCreateMandantSetting( string key, AtEigenschaft eigenschaft )
		{
			MandantSetting mandantSetting = viewModel.MandantSettings.Find( m => m.Key == key );

			if ( mandantSetting == null )
			{
				mandantSetting = new MandantSetting
				{
					Key = key,
					Value = ( eigenschaft != null ? eigenschaft.ElementCode : -1 ).ToString(),
					Jahr = SecurityUserCache.Current.CurrentYear,
					MandantID = SecurityUserCache.Current.CurrentMandantID
				};
			}
			else
			{
				mandantSetting.Value = ( eigenschaft != null ? eigenschaft.ElementCode : -1 ).ToString();
			}

			return mandantSetting;
		}

		private MandantSetting UpdateOrCreateMandantSetting( string key, string value )
		{
			MandantSetting mandantSetting = viewModel.MandantSettings.Find( m => m.Key == key );

			if ( mandantSetting == null )
			{
				mandantSetting = new MandantSetting
				{
					Key = key,
					Value = value,
					Jahr = SecurityUserCache.Current.CurrentYear,
					MandantID = SecurityUserCache.Current.CurrentMandantID
				};
			}
			else
			{
				mandantSetting.Value = value;
			}

			return mandantSetting;
		}

		/// <summary>
		/// Instance shortcut that always works on this view model's divisor list.
		/// </summary>
		private async Task<bool> SaveDivisorAsync(
			CP.Betriebsdaten.Betriebsdaten betriebsdaten,
			DivisorType divisorType,
			decimal? value,
			int text,
			bool result )
		{
			return await SaveDivisorAsync(
			betriebsdaten,
			viewModel.DivisorList,
			divisorType,
			value,
			text,
			result );
		}

		/// <summary>
		/// Saves a divisor asynchronously and updates the divisors list of a viewmodel or creates a divisor with dataGridItems and saves it.
		/// </summary>
		/// <param name="betriebsdaten"><see cref="CP.Betriebsdaten.Betriebsdaten"/></param>
		/// <param name="divisorList"><see cref="Divisor"/> list</param>
		/// <param name="result">Indicates the last result carried on sequentially saving</param>
		/// <param name="divisorType"><see cref="DivisorType"/> type of divisor</param>    
		/// <param name="value">The value of the divisor</param>    
		/// <param name="text">The unit of the divisor</param>
		/// <returns>result as bool with the update</returns>
		public static async Task<bool> SaveDivisorAsync( 
			CP.Betriebsdaten.Betriebsdaten betriebsdaten,
			ObservableCollection<Divisor> divisorList,
			DivisorType divisorType,
			decimal? value,
			int text,
			bool result = true )
		{			
			// The saved divisor returned by the store replaces the list entry of the same type, or
			// is appended if none exists; a null return leaves the list unchanged and does not
			// count as a failure.
			Divisor divisor = await betriebsdaten.SaveDivisorAsync( 
				SecurityUserCache.Current,
				UpdateOrCreateDivisor( 
					divisorList,
					divisorType,
					value,
					text ) );

			// Update items of GridView (DivisorList)
			int divisorIndex = divisorList.ToList().FindIndex( d => d.Type == (int) divisorType );
			if ( ( divisorIndex >= 0 ) && ( divisor != null ) )
			{
				divisorList[ divisorIndex ] = divisor;
			}
			else if ( divisor != null )
			{
				divisorList.Add( divisor );
			}

			// Example: an earlier false result stays false even if this save succeeds, because the
			// result is combined with a logical and.
			result = result && ( ( divisor == null ) || ( !divisor.HasErrors ) );

			return result;
		}

		/// <summary>
		/// Updates or creates a divisor
		/// </summary>
		/// <param name="divisorList"><see cref="Divisor"/> list</param>
		/// <param name="divisorType"><see cref="DivisorType"/> type of divisor</param>    
		/// <param name="value">The value of the divisor</param>
		/// <param name="text">The unit of the divisor</param>
		/// <returns>The divisor to save</returns>
		private static Divisor UpdateOrCreateDivisor(
			IEnumerable<Divisor> divisorList,			
			DivisorType divisorType,
			decimal? value,
			int text )
		{
			// Divisors are matched by type only, so the list should hold at most one divisor per
			// type; a new one uses the numeric type as its cost account number.
			Divisor divisor = divisorList.ToList().Find( d => d.Type == (int) divisorType );

			if ( divisor == null )
			{
				divisor = new Divisor
				{
					KostenkontoNr = ( ( int ) divisorType ).ToString(),
					Type = ( int ) divisorType,
					Value = value,
					Text = text,
					Jahr = SecurityUserCache.Current.CurrentYear,
					MandantID = SecurityUserCache.Current.CurrentMandantID
				};
			}
			else
			{
				divisor.Value = value;
			}
			// Account type, kind, type and unit are reset on every save, so an existing divisor is
			// always brought back to these fixed values.
			divisor.KostenkontoType = (int)ELNOVAN.Common.Enums.DivisorKostenkontoTypeEnum.Globaldivisor;
			divisor.Art = 0;
			divisor.Type = ( int ) divisorType;
			divisor.Text = text;

			// Unit 19 gets two decimals and every other unit gets one.
			if ( text == 19 )
			{
				divisor.Decimals = 2;
			}
			else
			{
				divisor.Decimals = 1;
			}


			return divisor;
		}
	}
}
