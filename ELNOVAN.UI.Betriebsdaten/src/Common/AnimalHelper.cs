/*
 * Builds animal-related choice lists from the shared cache: animal types valid for a language,
 * year and balance account, and two fixed price-per-unit options labelled with localized unit
 * texts.
 */
using System.Collections.Generic;
using System.Linq;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Betriebsdaten.Model.AnimalInventory;

namespace ELNOVAN.UI.Betriebsdaten.Common
{
	public class AnimalHelper
	{
		public static List<AtTierart> GetAnimalTypes(int userLanguageCode, int userCurrentYear, string bilanzkonto)
		{
			return AtSharedCache.AtTierarts
				.Where(animalType => animalType.Sprache == userLanguageCode && animalType.GueltigAbJahr <= userCurrentYear && animalType.GueltigBisJahr >= userCurrentYear && animalType.Bilanzkonto == bilanzkonto)
				.ToList();
		}

		public static List<PricePerUnitTypeItem> GetAnimalUnitTypes(int userLanguageCode, int userCurrentYear)
		{
			// Pairs Alter with unit element code 6 and GewichtKg with code 20. Each label is the
			// Text of the cached unit with that code for the given language and year.
			return new List<PricePerUnitTypeItem>
				   {
					   new PricePerUnitTypeItem(PricePerUnitType.Alter, 6, AtEigenschaftHelper.GetUnits(userLanguageCode, userCurrentYear).Find(u => 6 == u.ElementCode).Text),
					   new PricePerUnitTypeItem(PricePerUnitType.GewichtKg, 20, AtEigenschaftHelper.GetUnits(userLanguageCode, userCurrentYear).Find(u => 20 == u.ElementCode).Text)
				   };
		}
	}
}
