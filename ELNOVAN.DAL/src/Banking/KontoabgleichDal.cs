/*
 * Reads and writes bank-statement rows (Kontoauszugs), together with the payment bookings and
 * house-bank records tied to them, for one mandant at a time. Every method opens its own
 * ELNOVANDbContext, runs one query or write, and disposes the context before returning. No state
 * is shared between calls, and query results are materialized before the context goes away. Both
 * delete methods take the same Kontoauszug list and match on its KontoauszugID values, one against
 * statement rows and one against bookings. Error handling differs per method: some log and
 * rethrow, some log and return null or an empty list, and some let exceptions propagate unlogged.
 */
namespace ELNOVAN.DAL.Banking
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity;
    using System.Linq;
    using System.Threading.Tasks;
    using Base;
    using Common;
    using Common.Banking;
    using EntityFramework.BulkInsert.Extensions;
    using EntityFramework.Extensions;
    using log4net;

    /// <summary>
    /// Class for Kontoabgleich DB operations.
    /// </summary>
    public class KontoabgleichDal : DalBase<Kontoauszug>
    {
        /// <summary>
        ///     The logger.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        ///     Get Kontoabgleich List
        /// </summary>
        /// <param name="mandantId">Mandant ID</param>
        /// <param name="bank">Bank</param>
        /// <param name="from">From</param>
        /// <param name="to">To</param>
        /// <returns>Kontoabgleich List</returns>
        public async Task<List<Kontoauszug>> GetKontoabgleichListAsync(Guid mandantId, KontoabgleichBank bank, DateTime from, DateTime to)
        {
            // Both ends of the date range are inclusive, and only the account number of bank is
            // compared, not its clearing number. ToListAsync runs the query before the context is
            // disposed, and exceptions reach the caller unlogged.
            using (var context = new ELNOVANDbContext())
            {
                var result = await context.Kontoauszugs.Where(k => k.MandantID == mandantId && k.KontoNummer == bank.KontoNr
                && k.TransactionDate >= from && k.TransactionDate <= to)
                        .ToListAsync();
                return result;
            }
        }

        /// <summary>
        ///     Add Kontoabgleich List
        /// </summary>
        /// <param name="kontoabgleiches">Kontoabgleich list</param>
        /// <returns>Task</returns>
        public async Task AddKontoabgleichListAsync(List<Kontoauszug> kontoabgleiches)
        {
            try
            {
                Log.DebugFormat("Insert kontoabgleich entries.");
                using (var context = new ELNOVANDbContext())
                {
                    // The whole list is handed to the bulk-insert extension in one call instead of
                    // being added entity by entity to the change tracker.
                    context.BulkInsert(kontoabgleiches);
                    await context.SaveChangesAsync();
                }

                Log.DebugFormat("Successfully inserted kontoabgleich entries (Count={0}).", kontoabgleiches.Count);
            }
            catch (Exception e)
            {
                // Exceptions are logged and rethrown, so the caller's task faults when the insert
                // fails.
                Log.ErrorFormat("Exception occured while AddKontoabgleichList. Exception Message={0},\nStackTrace:\n{1}.", e.Message, e.StackTrace);
                throw;
            }
        }

        /// <summary>
        ///     Get Used Accounts
        /// </summary>
        /// <param name="mandantId">MandantId</param>
        /// <param name="year">Year</param>
        /// <returns>KontoabgleichBank List</returns>
        public List<KontoabgleichBank> GetUsedAccounts(Guid mandantId, int year)
        {
            // Starting with an empty list means a failed query yields an empty result rather than
            // null, since the catch below only logs.
            var result = new List<KontoabgleichBank>();
            try
            {
                Log.DebugFormat("Insert GetKontoabgleichBankList entries.");
                using (var context = new ELNOVANDbContext())
                {
                    // For a given year the window runs from midnight on 1 January to midnight on
                    // 31 December, both bounds inclusive.
                    var minYear = new DateTime(year, 1, 1);
                    var maxYear = new DateTime(year, 12, 31);
                    // Projecting to account number and clearing number before Distinct returns
                    // each pair once, however many statement rows share it. For example, forty
                    // rows spread over two accounts give two entries.
                    result = context.Kontoauszugs.Where(k => k.MandantID == mandantId
                    && k.TransactionDate >= minYear && k.TransactionDate <= maxYear).Select(k => new KontoabgleichBank
                    {
                        KontoNr = k.KontoNummer,
                        BankClearingNummer = k.BcNummer
                    }).Distinct().ToList();
                }

                Log.DebugFormat("Successfully GetKontoabgleichBankList entries (Count={0}).", result.Count);
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Exception occured while AddKontoabgleichList. Exception Message={0},\nStackTrace:\n{1}.", e.Message, e.StackTrace);
            }

            return result;
        }

        /// <summary>
        /// Get hausbank list
        /// </summary>
        /// <param name="mandantId">mandantId</param>
        /// <param name="bcNummer">bcNummer</param>
        /// <param name="kontoNr">kontoNr</param>
        /// <returns>A Hausbank list</returns>
        public List<Hausbank> GetHausbankList(Guid mandantId, int bcNummer, string kontoNr)
        {
            try
            {
                Log.DebugFormat("Getting entries from GetHausbankList method.");
                using (var context = new ELNOVANDbContext())
                {
                    // The exact match on clearing number, account and mandant is tried first. Only
                    // if it finds nothing does the second query drop the account condition. For
                    // example, an unknown kontoNr with a known bcNummer returns every house bank
                    // of that mandant with that clearing number.
                    var hausbankList = context.Hausbanks.Where(h => h.BCNummer == bcNummer && h.BankKonto == kontoNr
                    && h.MandantID == mandantId).ToList();
                    if (!hausbankList.Any())
                        hausbankList = context.Hausbanks.Where(h => h.BCNummer == bcNummer && h.MandantID == mandantId).ToList();
                    Log.DebugFormat("Successfully GetHausbankList entries (Count={0}).", hausbankList.Count);

                    return hausbankList;
                }
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Exception occured while GetHausbankList. Exception Message={0},\nStackTrace:\n{1}.", e.Message, e.StackTrace);
            }

            // Reached only after an exception, so callers must tell null (failure) apart from an
            // empty list (no match in either query).
            return null;
        }

        /// <summary>
        /// Gets all zahlung buchungs.
        /// </summary>
        /// <param name="securityUser">Security user</param>
        /// <param name="kontoabgleichId">Kontoabgleich ID</param>
        /// <returns>A ZahlungBuchung list.</returns>
        public List<ZahlungBuchung> GetAllZahlungBuchungByKontoabgleich(SecurityUser securityUser, Guid kontoabgleichId)
        {
            try
            {
                Log.DebugFormat("Getting entries from GetAllZahlungBuchungByKontoabgleich method.");
                using (var context = new ELNOVANDbContext())
                {
                    // Bookings with DeleteTS set count as deleted and are left out. The mandant
                    // comes from the user's CurrentMandantID rather than from a parameter.
                    var zahlungBuchungList = context.ZahlungBuchungs.Where(z => z.MandantID == securityUser.CurrentMandantID && z.KontoauszugID == kontoabgleichId && z.DeleteTS == null).ToList();

                    Log.DebugFormat("Successfully GetAllZahlungBuchungByKontoabgleich entries (Count={0}).", zahlungBuchungList.Count);

                    return zahlungBuchungList;
                }
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Exception occured while GetAllZahlungBuchungByKontoabgleich. Exception Message={0},\nStackTrace:\n{1}.", e.Message, e.StackTrace);
            }

            // Null signals a failed query, while an empty list means the statement has no active
            // bookings.
            return null;
        }

        /// <summary>
        ///     Gets all zahlung buchungs.
        /// </summary>
        /// <param name="securityUser">Security user</param>
        /// <param name="kontoabgleichId">Kontoabgleich ID</param>
        /// <returns>A Task ZahlungBuchung list.</returns>
        public async Task<List<ZahlungBuchung>> GetAllZahlungBuchungByKontoabgleichAsync(SecurityUser securityUser, Guid kontoabgleichId)
        {
            try
            {
                Log.DebugFormat("Getting entries from GetAllZahlungBuchungByKontoabgleich method.");
                using (var context = new ELNOVANDbContext())
                {
                    // Same filter as the synchronous variant, run with ToListAsync. It too returns
                    // null when the query throws.
                    var result = await context.ZahlungBuchungs.Where(z => z.MandantID == securityUser.CurrentMandantID && z.KontoauszugID == kontoabgleichId && z.DeleteTS == null).ToListAsync();

                    Log.DebugFormat("Successfully GetAllZahlungBuchungByKontoabgleich entries (Count={0}).", result.Count);

                    return result;
                }
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Exception occured while GetAllZahlungBuchungByKontoabgleich. Exception Message={0},\nStackTrace:\n{1}.", e.Message, e.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Get veryAll kontoauszug async
        /// </summary>
        /// <param name="securityUser">Security user</param>
        /// <param name="isDeleted">IsDeleted</param>
        /// <returns>An entity Kontoauszug list</returns>
        public async Task<List<Kontoauszug>> GetVeryAllKontoauszugAsync(SecurityUser securityUser, bool? isDeleted = null)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Returns every statement row of the user's current mandant, with no date or
                // account filter.
                var result = await context.Kontoauszugs.Where(t => t.MandantID == securityUser.CurrentMandantID).ToListAsync();
                return result;
            }
        }

        /// <summary>
        /// Has pending zahlung buchung
        /// </summary>
        /// <param name="securityUser">Security user</param>
        /// <param name="kontoNr">KontoNummer</param>
        /// <param name="startDate">startDate</param>
        /// <param name="endDate">endDate</param>
        /// <returns>True/False</returns>
        public bool HasPendingZahlungBuchung(SecurityUser securityUser, string kontoNr, DateTime startDate, DateTime endDate)
        {
            using (var context = new ELNOVANDbContext())
            {
                // True as soon as one payment of the current mandant meets all of these: it is not
                // yet booked, its execution date lies within the inclusive range, it has a
                // transmission date set, and it belongs to a house bank whose BankKonto equals
                // kontoNr. The house-bank condition goes through the navigation property, so it is
                // evaluated in the same database query.
                var result = context.Zahlungs.Any(t => t.MandantID == securityUser.CurrentMandantID && !t.Verbucht
                   && t.Ausführungsdatum >= startDate && t.Ausführungsdatum <= endDate && t.Hausbank.BankKonto == kontoNr
                   && t.UebermittlungsDatum != null);

                return result;
            }
        }

        /// <summary>
        /// Async any kontoauszug.
        /// </summary>
        /// <param name="mandantId">Mandant ID</param>
        /// <returns>True if any</returns>
        public async Task<bool> AnyAsync(Guid mandantId)
        {
            using (var context = new ELNOVANDbContext())
            {
                // AnyAsync only checks for existence, so no rows are loaded.
                var result = await context.Kontoauszugs.AnyAsync(h => h.MandantID == mandantId);
                return result;
            }
        }

        /// <summary>
        /// Delete from kontoauszug based on list of objects.
        /// </summary>
        /// <param name="kontoauszugs">Kontoauszug list</param>
        /// <returns>True/False</returns>
        public async Task<bool> DeleteAsync(List<Kontoauszug> kontoauszugs)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Only the IDs are taken from the passed entities, so those entities need not be
                // attached to this context.
                var idList = kontoauszugs.Select(k => k.KontoauszugID).ToList();
                // The delete runs as one set-based statement in the database through the batch
                // extension. True is returned only when at least one row was removed, so an empty
                // list removes nothing and gives false.
                var result = await context.Kontoauszugs.Where(db => idList.Contains(db.KontoauszugID)).DeleteAsync() > 0;

                return result;
            }
        }

        /// <summary>
        /// Deletes ZahlungBuchung based on kontoauszug list.
        /// </summary>
        /// <param name="kontoauszugs">Kontoauszug list</param>
        /// <returns>True/False</returns>
        public async Task<bool> DeleteZahlungBuchungAsync(List<Kontoauszug> kontoauszugs)
        {
            using (var context = new ELNOVANDbContext())
            {
                var idList = kontoauszugs.Select(k => k.KontoauszugID).ToList();
                // Bookings are matched by their nullable KontoauszugID. The null-coalescing
                // operator turns it into a plain Guid so it can be compared against the ID list
                // inside the translated query.
                var result = await context.ZahlungBuchungs.Where(db => idList.Contains(db.KontoauszugID ?? Guid.Empty)).DeleteAsync() > 0;

                return result;
            }
        }

        /// <summary>
        /// Gets the table from al dest.
        /// </summary>
        /// <param name="context">Context</param>
        /// <returns>An entity Kontoauszug</returns>
        protected override DbSet<Kontoauszug> GetDbSet(ELNOVANDbContext context)
        {
            // Supplies the Kontoauszugs set to the generic DalBase members.
            return context.Kontoauszugs;
        }
    }
}
