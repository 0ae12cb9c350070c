/*
 * Data access for inventory rows (Inventar), keyed by mandant and business year and split by class
 * (InventoryClass) and kind (opening or final). Each method opens its own short-lived
 * ELNOVANDbContext and disposes it before returning, so no tracked state is shared between calls.
 * Most queries use a common filter pattern: an optional year and a tri-state flag on the DeleteTS
 * soft-delete timestamp. The year-rollover path reads a year with GetListByYear and passes each
 * row to CopyDataAsync, which writes an opening and a zeroed final row into the new year; batch
 * deletes remove rows directly in the database.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Management;
using ELNOVAN.DAL.Base;
using EntityFramework.Extensions;
using log4net;
using ELNOVAN.Common;

namespace ELNOVAN.DAL.Betriebsdaten
{
	/// <summary>
	/// Read and write access for Inventar entities; GetDbSet tells the generic DalBase which set to
	/// use, and ICopyInventory exposes the year-copy operations.
	/// </summary>
	public class InventarDal : DalBase<Inventar>, ICopyInventory<Inventar>
	{
		#region Fields

		/// <summary>
		/// Logger named after the declaring type, so log output is grouped under InventarDal.
		/// </summary>
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

		#region DalBase<Inventar> Implementation

		/// <summary>
		/// Only rows that are not soft-deleted (DeleteTS null) are returned, matching mandant,
		/// account, year and kind exactly; an unmatched combination yields an empty list.
		/// </summary>
		public async Task<List<Inventar>> GetInventarAsync(Guid mandantId, string accountNumber, int businessYear, InventoryKind inventarKind)
		{
			using (ELNOVANDbContext context = new ELNOVANDbContext())
			{
				return await context.Inventars.Where(i => i.MandantID == mandantId && i.Konto == accountNumber && i.Geschäftsjahr == businessYear &&
														  i.InventarArt == (int)inventarKind && i.DeleteTS == null).ToListAsync();
			}
		}

		/// <summary>
		/// Does not check DeleteTS, so a soft-deleted row is still returned; yields null when
		/// nothing matches, and SingleOrDefault throws if more than one row matches.
		/// </summary>
		public async Task<Inventar> GetInventarAsync(Guid mandantId, Guid inventoryId)
		{
			using (ELNOVANDbContext context = new ELNOVANDbContext())
			{
				return await context.Inventars.SingleOrDefaultAsync(i => i.MandantID == mandantId && i.InventarID == inventoryId);
			}
		}

		public async Task<List<Inventar>> GetAllInventarAsync(Guid mandantId, InventoryClass inventoryClass, int businessYear)
		{
			using (ELNOVANDbContext context = new ELNOVANDbContext())
			{
				return await context.Inventars.Where(i => i.MandantID == mandantId &&
					i.Geschäftsjahr == businessYear && i.InventarKlasse == (int)inventoryClass && i.DeleteTS == null).ToListAsync();
			}
		}

		/// <summary>
		/// businessYear null matches any year. isDeleted null returns every row, false only rows
		/// with DeleteTS null, true only rows with DeleteTS set; e.g. (2023, false) returns the
		/// live rows of 2023.
		/// </summary>
		public async Task<List<Inventar>> GetAllInventarAsync(
			Guid mandantId,
			int? businessYear = null,
			bool? isDeleted = null)
		{
			using (ELNOVANDbContext context = new ELNOVANDbContext())
			{
				return await context.Inventars.Where(i => i.MandantID == mandantId &&
					(!businessYear.HasValue || (businessYear.HasValue && businessYear.Value == i.Geschäftsjahr)) &&
					(isDeleted == null ||
					 (i.DeleteTS == null && isDeleted == false) ||
					 (i.DeleteTS != null && isDeleted == true))).ToListAsync();
			}
		}

		/// <summary>
		/// Synchronous twin of GetAllInventarAsync with the same year and deletion filter, for
		/// callers that cannot await.
		/// </summary>
		public List<Inventar> GetAllInventar(
			Guid mandantId,
			int? businessYear = null,
			bool? isDeleted = null)
		{
			using (ELNOVANDbContext context = new ELNOVANDbContext())
			{
				return context.Inventars.Where(i => i.MandantID == mandantId &&
					(!businessYear.HasValue || (businessYear.HasValue && businessYear.Value == i.Geschäftsjahr)) &&
					(isDeleted == null ||
					 (i.DeleteTS == null && isDeleted == false) ||
					 (i.DeleteTS != null && isDeleted == true))).ToList();
			}
		}

		/// <summary>
		/// Besides class, year and deletion filters, only rows with Betrag greater than zero are
		/// kept, so zeroed rows such as the final rows CopyDataAsync creates are left out.
		/// </summary>
		public async Task<List<Inventar>> GetAllInventarByKlasseAsync(
			Guid mandantId,
			InventoryClass inventarKlasse,
			int? businessYear = null,
			bool? isDeleted = null)
		{
			using (ELNOVANDbContext context = new ELNOVANDbContext())
			{
				List<Inventar> res = await context.Inventars.Where(i => i.MandantID == mandantId &&
					(!businessYear.HasValue || (businessYear.HasValue && businessYear.Value == i.Geschäftsjahr)) &&
					i.InventarKlasse == (int)inventarKlasse && i.Betrag > 0 &&
					(isDeleted == null ||
					 (i.DeleteTS == null && isDeleted == false) ||
					 (i.DeleteTS != null && isDeleted == true))).ToListAsync();

				return res;
			}
		}

		/// <summary>
		/// Same as GetAllInventarByKlasseAsync but also narrowed to one kind; rows with Betrag of
		/// zero or less are excluded.
		/// </summary>
		public async Task<List<Inventar>> GetAllInventarByKlasseAndArtAsync(
			Guid mandantId,
			InventoryClass inventarKlasse,
			InventoryKind inventoryArt,
			int? businessYear = null,
			bool? isDeleted = null)
		{
			using (ELNOVANDbContext context = new ELNOVANDbContext())
			{
				return await context.Inventars.Where(i => i.MandantID == mandantId &&
						   (!businessYear.HasValue || (businessYear.HasValue && businessYear.Value == i.Geschäftsjahr)) &&
						   i.InventarKlasse == (int)inventarKlasse && i.InventarArt == (int)inventoryArt && i.Betrag > 0 &&
						   (isDeleted == null ||
							(i.DeleteTS == null && isDeleted == false) ||
							(i.DeleteTS != null && isDeleted == true))).ToListAsync();
			}
		}

		/// <summary>
		/// Kind-only variant: any class, Betrag greater than zero, optional year and deletion
		/// filter.
		/// </summary>
		public async Task<List<Inventar>> GetAllInventarByArtAsync(
			Guid mandantId,
			InventoryKind inventoryArt,
			int? businessYear = null,
			bool? isDeleted = null)
		{
			using (ELNOVANDbContext context = new ELNOVANDbContext())
			{
				return await context.Inventars.Where(i => i.MandantID == mandantId &&
						   (!businessYear.HasValue || (businessYear.HasValue && businessYear.Value == i.Geschäftsjahr)) &&
						   i.InventarArt == (int)inventoryArt && i.Betrag > 0 &&
						   (isDeleted == null ||
							(i.DeleteTS == null && isDeleted == false) ||
							(i.DeleteTS != null && isDeleted == true))).ToListAsync();
			}
		}

		/// <summary>
		/// True if the mandant has any inventory row at all, in any year and including soft-deleted
		/// ones.
		/// </summary>
		public async Task<bool> AnyInventarAsync(Guid mandantId)
		{
			using (ELNOVANDbContext context = new ELNOVANDbContext())
			{
				return await context.Inventars.AnyAsync(i => i.MandantID == mandantId);
			}
		}

		/// <summary>
		/// Counts only final-kind rows and does not look at DeleteTS, so a year with only opening
		/// rows reports false while soft-deleted final rows still count.
		/// </summary>
		public async Task<bool> HasDataAsync(Guid mandantId, int year)
		{
			Log.Debug($"Inventar.HasDataAsync => Started. MandantID: {mandantId}, Year: {year}");

			using (ELNOVANDbContext context = new ELNOVANDbContext())
			{
				Log.Debug($"Inventar.HasDataAsync => Context successfully opened. Start query to database.");

				bool result = await context.Inventars.AnyAsync(i => i.MandantID == mandantId && i.Geschäftsjahr == year && i.InventarArt == (int)InventoryKind.Final);

				Log.Debug($"Inventar.HasDataAsync => Finished successfully. Result: {result}, MandantID: {mandantId}, Year: {year}");

				return result;
			}
		}

		/// <summary>
		/// Produces one entry per account and kind: opening entries first when requested, then
		/// final entries. E.g. account 4000 with live opening and final rows in the year gives two
		/// entries, IsOpeningInventory true and false.
		/// </summary>
		public async Task<List<HasInventarEntriesResult>> HasInventarEntriesAsync(Guid mandantId, int businessYear, bool includeOpeningInventory)
		{
			List<HasInventarEntriesResult> result = new List<HasInventarEntriesResult>();

			using (ELNOVANDbContext context = new ELNOVANDbContext())
			{
				// Soft-deleted rows are excluded in both queries, so an account whose rows are all
				// deleted gets no entry.
				if (includeOpeningInventory)
				{
					foreach (var kontoGroup in await context.Inventars.Where(i => i.MandantID == mandantId && i.Geschäftsjahr == businessYear && i.InventarArt == (int)InventoryKind.Opening && i.DeleteTS == null).GroupBy(i => i.Konto).ToListAsync())
					{
						if (result.Find(r => r.KontoNr == kontoGroup.Key && r.IsOpeningInventory) == null)
						{
							result.Add(new HasInventarEntriesResult() { KontoNr = kontoGroup.Key, IsOpeningInventory = true });
						}
					}
				}

				foreach (var kontoGroup in await context.Inventars.Where(i => i.MandantID == mandantId && i.Geschäftsjahr == businessYear && i.InventarArt == (int)InventoryKind.Final && i.DeleteTS == null).GroupBy(i => i.Konto).ToListAsync())
				{
					if (result.Find(r => r.KontoNr == kontoGroup.Key && !r.IsOpeningInventory) == null)
					{
						result.Add(new HasInventarEntriesResult() { KontoNr = kontoGroup.Key, IsOpeningInventory = false });
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Returns false only when the mandant's StartFinancialYear falls on the same calendar date
		/// as startDate; the time of day is ignored, and an unknown mandant yields true. E.g. start
		/// 2023-07-01 and startDate 2023-07-01 15:00 gives false.
		/// </summary>
		public async Task<bool> IsInventarOpenAsync(Guid mandantId, DateTime startDate)
		{
			Log.Debug($"IsInventarOpen => Started. MandantID: {mandantId}, StartDate: {startDate}");

			using (ELNOVANDbContext context = new ELNOVANDbContext())
			{
				return !await context.Mandants.AnyAsync(m => m.MandantID == mandantId && m.StartFinancialYear.Year == startDate.Year &&
															 m.StartFinancialYear.Month == startDate.Month &&
															 m.StartFinancialYear.Day == startDate.Day);
			}
		}

		/// <summary>
		/// Changes the passed object in place and inserts it twice, so afterwards the caller holds
		/// the final-row state with a fresh id. Returns false for null input or any exception, true
		/// on success or when skipped.
		/// </summary>
		public async Task<bool> CopyDataAsync(Guid mandantId, Inventar businessObjectToCopy, int newYear)
		{
			try
			{
				Log.Debug($"Inventar.CopyDataAsync => Started. MandantId: {mandantId}, New Year: {newYear}");

				if (businessObjectToCopy == null)
				{
					Log.Debug($"Inventar.CopyDataAsync => Business object is null. Cannot copy.");

					return false;
				}

				// Rows tied to a transitory booking are not carried over but count as success, so
				// the rollover goes on with the next row.
				if (businessObjectToCopy.TransistoryBookingId != null)
				{
					// transistory bookings should be ignored.
					return true;
				}

				// Both new rows point back to the source row's id; it has to be saved before
				// InventarID is replaced.
				businessObjectToCopy.KopieVonInventarID = businessObjectToCopy.InventarID;
				businessObjectToCopy.InventarID = Guid.NewGuid();

				// Active and passive rows get a fixed document number in the new year; other
				// classes keep their number.
				if (businessObjectToCopy.InventarKlasse == (int)InventoryClass.Active || businessObjectToCopy.InventarKlasse == (int)InventoryClass.Passive)
				{
					businessObjectToCopy.Belegnummer = "INV-TRANS";
				}

				businessObjectToCopy.Geschäftsjahr = newYear;
				// The first insert becomes the opening inventory of newYear, carrying the source
				// quantity, price and amount.
				businessObjectToCopy.InventarArt = (int)InventoryKind.Opening;

				await InsertAsync(businessObjectToCopy);

				// final inventory
				businessObjectToCopy.InventarID = Guid.NewGuid();
				businessObjectToCopy.InventarArt = (int)InventoryKind.Final;
				// The final row starts empty: quantity, price and amount are zeroed and the
				// guide-price flag is cleared.
				businessObjectToCopy.Anzahl = 0;
				businessObjectToCopy.Preis = 0;
				businessObjectToCopy.Betrag = 0;
				businessObjectToCopy.IsRichtpreis = false;

				await InsertAsync(businessObjectToCopy);

				Log.Debug($"Inventar.CopyDataAsync => Finished successfully. MandantId: {mandantId}, New Year: {newYear}");

				return true;
			}
			catch (Exception ex)
			{
				Log.Warn($"Inventar.CopyDataAsync => Failed to insert. MandantId: {mandantId}, New Year: {newYear}, Exception: {ex.Message}, StackTrace: {ex.StackTrace}");

				return false;
			}
		}

		/// <summary>
		/// Returns the live (not soft-deleted) rows of oldYear, all classes and kinds, as the
		/// source list for a copy.
		/// </summary>
		public async Task<List<Inventar>> GetListByYear(Guid mandantId, int oldYear)
		{
			Log.Debug($"Inventar.GetListByYear => Started. MandantId: {mandantId}, Old Year: {oldYear}");

			List<Inventar> res = await this.GetAllInventarAsync(mandantId, oldYear, false);

			Log.Debug($"Inventar.GetListByYear => Finished. MandantId: {mandantId}, Old Year: {oldYear}, Count: {res.Count}");

			return res;
		}

		/// <summary>
		/// Narrower source list: one class and kind in oldYear, live rows only, and only with
		/// Betrag greater than zero.
		/// </summary>
		public async Task<List<Inventar>> GetListByYear(Guid mandantId, int oldYear, InventoryClass inventarKlasse, InventoryKind inventarArt)
		{
			Log.Debug($"Inventar.GetListByYear => Started. MandantId: {mandantId}, Old Year: {oldYear}");

			List<Inventar> res = await this.GetAllInventarByKlasseAndArtAsync(mandantId, inventarKlasse, inventarArt, oldYear, false);

			Log.Debug($"Inventar.GetListByYear => Finished. MandantId: {mandantId}, Old Year: {oldYear}, Count: {res.Count}");

			return res;
		}

		/// <summary>
		/// Batch delete run directly in the database by EntityFramework.Extensions, bypassing the
		/// change tracker; it removes all kinds and also soft-deleted rows of the year and returns
		/// the number of rows deleted.
		/// </summary>
		public async Task<int> DeleteAsync(Guid mandantId, int yearToDelete)
		{
			Log.Debug($"Inventar.DeleteAsync => Started. MandantId: {mandantId}, Year to delete: {yearToDelete}");

			using (ELNOVANDbContext context = new ELNOVANDbContext())
			{
				int finalResult = await context.Inventars.Where(b => b.MandantID == mandantId && b.Geschäftsjahr == yearToDelete).DeleteAsync();

				Log.Debug($"Inventar.DeleteAsync => Finished. Number of items deleted: {finalResult}, MandantId: {mandantId}, Year to delete: {yearToDelete}");

				return finalResult;
			}
		}

		/// <summary>
		/// Batch-deletes only the final-kind rows of the year, keeping opening rows; returns the
		/// number of rows deleted.
		/// </summary>
		public async Task<int> DeleteFinalInventoryAsync(Guid mandantId, int yearToDelete)
		{
			Log.Debug($"Inventar.DeleteAsync => Started. MandantId: {mandantId}, Year to delete: {yearToDelete}");

			using (ELNOVANDbContext context = new ELNOVANDbContext())
			{
				int finalResult = await context.Inventars.Where(b => b.MandantID == mandantId && b.Geschäftsjahr == yearToDelete && b.InventarArt == (int)InventoryKind.Final).DeleteAsync();

				Log.Debug($"Inventar.DeleteAsync => Finished. Number of items deleted: {finalResult}, MandantId: {mandantId}, Year to delete: {yearToDelete}");

				return finalResult;
			}
		}

		/// <summary>
		/// Removes the final rows created for one transitory booking in any year; opening rows with
		/// that id stay.
		/// </summary>
		public async Task<int> DeleteFinalInventoryByTransistoryBookingIdAsync(Guid mandantId, Guid transistoryBookingId)
		{
			string methodName = nameof(this.DeleteFinalInventoryByTransistoryBookingIdAsync);
			Log.Debug($"{methodName} => Started. MandantId: {mandantId}, Transistory booking id: {transistoryBookingId}");

			using (ELNOVANDbContext context = new ELNOVANDbContext())
			{
				int finalResult = await context.Inventars.Where(b => b.MandantID == mandantId && b.TransistoryBookingId == transistoryBookingId && b.InventarArt == (int)InventoryKind.Final).DeleteAsync();

				Log.Debug($"{methodName} => Finished. Number of items deleted: {finalResult}, MandantId: {mandantId}, Transistory booking id: {transistoryBookingId}");

				return finalResult;
			}
		}

		/// <summary>
		/// Gives DalBase the set it works on, e.g. for InsertAsync, and is used directly below.
		/// </summary>
		protected override DbSet<Inventar> GetDbSet(ELNOVANDbContext context)
		{
			return context.Inventars;
		}

		/// <summary>
		/// Batch-deletes the final rows of class Passive in the given year; returns true on
		/// success, and false after logging an error when any exception occurs.
		/// </summary>
		public async Task<bool> DeleteAllAnimalInventoriesByYearAsync(Guid mandantId, int year)
		{
			try
			{
				Log.Info($"DeleteAllByYearAsync => Delete all entities in year {year} for mandant {mandantId}.");

				using (var context = new ELNOVANDbContext())
				{
					Log.Debug($"DeleteAllByYearAsync => Getting db context for entity type {typeof(BodennutzungDetail)}");
					var dbSet = GetDbSet(context);
					Log.Debug($"DeleteAllByYearAsync => Finished getting db context for entity type {typeof(BodennutzungDetail)}, DbSet: {dbSet}");
					await dbSet.Where(b => b.MandantID == mandantId && b.Geschäftsjahr == year && b.InventarKlasse == (int)InventoryClass.Passive && b.InventarArt == (int)InventoryKind.Final).DeleteAsync();
					await context.SaveChangesAsync();
					Log.Debug($"DeleteAllByYearAsync => Successfully deleted all entries in year {year} for mandant {mandantId}.");

					return true;
				}
			}
			catch (Exception ex)
			{
				Log.Error($"DeleteAllByYearAsync => Exception occured while DeleteAllByYearAsync. Exception Message={ex.Message},\nStackTrace:\n{ex.StackTrace}.");
			}

			return false;
		}

		#endregion
	}
}
