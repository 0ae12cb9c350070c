/*
 * Reads and writes accounting data, meaning bookings, nominal accounts, cost units, VAT codes and
 * a client's lock date, with each method opening its own ELNOVANDbContext, running one query or
 * save, and disposing the context before returning. No state is shared between calls, so entities
 * a method returns are detached, and entities passed in for update or removal are attached to a
 * fresh context first. Almost every query is scoped to one client by MandantID, and most lookups
 * treat rows with a DeleteTS value as soft-deleted. Async variants mirror the synchronous ones.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Management;
using EntityFramework.BulkInsert.Extensions;
using EntityFramework.Extensions;
using log4net;

// ReSharper disable RedundantStringFormatCall

namespace ELNOVAN.DAL.Accounting
{
    /// <summary>
    /// Stateless, so one instance can serve any number of calls, and every call gets its own
    /// short-lived context.
    /// </summary>
    public class Accounting
    {
        /// <summary>
        /// Add marks the booking as new, and SaveChanges issues the INSERT within this method's own
        /// context.
        /// </summary>
        public void CreateAccountEntry(Buchung buchung, SecurityUser securityUser)
        {
            using (var context = new ELNOVANDbContext())
            {
                context.Buchungs.Add(buchung);

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Attaching and then marking the entity Modified writes every scalar property in one
        /// UPDATE without loading the stored row first. The booking must carry its key. If no row
        /// matches, Entity Framework reports zero affected rows and SaveChanges throws a
        /// concurrency exception.
        /// </summary>
        public void UpdateAccountEntry(Buchung buchung, SecurityUser securityUser)
        {
            using (var context = new ELNOVANDbContext())
            {
                context.Buchungs.Attach(buchung);
                context.Entry(buchung).State = EntityState.Modified;

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Async counterpart of CreateAccountEntry, with the same single-insert behaviour.
        /// </summary>
        public async Task CreateAccountEntryAsync(Buchung buchung, SecurityUser securityUser)
        {
            using (var context = new ELNOVANDbContext())
            {
                context.Buchungs.Add(buchung);

                await context.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Async counterpart of UpdateAccountEntry, so the booking again needs its key, and all
        /// properties are overwritten.
        /// </summary>
        public async Task UpdateAccountEntryAsync(Buchung buchung, SecurityUser securityUser)
        {
            using (var context = new ELNOVANDbContext())
            {
                context.Buchungs.Attach(buchung);
                context.Entry(buchung).State = EntityState.Modified;

                await context.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Collects transitory bookings for one client. Those flagged with a positive
        /// TransistoryBookingYearBefore are matched one year after the given range, and those with
        /// a null flag are matched inside the range itself. For example, 2023-01-01 to 2023-12-31
        /// returns flagged bookings dated within 2024 and unflagged ones dated within 2023. A flag
        /// of 0 or below matches neither branch. Both bounds are inclusive.
        /// </summary>
        public async Task<List<Buchung>> GetAccountEntriesByTransistoricalYearAsync(Guid mandantId, DateTime fromDate, DateTime toDate)
        {
            using (var context = new ELNOVANDbContext())
            {
                // AddYears moves 29 February to 28 February, so a leap-day bound shifts by one
                // day.
                var nextFrom = fromDate.AddYears(1);
                var nextTo = toDate.AddYears(1);

                var list = await context.Buchungs.Where(b => b.IsTransistoryBooking == true && b.MandantID == mandantId && b.Buchungsdatum.HasValue && ((b.TransistoryBookingYearBefore > 0 && b.Buchungsdatum >= nextFrom && b.Buchungsdatum <= nextTo) || (b.TransistoryBookingYearBefore == null && b.Buchungsdatum >= fromDate && b.Buchungsdatum <= toDate))).ToListAsync();

                return list;
            }
        }

        /// <summary>
        /// Attach and Remove issue a physical DELETE rather than setting DeleteTS. The booking must
        /// carry its key, or SaveChanges fails when no row is affected.
        /// </summary>
        public void RemoveAccountEntry(Buchung buchung)
        {
            using (var context = new ELNOVANDbContext())
            {
                context.Buchungs.Attach(buchung);
                context.Buchungs.Remove(buchung);

                context.SaveChanges();
            }
        }

        /// <summary>
        /// When loadOnlyActiveAccounts is false, the second filter is true for every row, so
        /// inactive accounts are counted too. When it is true, only rows with Aktiv true remain.
        /// Soft-deleted accounts are never counted.
        /// </summary>
        public long CountNominalAccounts(Guid mandantID, bool loadOnlyActiveAccounts)
        {
            using (ELNOVANDbContext dbElnovanDbContext = new ELNOVANDbContext())
            {
                dbElnovanDbContext.Database.Log = s => { };    // disable database logging of commands

                return dbElnovanDbContext.Sachkontos.Where(s => s.MandantID == mandantID).Where(s => !loadOnlyActiveAccounts || s.Aktiv == loadOnlyActiveAccounts).Where(s => s.DeleteTS == null).Count();
            }
        }

        /// <summary>
        /// Returns null when no non-deleted account has this number. SingleOrDefault throws
        /// InvalidOperationException if the client has two non-deleted accounts with the same
        /// number.
        /// </summary>
        public Sachkonto GetNominalAccount(Guid mandantID, string sachkontoNr)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                var result = context.Sachkontos.Where(s => s.MandantID == mandantID).Where(s => sachkontoNr == s.SachkontoNr).Where(s => s.DeleteTS == null).SingleOrDefault();

                return result == null
                     ? null
                     : result; // Lazy-Loading does not work due to disposal after this method! so simply return object
            }
        }

        /// <summary>
        /// Async form of GetNominalAccount, with the same null and duplicate behaviour.
        /// </summary>
        public async Task<Sachkonto> GetNominalAccountAsync(Guid mandantID, string sachkontoNr)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                var result = await context.Sachkontos.Where(s => s.MandantID == mandantID).Where(s => sachkontoNr == s.SachkontoNr).Where(s => s.DeleteTS == null).SingleOrDefaultAsync();

                return result == null
                     ? null
                     : result;
            }
        }

        /// <summary>
        /// With onlyDeleted null, every account of the client is returned. False keeps only rows
        /// without DeleteTS, and true keeps only soft-deleted ones. ToList yields an empty list,
        /// not null, when nothing matches.
        /// </summary>
        public List<Sachkonto> GetNominalAccountsAll(Guid mandantID, bool? onlyDeleted = null)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                var result = context.Sachkontos.Where(s => s.MandantID == mandantID)
                    .Where(s => onlyDeleted == null
                                || (s.DeleteTS == null && onlyDeleted == false)
                                || (s.DeleteTS != null && onlyDeleted == true))
                    .ToList();

                return result == null
                     ? null
                     : result; // Lazy-Loading does not work due to disposal after this method! so simply return object
            }
        }

        /// <summary>
        /// Applies no DeleteTS filter and no ordering, so soft-deleted accounts are included in
        /// database order.
        /// </summary>
        public async Task<List<Sachkonto>> GetNominalAccountsAllAsync(Guid mandantID)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                return await context.Sachkontos.Where(s => s.MandantID == mandantID).ToListAsync();
            }
        }

        /// <summary>
        /// Same lookup rules as GetNominalAccount, applied to cost units: null when absent, and an
        /// exception on duplicates.
        /// </summary>
        public Kostenkonto GetCostUnit(Guid mandantID, string kostenkontoNr)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                var result = context.Kostenkontos.Where(s => s.MandantID == mandantID).Where(s => kostenkontoNr == s.KostenkontoNr).Where(s => s.DeleteTS == null).SingleOrDefault();

                return result == null
                     ? null
                     : result; // Lazy-Loading does not work due to disposal after this method! so simply return object
            }
        }

        /// <summary>
        /// Async form of GetCostUnit, with identical filters.
        /// </summary>
        public async Task<Kostenkonto> GetCostUnitAsync(Guid mandantID, string kostenkontoNr)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                return await context.Kostenkontos.Where(s => s.MandantID == mandantID).Where(s => kostenkontoNr == s.KostenkontoNr).Where(s => s.DeleteTS == null).SingleOrDefaultAsync();
            }
        }

        /// <summary>
        /// Skips soft-deleted rows and any cost unit whose number is shorter than four characters,
        /// so "123" is dropped and "1234" kept. The active filter works as in CountNominalAccounts.
        /// The ordering is a text sort done by the database, so "10000" comes before "2000".
        /// </summary>
        public List<Kostenkonto> GetCostUnits(Guid mandantID, bool loadOnlyActiveCostUnits)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                var result = context.Kostenkontos.Where(s => s.MandantID == mandantID)
                    .Where(s => !loadOnlyActiveCostUnits || s.Aktiv == loadOnlyActiveCostUnits)
                    .Where(s => s.DeleteTS == null && s.KostenkontoNr.Length >= 4)
                    .OrderBy(s => s.KostenkontoNr)
                    .ToList();

                return result == null
                     ? null
                     : result; // Lazy-Loading does not work due to disposal after this method! so simply return object
            }
        }

        /// <summary>
        /// The onlyDeleted switch behaves as in GetNominalAccountsAll, but there is no length
        /// filter, and results are sorted by number as text.
        /// </summary>
        public List<Kostenkonto> GetCostUnitsAll(Guid mandantID, bool? onlyDeleted = null)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                var result = context.Kostenkontos.Where(s => s.MandantID == mandantID)
                    .Where(s => onlyDeleted == null
                                || (s.DeleteTS == null && onlyDeleted == false)
                                || (s.DeleteTS != null && onlyDeleted == true))
                    .OrderBy(s => s.KostenkontoNr)
                    .ToList();

                return result == null
                     ? null
                     : result; // Lazy-Loading does not work due to disposal after this method! so simply return object
            }
        }

        /// <summary>
        /// Returns all cost units including soft-deleted ones, sorted by number, with none excluded
        /// by length.
        /// </summary>
        public async Task<List<Kostenkonto>> GetCostUnitsAllAsync(Guid mandantId)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                return await context.Kostenkontos.Where(s => s.MandantID == mandantId).OrderBy(s => s.KostenkontoNr).ToListAsync();
            }
        }

        /// <summary>
        /// Active-only filtering works as in CountNominalAccounts. Soft-deleted codes are always
        /// excluded, and the result is ordered by Code.
        /// </summary>
        public List<Mehrwertsteuer> GetVatCodes(Guid mandantID, bool loadOnlyActiveVatCodes)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                var result = context.Mehrwertsteuers.Where(s => s.MandantID == mandantID).Where(s => !loadOnlyActiveVatCodes || s.Aktiv == loadOnlyActiveVatCodes).Where(s => s.DeleteTS == null).OrderBy(s => s.Code).ToList();

                return result == null
                     ? null
                     : result; // Lazy-Loading does not work due to disposal after this method! so simply return object
            }
        }

        /// <summary>
        /// The onlyDeleted switch works as in GetNominalAccountsAll, with results ordered by Code.
        /// </summary>
        public List<Mehrwertsteuer> GetVatCodesAll(Guid mandantID, bool? onlyDeleted = null)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                var result = context.Mehrwertsteuers.Where(s => s.MandantID == mandantID)
                    .Where(s => onlyDeleted == null
                                || (s.DeleteTS == null && onlyDeleted == false)
                                || (s.DeleteTS != null && onlyDeleted == true))
                    .OrderBy(s => s.Code)
                    .ToList();

                return result == null
                     ? null
                     : result; // Lazy-Loading does not work due to disposal after this method! so simply return object
            }
        }

        /// <summary>
        /// Includes soft-deleted VAT codes, ordered by Code.
        /// </summary>
        public async Task<List<Mehrwertsteuer>> GetVatCodesAllAsync(Guid mandantId)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                return await context.Mehrwertsteuers.Where(s => s.MandantID == mandantId).OrderBy(s => s.Code).ToListAsync();
            }
        }

        /// <summary>
        /// First throws InvalidOperationException when the client does not exist. A client without
        /// a lock date yields null.
        /// </summary>
        public DateTime? GetLockedUntilDate(Guid mandantId)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                var currentMandant = context.Mandants.First(m => m.MandantID == mandantId);

                return currentMandant.LockedUntil;
            }
        }

        /// <summary>
        /// Async form of GetLockedUntilDate, with the same exception when the client is missing.
        /// </summary>
        public async Task<DateTime?> GetLockedUntilDateAsync(Guid mandantId)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                var currentMandant = await context.Mandants.FirstAsync(m => m.MandantID == mandantId);

                return currentMandant.LockedUntil;
            }
        }

        /// <summary>
        /// Finds the largest numeric document number used on one account within an inclusive date
        /// range, across both bookings and payment bookings. Both sets are loaded fully into
        /// memory, because the parsing happens client-side.
        /// </summary>
        public int GetHighestBelegNummer(Guid mandantId, string accountNumber, DateTime from, DateTime to)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                var allBuchungenForAccount = context.Buchungs
                                                    .Where(b => b.MandantID == mandantId
                                                                && !b.DeleteTS.HasValue
                                                                && b.Konto == accountNumber
                                                                && b.Buchungsdatum.HasValue
                                                                && b.Buchungsdatum.Value >= from
                                                                && b.Buchungsdatum.Value <= to)
                                                    .ToList();

                var allZahlungBuchungenForAccount = context.ZahlungBuchungs
                                                           .Where(b => b.MandantID == mandantId
                                                                       && !b.DeleteTS.HasValue
                                                                       && b.Konto == accountNumber
                                                                       && b.Buchungsdatum.HasValue
                                                                       && b.Buchungsdatum.Value >= from
                                                                       && b.Buchungsdatum.Value <= to)
                                                           .ToList();

                // Starting at zero means the method returns 0 when nothing matches, or when every
                // number is non-numeric, zero or negative.
                int result = 0;

                foreach (Buchung b in allBuchungenForAccount)
                {
                    int boolNumber;

                    // TryParse returns false for null, non-numeric or out-of-range text, so such
                    // entries are skipped. For example, "17", "A-3" and "42" give 42.
                    if (Int32.TryParse(b.Belegnummer, out boolNumber) && boolNumber > result)
                    {
                        result = boolNumber;
                    }
                }

                // Continues the same running maximum over payment bookings, so the result covers
                // both tables together.
                foreach (ZahlungBuchung b in allZahlungBuchungenForAccount)
                {
                    int boolNumber;

                    if (Int32.TryParse(b.Belegnummer, out boolNumber) && boolNumber > result)
                    {
                        result = boolNumber;
                    }
                }

                return result;
            }
        }
    }
}
