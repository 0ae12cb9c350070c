/*
 * Holds process-wide, in-memory copies of four reference tables, fetched from the Betriebsdaten
 * service for the current security user. The helper classes in this namespace read these lists
 * directly. Each Load method fetches its table only while its list is empty, so repeated calls
 * cost nothing and a refetch needs ClearCache first. A null result from the service leaves the
 * list empty, so the next Load call tries again.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Betriebsdaten.Common
{
	/// <summary>
	/// Internal cached At_table.
	/// </summary>
	public static class AtSharedCache
	{
		/// <summary>
		/// The lists are created once and never replaced, only refilled, so references to them held
		/// elsewhere stay valid after ClearCache.
		/// </summary>
		public static List<AtVorratInventarProdukt> AtVorratInventarProdukts { get; } = new List<AtVorratInventarProdukt>();
		public static List<AtEigenschaft> AtEigenschafts { get; } = new List<AtEigenschaft>();
		public static List<AtRichtpreis> AtRichtpreises { get; } = new List<AtRichtpreis>();
		public static List<AtTierart> AtTierarts { get; } = new List<AtTierart>();
		public static int BusinessYear { get; set; }

		public static async Task LoadAtVorratInventarProduktAsync()
		{
			if (!AtVorratInventarProdukts.Any())
			{
				var atvorratInventarProdukt = await new ELNOVAN.CP.Betriebsdaten.Betriebsdaten().GetAllAtVorratInventarProduktAsync(SecurityUserCache.Current);
				if (atvorratInventarProdukt != null)
				{
					AtVorratInventarProdukts.AddRange(atvorratInventarProdukt);
				}
			}
		}

		public static async Task LoadAtEigenschaftAsync()
		{
			if (!AtEigenschafts.Any())
			{
				var atEigenschaften = await new ELNOVAN.CP.Betriebsdaten.Betriebsdaten().GetAllAtEigenschaftAsync(SecurityUserCache.Current);
				if (atEigenschaften != null)
				{
					AtEigenschafts.AddRange(atEigenschaften);
				}
			}
		}

		public static async Task LoadAtRichtpreisAsync()
		{
			if (!AtRichtpreises.Any())
			{
				var atRichtpreises = await new ELNOVAN.CP.Betriebsdaten.Betriebsdaten().GetAllAtRichtpreisAsync(SecurityUserCache.Current);
				if (atRichtpreises != null)
				{
					AtRichtpreises.AddRange(atRichtpreises);
				}
			}
		}

		public static async Task LoadAtTierartAsync()
		{
			if (!AtTierarts.Any())
			{
				var atTierarts = await new ELNOVAN.CP.Betriebsdaten.Betriebsdaten().GetAllAtTierartAsync(SecurityUserCache.Current);
				if (atTierarts != null)
				{
					AtTierarts.AddRange(atTierarts);
				}
			}
		}

		/// <summary>
		/// Empties all four tables so that the next Load call of each fetches fresh data.
		/// BusinessYear is left unchanged.
		/// </summary>
		public static void ClearCache()
		{
			AtEigenschafts.Clear();
			AtRichtpreises.Clear();
			AtTierarts.Clear();
			AtVorratInventarProdukts.Clear();
		}
	}
}
