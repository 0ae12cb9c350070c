/*
 * Reads and writes bank statement entries (Kontoauszugs), the Hausbank accounts and the payment
 * bookings tied to them. Each method opens its own ELNOVANDbContext and disposes it before
 * returning, so calls share no state except the static logger. Every query filters by the mandant,
 * taken either from a passed id or from SecurityUser.CurrentMandantID. Failures are handled
 * differently per method. AddKontoabgleichListAsync logs and rethrows, GetUsedAccounts returns an
 * empty list, and the Hausbank and ZahlungBuchung lookups return null. The remaining methods let
 * exceptions propagate without logging.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using EntityFramework.BulkInsert.Extensions;
using EntityFramework.Extensions;
using log4net;

namespace ELNOVAN.DAL.Banking
{
	/// <summary>
	/// Implements table specific methods for all client functions.
	/// </summary>
	public class Kontoabgleich
	{
		private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#region Kontoabgleich

		/// <summary>
		/// Gets kontoabgleich list.
		/// </summary>
		/// <param name="mandantId">Mandant ID</param>
		/// <param name="bank">Bank Konto</param>
		/// <param name="from">From Date</param>
		/// <param name="to">To Date</param>
		/// <returns>List<Kontoauszug></returns>
		public async Task<List<Kontoauszug>> GetKontoabgleichListAsync(Guid mandantId, KontoabgleichBank bank, DateTime from, DateTime to)
		{
			using (var context = new ELNOVANDbContext())
			{
				// Both date bounds are inclusive, so a `to` of midnight leaves out entries later
				// that same day. The account match uses bank.KontoNr only; the clearing number is
				// not compared.
				return await context.Kontoauszugs.Where(k => k.MandantID == mandantId && k.KontoNummer == bank.KontoNr && k.TransactionDate >= from
																	  && k.TransactionDate <= to).ToListAsync();
			}
		}

		/// <summary>
		/// Adds Kontoabgleich(s).
		/// </summary>
		/// <param name="kontoabgleiches">Kontoabgleiches list.</param>
		/// <returns>Task</returns>
		public async Task AddKontoabgleichListAsync(List<Kontoauszug> kontoabgleiches)
		{
			try
			{
				Log.DebugFormat("Insert kontoabgleich entries.");
				using (var context = new ELNOVANDbContext())
				{
					// BulkInsert writes the list straight to the table instead of adding the
					// entities to the context, so the context does not track the inserted entries.
					context.BulkInsert(kontoabgleiches);
					await context.SaveChangesAsync();
				}
				// An empty list is logged as Count=0. A null list ends in the catch block and is
				// rethrown there.
				Log.DebugFormat("Successfully inserted kontoabgleich entries (Count={0}).", kontoabgleiches.Count);
			}
			catch (Exception ex)
			{
				// Failures are logged and then passed on to the caller.
				Log.ErrorFormat("Exception occured while AddKontoabgleichList. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
				throw;
			}
		}

		/// <summary>
		/// Gets Kontoabgleich Bank list.
		/// </summary>
		/// <param name="mandantId">Mandant ID</param>
		/// <param name="year">Year</param>
		public List<KontoabgleichBank> GetUsedAccounts(Guid mandantId, int year)
		{
			// Starts empty so that a failed query still returns an empty list rather than null,
			// unlike GetHausbankList.
			var resultList = new List<KontoabgleichBank>();
			try
			{
				Log.DebugFormat("Insert GetKontoabgleichBankList entries.");
				using (var context = new ELNOVANDbContext())
				{

					// The window runs from 1 January 00:00 to 31 December 00:00 of the given year.
					// Entries carrying a time of day later on 31 December fall outside it.
					var minYear = new DateTime(year, 1, 1);
					var maxYear = new DateTime(year, 12, 31);
					// Distinct runs in the database on the projected pair (KontoNummer, BcNummer).
					// The same account number under two clearing numbers therefore yields two
					// entries.
					resultList = context.Kontoauszugs.Where(k => k.MandantID == mandantId
					                                             && k.TransactionDate >= minYear
					                                             && k.TransactionDate <= maxYear)
						.Select(k => new KontoabgleichBank {KontoNr = k.KontoNummer, BankClearingNummer = k.BcNummer})
						.Distinct().ToList();
				}
				Log.DebugFormat("Successfully GetKontoabgleichBankList entries (Count={0}).", resultList.Count);
			}
			catch (Exception ex)
			{
				Log.ErrorFormat("Exception occured while AddKontoabgleichList. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
			}

			return resultList;
		}

		/// <summary>
		/// Gets Hausbank List.
		/// </summary>
		/// <param name="mandantId">Mandant ID.</param>
		/// <param name="bcNummer">BC Nummer.</param>
		/// <param name="kontoNr">Konto Nummer.</param>
		/// <returns>List<Hausbank>.</returns>
		public List<Hausbank> GetHausbankList(Guid mandantId, int bcNummer, string kontoNr)
		{
			try
			{
				Log.DebugFormat("Getting entries from GetHausbankList method.");
				using (var context = new ELNOVANDbContext())
				{
					// Looks for an exact match first. If none exists, the query at 117 falls back
					// to every Hausbank of the mandant with that clearing number, whatever its
					// BankKonto, so the result may hold several accounts.
					var resultList = context.Hausbanks.Where(h => h.BCNummer == bcNummer && h.BankKonto == kontoNr && h.MandantID == mandantId).ToList();

					if (!resultList.Any())
					{
						resultList = context.Hausbanks.Where(h => h.BCNummer == bcNummer && h.MandantID == mandantId).ToList();
					}

					Log.DebugFormat("Successfully GetHausbankList entries (Count={0}).", resultList.Count);
					return resultList;
				}
			}
			catch (Exception ex)
			{
				Log.ErrorFormat("Exception occured while GetHausbankList. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
			}

			// Reached only after an exception, so callers must treat null as a failure and an
			// empty list as no match.
			return null;
		}

		/// <summary>
		/// Gets All ZahlungBuchung by Kontoabgleich
		/// </summary>
		/// <param name="securityUser">Security User</param>
		/// <param name="kontoabgleichId">Kontoauszug ID</param>
		public List<ZahlungBuchung> GetAllZahlungBuchungByKontoabgleich(SecurityUser securityUser, Guid kontoabgleichId)
		{
			try
			{
				Log.DebugFormat("Getting entries from GetAllZahlungBuchungByKontoabgleich method.");
				using (var context = new ELNOVANDbContext())
				{
					// Rows whose DeleteTS is set are left out.
					var resultList = context.ZahlungBuchungs
						.Where(z => z.MandantID == securityUser.CurrentMandantID && z.KontoauszugID == kontoabgleichId && z.DeleteTS == null).ToList();
					Log.DebugFormat("Successfully GetAllZahlungBuchungByKontoabgleich entries (Count={0}).", resultList.Count);
					return resultList;
				}
			}
			catch (Exception ex)
			{
				Log.ErrorFormat("Exception occured while GetAllZahlungBuchungByKontoabgleich. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
			}

			return null;
		}

		/// <summary>
		/// Asynchronous form of GetAllZahlungBuchungByKontoabgleich, with the same filter and the
		/// same null result on failure.
		/// </summary>
		public async Task<List<ZahlungBuchung>> GetAllZahlungBuchungByKontoabgleichAsync(SecurityUser securityUser, Guid kontoabgleichId)
		{
			try
			{
				Log.DebugFormat("Getting entries from GetAllZahlungBuchungByKontoabgleich method.");
				using (var context = new ELNOVANDbContext())
				{
					var resultList = await context.ZahlungBuchungs
						.Where(z => z.MandantID == securityUser.CurrentMandantID && z.KontoauszugID == kontoabgleichId && z.DeleteTS == null).ToListAsync();
					Log.DebugFormat("Successfully GetAllZahlungBuchungByKontoabgleich entries (Count={0}).", resultList.Count);
					return resultList;
				}
			}
			catch (Exception ex)
			{
				Log.ErrorFormat("Exception occured while GetAllZahlungBuchungByKontoabgleich. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
			}

			return null;
		}

		/// <summary>
		/// Gets All Kontoauszug
		/// </summary>
		/// <param name="securityUser">Security User</param>
		/// <param name="isDeleted">Not evaluated.</param>
		/// <returns>All Kontoauszug entries of the current mandant.</returns>
		public async Task<List<Kontoauszug>> GetVeryAllKontoauszugAsync(SecurityUser securityUser, bool? isDeleted = null)
		{
            using (var context = new ELNOVANDbContext())
			{
                // Returns every Kontoauszug of the current mandant, with no filter on account or
                // date.
                return await context.Kontoauszugs.Where(t => t.MandantID == securityUser.CurrentMandantID).ToListAsync();
            }
		}

		public bool HasPendingZahlungBuchung(SecurityUser securityUser, string kontoNr, DateTime startDate, DateTime endDate)
		{
			using (var context = new ELNOVANDbContext())
			{
				// Reads Zahlungs, not ZahlungBuchungs. It returns true if any unbooked Zahlung of
				// the mandant has an Ausführungsdatum inside the inclusive range and a Hausbank
				// whose BankKonto equals kontoNr.
				return context.Zahlungs.Any(t => t.MandantID == securityUser.CurrentMandantID && !t.Verbucht && t.Ausführungsdatum >= startDate && t.Ausführungsdatum <= endDate && t.Hausbank.BankKonto == kontoNr);
			}
		}

		#endregion Kontoabgleich

		/// <summary>
		/// Checks asynchronously whether any Kontoauszug exists for the mandant.
		/// </summary>
		/// <param name="mandantId">Mandant ID.</param>
		/// <returns><c>true</c> if at least one Kontoauszug exists.</returns>
		public async Task<bool> AnyAsync(Guid mandantId)
		{
			using (var context = new ELNOVANDbContext())
			{
				// Translated to an existence check in the database, so no rows are loaded.
				return await context.Kontoauszugs.AnyAsync(h => h.MandantID == mandantId);
			}
		}
	}
}
