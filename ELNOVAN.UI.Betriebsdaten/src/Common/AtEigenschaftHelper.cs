/*
 * Looks up property entries (AtEigenschaft) in the shared cache by type, language and validity
 * year. Most public methods pass a type constant to GetByType, which narrows the cache to that
 * type and hands the result to GetByQuery for the language and year filter. Several of them then
 * sort by ElementCode. All lookups read AtSharedCache.AtEigenschafts as it is, so they find
 * nothing until AtSharedCache.LoadAtEigenschaftAsync has filled it. GetByType and GetByQuery
 * return null instead of throwing when an exception occurs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Extensions;

namespace ELNOVAN.UI.Betriebsdaten.Common
{
	public static class AtEigenschaftHelper
	{
		public static List<AtEigenschaft> GetUnits(int languageCode, int currentYear)
		{
			// Unit entries come back in cache order, unlike the lookups below that sort by
			// ElementCode.
			return GetByType((int)BetriebsdatenExtensions.DataType.Unit, languageCode, currentYear);
		}

		public static List<AtEigenschaft> GetDivisorUnits(int languageCode, int currentYear)
		{
			try
			{
				// Narrows the cache to unit entries first and then applies the language and year
				// filter through GetByQuery. Any exception yields null.
				return GetByQuery(AtSharedCache.AtEigenschafts.Where(e => e.Typ == (int)BetriebsdatenExtensions.DataType.Unit).ToList(), languageCode, currentYear);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public static List<AtEigenschaft> GetDivisorUnitsSmall(int languageCode, int currentYear)
		{
			// Returns a new empty list without consulting the language or year.
			return new List<AtEigenschaft>();
		}

		public static List<AtEigenschaft> GetProductionKatastarZones(int languageCode, int currentYear)
		{
			return GetByType((int)BetriebsdatenExtensions.DataType.ProductionKatasterZone, languageCode, currentYear).OrderBy(e => e.ElementCode)
													 .ToList();
		}

		public static List<AtEigenschaft> GetProductionForms(int languageCode, int currentYear)
		{
			return GetByType((int)BetriebsdatenExtensions.DataType.ProductionForm, languageCode, currentYear).OrderBy(e => e.ElementCode)
													  .ToList();
		}

		public static List<AtEigenschaft> GetOperationTypes(int languageCode, int currentYear)
		{
			return GetByType((int)BetriebsdatenExtensions.DataType.OperationType, languageCode, currentYear).OrderBy(e => e.ElementCode)
													  .ToList();
		}

		public static List<AtEigenschaft> GetRegions(int languageCode, int currentYear)
		{
			return GetByType((int)BetriebsdatenExtensions.DataType.Region, languageCode, currentYear).OrderBy(e => e.ElementCode)
													 .ToList();
		}

		public static List<AtEigenschaft> GetSizes(int languageCode, int currentYear)
		{
			return GetByType((int)BetriebsdatenExtensions.DataType.Size, languageCode, currentYear).OrderBy(e => e.ElementCode)
												   .ToList();
		}

		public static List<AtEigenschaft> GetPropertyRelations(int languageCode, int currentYear)
		{
			return GetByType((int)BetriebsdatenExtensions.DataType.PropertyRelation, languageCode, currentYear).OrderBy(e => e.ElementCode)
															 .ToList();
		}

		public static List<AtEigenschaft> GetAgriculturalStatistics(int languageCode, int currentYear)
		{
			return GetByType((int)BetriebsdatenExtensions.DataType.AgriculturalStatistics, languageCode, currentYear).OrderBy(e => e.ElementCode)
																	.ToList();
		}

		public static List<AtEigenschaft> GetGlobalDivisorBetriebUnit(int languageCode, int currentYear)
		{
			try
			{
				// Keeps only the unit entries for hectare farm size and for work-hour amounts, and
				// these still have to pass the language and year filter.
				return GetByQuery(AtSharedCache.AtEigenschafts.Where(e => e.Typ == (int)BetriebsdatenExtensions.DataType.Unit
																		  && (e.ElementCode == (int)BetriebsdatenExtensions.Unit.HectareAnzahlBetriebsgrösse
																			  || e.ElementCode == (int)BetriebsdatenExtensions.Unit.StundenArbeitbetrag)),
					languageCode,
					currentYear);
			}
			catch
			{
				return null;
			}
		}

		public static List<AtEigenschaft> GetDivisorTypes(int languageCode, int currentYear)
		{
			// Returns the status entries except Stundenbeträge, ordered by SequenzNummer rather
			// than by ElementCode.
			return GetByType((int)BetriebsdatenExtensions.DataType.Status, languageCode, currentYear).Where(n => n.ElementCode != (int)BetriebsdatenExtensions.Status.Stundenbeträge)
														.OrderBy(e => e.SequenzNummer)
														.ToList();
		}

		/// <summary>
		/// Returns the list of AtEigenschafts with specified column <c>Typ</c> value.
		/// </summary>
		/// <param name="type">The column <c>Typ</c> value to search with.</param>
		/// <param name="languageCode">The column <c>Sprache</c> value to search with.</param>
		/// <param name="currentYear">The year the entries must be valid in, or <c>null</c> for any year.</param>
		/// <returns>All AtEigenschafts that complies with the specified column <c>Typ</c>, column <c>Sprache</c> and <paramref name="currentYear"/> values.</returns>
		internal static List<AtEigenschaft> GetByType(int type, int languageCode, int? currentYear = null)
		{
			try
			{
				return GetByQuery(AtSharedCache.AtEigenschafts.Where(e => e.Typ == type), languageCode, currentYear);
			}
			catch
			{
				return null;
			}
		}

		internal static List<AtEigenschaft> GetByQuery(IEnumerable<AtEigenschaft> query, int languageCode, int? currentYear = null)
		{
			try
			{
				// Year bounds are inclusive: an entry valid from 2018 to 2022 passes for 2018,
				// 2020 and 2022 but not for 2023. When currentYear is null only the language is
				// checked, which is what GetByType does when no year is given.
				return query.Where(e => e.Sprache == languageCode
										&& (currentYear == null
											|| (e.GueltigAbJahr <= currentYear
												&& e.GueltigBisJahr >= currentYear)))
							.ToList();
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
