/*
 * Reads one of three prices from the cached guide price for a given year, code and price unit.
 */
using System;
using System.Linq;
using ELNOVAN.Common.Betriebsdaten;

namespace ELNOVAN.UI.Betriebsdaten.Common
{
	public class PriceIndicationHelper
	{
		public enum IndicationType
		{
			Preis,
			PreisVon,
			PreisBis
		}

		public static decimal? GetPriceIndication(int currentYear, int code, int preiseinheit, IndicationType indicationType)
		{
			decimal? value = 0;
			try
			{
				// If no record matches, the result is null. If more than one matches,
				// SingleOrDefault throws, which is caught and gives 0.
				var atRichtpreis = AtSharedCache.AtRichtpreises.SingleOrDefault(r => r.Rechnungsjahr == currentYear && r.Code == code && r.Preiseinheit == preiseinheit);
				if (indicationType == IndicationType.Preis)
				{
					value = atRichtpreis?.Preis;
				}
				else if (indicationType == IndicationType.PreisVon)
				{
					value = atRichtpreis?.PreisVon;
				}
				else if (indicationType == IndicationType.PreisBis)
				{
					value = atRichtpreis?.PreisBis;
				}
			}
			catch (Exception)
			{
				value = 0;
			}
			return value;
		}
	}
}
