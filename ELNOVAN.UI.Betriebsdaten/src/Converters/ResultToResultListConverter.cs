using System;
using System.Collections.Generic;
using System.Linq;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Divisors;

namespace ELNOVAN.UI.Betriebsdaten.Converters
{
	/// <summary>
	/// Hilfsklasse um Abfrageergebnisse, wie zum Beispiel für Divisoren, in ein selber 
	/// definiertes Model umzuwandeln.
	/// </summary>
	public static class ResultToResultListConverter
	{
		/// <summary>
		/// Wandelt das übergebene Divisor Abfrageergebnis in eine Liste vom Typ DivisorListItem um.
		/// </summary>
		/// <param name="result">Liste vom Typ Divisor</param>
		/// <returns></returns>
		public static List<DivisorListItem> ConvertToDivisorResultList(List<Divisor> result)
		{
			// Builds one list row per cost account number from the flat divisor results.
			List<DivisorListItem> divisorListItems = new List<DivisorListItem>();

			// Grouping by KostenkontoNr merges the size, performance and free divisors of one
			// account into a single row.
			var query = from d in result
						group d by d.KostenkontoNr into g
						select g;

			foreach (var entries in query)
			{
				DivisorListItem item = new DivisorListItem();

				// Each entry fills only the slot for its own Art. If two entries share an Art, the
				// later one overwrites the earlier. Entries whose Art matches no case only set
				// Jahr and the account fields.
				foreach (Divisor entry in entries)
				{
					item.Jahr = entry.Jahr;
					item.KostenkontoNr = entry.KostenkontoNr;

					if (AccountsCache.AllActiveCostUnits.Any(n => n.KontoNr == entry.KostenkontoNr))
					{
						item.KostenkontoBezeichnung = AccountsCache.AllActiveCostUnits.Find(v => v.KostenkontoNr == entry.KostenkontoNr).Description;
					}

					switch ((DivisorArt)entry.Art)
					{
						case DivisorArt.Size:
							item.DivisorUmfang = entry;
							item.DivisorUmfangType = entry.Type;
							// A missing value is shown as 0.
							item.DivisorUmfangValue = entry.Value ?? 0;
							item.DivisorUmfangUnit = entry.Text;
							item.DivisorUmfangDecimals = entry.Decimals;
							break;
						case DivisorArt.Performance:
							item.DivisorLeistung = entry;
							item.DivisorLeistungType = entry.Type;
							item.DivisorLeistungValue = entry.Value ?? 0;
							item.DivisorLeistungUnit = entry.Text;
							item.DivisorLeistungDecimals = entry.Decimals;
							break;
						case DivisorArt.Free:
							item.DivisorFree = entry;
							item.DivisorFreeType = entry.Type;
							item.DivisorFreeValue = entry.Value ?? 0;
							item.DivisorFreeUnit = entry.Text;
							item.DivisorFreeDecimals = entry.Decimals;
							break;
					}
				}

				divisorListItems.Add(item);
			}

			return divisorListItems;
		}

		/// <summary>
		/// Copies one saved divisor into an existing row and routes its validation errors by
		/// divisor kind.
		/// </summary>
		public static DivisorListItem ConvertToDivisorResultListItem(DivisorListItem item, Divisor result, DivisorEditBaseViewModel viewModel)
		{
			item.Jahr = result.Jahr;
			item.KostenkontoNr = result.KostenkontoNr;
			// Stays empty when Art matches no case, so the error keys below then carry no kind
			// suffix.
			string typeName = string.Empty;

			if (AccountsCache.AllActiveCostUnits.Any(n => n.KontoNr == result.KostenkontoNr))
			{
				item.KostenkontoBezeichnung = AccountsCache.AllActiveCostUnits.Find(v => v.KostenkontoNr == result.KostenkontoNr).Description;
			}

			switch ((DivisorArt)result.Art)
			{

				case DivisorArt.Size:
					item.DivisorUmfangType = result.Type;
					item.DivisorUmfangValue = result.Value ?? 0;
					item.DivisorUmfangUnit = result.Text;
					item.DivisorUmfangDecimals = result.Decimals;
					typeName = "Umfang";
					break;
				case DivisorArt.Performance:
					item.DivisorLeistungType = result.Type;
					item.DivisorLeistungValue = result.Value ?? 0;
					item.DivisorLeistungUnit = result.Text;
					item.DivisorLeistungDecimals = result.Decimals;
					typeName = "Leistung";
					break;
				case DivisorArt.Free:
					item.DivisorFreeType = result.Type;
					item.DivisorFreeValue = result.Value ?? 0;
					item.DivisorFreeUnit = result.Text;
					item.DivisorFreeDecimals = result.Decimals;
					typeName = "Free";
					break;
			}

			// Field errors and business errors are routed the same way. Both are added after the
			// values, so typeName is already set.
			foreach (var error in result.Errors)
			{
				AddError(item, typeName, error, viewModel);
			}

			foreach(var error in result.BusinessErrors)
			{
				AddError(item, typeName, error, viewModel);
			}

			return item;
		}
		
		/// <summary>
		/// Analysiert einen Feldfehler und leitet ihn in die entsprechende Fehlerliste weiter.
		/// Divisoren werden aber nicht im ValidationSummary angezeigt. Die Funktion ist in diese
		/// Klasse ausgelagert worden da der Divisor beim Parsen in der ViewModel Klasse nicht
		/// bekannt ist. 
		/// </summary>
		/// <param name="item">Respektive Divisor</param>
		/// <param name="typeName">Art des Divisors.</param>
		/// <param name="error">Feldname</param>
		/// <param name="viewModel">View Model mit der verknüpften View</param>
		private static void AddError(DivisorListItem item, string typeName, KeyValuePair<string, List<string>> error, DivisorEditBaseViewModel viewModel)
		{
			// DivisorUmfangValue, DivisorLeistungValue, DivisorFreeValue
			if (error.Key == "Value")
			{
				// Value errors stay on the row, under keys such as DivisorUmfangValue. This key
				// form is assumed to match the row's property names.
				item.BusinessErrors.Add("Divisor" + typeName + error.Key, error.Value);
			}
			// SelectedDivisorUmfang, SelectedDivisorLeistung, SelectedDivisorFree
			else if (error.Key == "Type")
			{
				// Type and unit errors go to the view model, under the names of its selected-item
				// properties. Add throws if the same key is added twice.
				viewModel.BusinessErrors.Add("SelectedDivisor" + typeName, error.Value);
			}
			// SelectedDivisorUnitUmfang, SelectedDivisorUnitLeistung, SelectedDivisorUnitFree
			else if (error.Key == "Text")
			{
				// Errors with any key other than Value, Type or Text are dropped.
				viewModel.BusinessErrors.Add("SelectedDivisorUnit" + typeName, error.Value);
			}
		}
	}
}
