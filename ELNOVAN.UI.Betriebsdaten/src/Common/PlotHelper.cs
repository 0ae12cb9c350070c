/*
 * Supplies plot-related choice lists. Communities are parsed from an embedded CSV resource.
 * Cantons come from the cached property entries plus two extra choices. The three fixed plot
 * property types carry localized labels.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Helper;
using ELNOVAN.Common.Resources;
using ELNOVAN.UI.Betriebsdaten.Localization;

namespace ELNOVAN.UI.Betriebsdaten.Common
{
	public class PlotHelper
	{
		public static List<Community> GetCommunities(int userLanguageCode)
		{
			var gemeinden = new List<Community>();

			var gemeindenBezirke = CommonResources.GemeindenBezirke;

			// Encodes the resource text as UTF-8 into a memory stream so the CSV reader can parse
			// it, skipping empty lines.
			var csvReader = new CsvFileReader(new MemoryStream(Encoding.UTF8.GetBytes(gemeindenBezirke)), EmptyLineBehavior.Skip);
			var row = new List<string>();
			while (csvReader.ReadRow(row))
			{
				// Only rows with exactly five fields and a non-blank second field count. Field 1
				// is the community name and field 4 the canton abbreviation; the other fields are
				// ignored.
				if (row.Count == 5 && !string.IsNullOrWhiteSpace(row[1]))
				{
					gemeinden.Add(new Community
					              {
						              CommunityName = row[1],
						              CantonAbbreviation = row[4]
					              });
				}
			}

			// When a community name appears in several rows, only its first row is kept, so its
			// canton abbreviation comes from that row. The result is sorted by name.
			return gemeinden.DistinctBy(x => x.CommunityName).OrderBy(x => x.CommunityName).ToList();
		}

		public static List<Canton> GetCantons(int userLanguageCode)
		{
			var cantonList = new List<Canton>();

			// No year is passed, so canton entries of every validity year in the user's language
			// are included, sorted by Text.
			AtEigenschaftHelper.GetByType((int)BetriebsdatenExtensions.DataType.Canton, userLanguageCode).OrderBy(x => x.Text)
							   .ToList()
							   .ForEach(a => cantonList.Add(new Canton
															{
																CantonAbbreviation = a.KurzText,
																CantonCode = a.ElementCode,
																CantonName = a.Text
															}));

			// The two extra entries are added after sorting, so they always come last. The abroad
			// entry has code 0 and the empty choice has a null code, which lets callers tell them
			// apart from real cantons.
			cantonList.Add(new Canton
						   {
							   CantonName = BetriebsdatenLocalization.GrundstueckCantonAusland,
							   CantonCode = 0,
							   CantonAbbreviation = null
						   });
			cantonList.Add(new Canton
						   {
							   CantonName = BetriebsdatenLocalization.GrundstueckCantonEmpty,
							   CantonCode = null,
							   CantonAbbreviation = null
						   });

			return cantonList;
		}

		public static List<PlotPropertyType> GetPlotPropertyTypes()
		{
			return new List<PlotPropertyType>
				   {
					   new PlotPropertyType
					   {
						   PropertyTypeDesignation = BetriebsdatenLocalization.GrundstueckEigentum,
						   PropertyTypeEnum = PlotPropertyTypeEnum.Eigentum
					   },
					   new PlotPropertyType
					   {
						   PropertyTypeDesignation = BetriebsdatenLocalization.GrundstueckVollpacht,
						   PropertyTypeEnum = PlotPropertyTypeEnum.Vollpacht
					   },
					   new PlotPropertyType
					   {
						   PropertyTypeDesignation = BetriebsdatenLocalization.GrundstueckZupacht,
						   PropertyTypeEnum = PlotPropertyTypeEnum.Zupacht
					   }
				   };
		}
	}
}
