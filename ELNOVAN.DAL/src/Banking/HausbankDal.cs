/*
 * Reads and writes Hausbank rows through a new ELNOVANDbContext per call, so returned entities are
 * detached once a method returns. The two list readers run the same steps: an optional
 * deleted-state filter, marking the entry named in the mandant's default-Hausbank setting, and
 * filling each entry's usage count and nominal account text from the accounting layer. Lookups by
 * id or short name skip soft-deleted rows. Insert, update and remove each save at once in their
 * own context.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Management;
using ELNOVAN.DAL.Accounting;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Data;
using EntityFramework.BulkInsert.Extensions;
using ELNOVAN.Common.Localization;

namespace ELNOVAN.DAL.Banking
{
    public class HausbankDal
    {
        /// <summary>
        /// One logger for the declaring type, shared by all instances; only ExistsHausbankAsync and
        /// GetAllIbanNumbers write to it.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Blocking twin of GetAllHausbankAsync with the same filter, default marking and per-entry
        /// counts, using synchronous EF calls.
        /// </summary>
        public List<Hausbank> GetAllHausbank(SecurityUser securityUser, bool? isDeleted = null)
        {
            using (var context = new ELNOVANDbContext())
            {
                // isDeleted null returns every row of the mandant, false only rows without
                // DeleteTS, true only soft-deleted rows.
                var hausbankList = context.Hausbanks.Where(h => h.MandantID == securityUser.CurrentMandantID &&
                                                                (isDeleted == null ||
                                                                 h.DeleteTS == null && isDeleted == false ||
                                                                 h.DeleteTS != null && isDeleted == true)).ToList();

                // A setting stored with Jahr 0 applies to every year, so it qualifies alongside
                // one stored for the current year.
                var mandantSettings = context.MandantSettings.FirstOrDefault(s => s.MandantID == securityUser.CurrentMandantID &&
                                                                                  (s.Jahr == 0 || s.Jahr == securityUser.CurrentYear) &&
                                                                                  s.DeleteTS == null &&
                                                                                  s.Key == MandantSettingStrings.DefaultHausbank);
              
                // An empty StringValue is treated like a missing setting, so no entry gets marked
                // as default.
                string defaultHausbank = mandantSettings != null && !string.IsNullOrEmpty(mandantSettings.StringValue)
                    ? mandantSettings.StringValue
                    : null;

                if (hausbankList != null)
                {
                    // handle default hausbank
                    if (defaultHausbank != null)
                    {
                        // Matching is on the Guid's ToString form, lowercase with hyphens, so the
                        // setting must hold exactly that text to mark an entry.
                        var hausbank = hausbankList.Find(h => h.HausbankID.ToString() == defaultHausbank);
                        if (hausbank != null)
                            hausbank.IsDefault = true;
                    }

                    // One Accounting instance serves every nominal-account lookup in the loop
                    // below.
                    var accounting = new ELNOVAN.DAL.Accounting.Accounting();
                    foreach (Hausbank hausbank in hausbankList)
                    {
                        // die Hausbank kann von Zahlungsläufen oder Kontoauszügen verwendet werden
                        string unformattedIban = hausbank.BankKonto.GetIBANunformatiert();
                        // Usage is the sum of three per-entry counts, each ignoring soft-deleted
                        // rows; this runs three queries for every Hausbank in the list.
                        int usedCount = context.Zahlungs.Count(z => z.MandantID == securityUser.CurrentMandantID &&
                                                                   z.HausbankID == hausbank.HausbankID &&
                                                                   z.DeleteTS == null);

                        int usedCountQr = context.QrPayments.Count(z => z.MandantId == securityUser.CurrentMandantID &&
                                                                        z.HausbankId == hausbank.HausbankID &&
                                                                        z.DeleteTS == null);

                            // Kontoauszug rows carry no Hausbank id, so they are matched on
                            // KontoNummer against the unformatted IBAN derived from BankKonto.
                            int usedCountBankimport = context.Kontoauszugs.Count(z => z.MandantID == securityUser.CurrentMandantID &&
                                                                                      z.KontoNummer == unformattedIban &&
                                                                                      z.DeleteTS == null);
                       
                        // This sync version counts QR payments too, like the async version.
                        hausbank.UsedCount = usedCount + usedCountBankimport + usedCountQr;

                        // Without a Sachkonto, AccountText is left as loaded; if the lookup
                        // returns null, AccountText becomes null.
                        if (hausbank.Sachkonto != null)
                        {
                            //return the Sachkonto from the Buchungsmaske
                            Sachkonto sachkonto = accounting.GetNominalAccount(securityUser.CurrentMandantID, hausbank.Sachkonto);
                            hausbank.AccountText = sachkonto?.AccountText;
                        }
                    }
                }

                // IsDefault, UsedCount and AccountText are set on the in-memory objects only;
                // nothing here calls SaveChanges.
                return hausbankList;
            }
        }

        /// <summary>
        /// Returns all Hausbanks of the current mandant, filtered by their deleted state if isDeleted is set. Marks Hausbank with id in settings as default if found.
        /// </summary>
        /// <param name="securityUser">The user whose current mandant is queried.</param>
        public async Task<List<Hausbank>> GetAllHausbankAsync(SecurityUser securityUser, bool? isDeleted = null)
        {
            // The context stays open for the whole method because the counts and lookups below
            // reuse it.
            using (var context = new ELNOVANDbContext())
            {
                var hausbankList = await context.Hausbanks.Where(h => h.MandantID == securityUser.CurrentMandantID &&
                                                                      (isDeleted == null ||
                                                                       h.DeleteTS == null && isDeleted == false ||
                                                                       h.DeleteTS != null && isDeleted == true)).ToListAsync();

                // Same year rule as the sync version: Jahr 0 or the user's current year, not
                // soft-deleted.
                var mandantSettings = await context.MandantSettings.FirstOrDefaultAsync(s => s.MandantID == securityUser.CurrentMandantID &&
                                                                                             (s.Jahr == 0 || s.Jahr == securityUser.CurrentYear) &&
                                                                                             s.DeleteTS == null &&
                                                                                             s.Key == MandantSettingStrings.DefaultHausbank);
             
                string defaultHausbank = mandantSettings != null && !string.IsNullOrEmpty(mandantSettings.StringValue)
                    ? mandantSettings.StringValue
                    : null;

                if (hausbankList != null)
                {
                    // handle default hausbank
                    if (defaultHausbank != null)
                    {
                        var hausbank = hausbankList.Find(h => h.HausbankID.ToString() == defaultHausbank);
                        if (hausbank != null)
                            hausbank.IsDefault = true;
                    }

                    var accounting = new ELNOVAN.DAL.Accounting.Accounting();
                    foreach (Hausbank hausbank in hausbankList)
                    {
                        // die Hausbank kann von Zahlungsläufen, Kontoauszügen oder der QR Zahlung verwendet werden
                        string unformattedIban = hausbank.BankKonto.GetIBANunformatiert();
                        // Each CountAsync is awaited before the next starts, since an EF context
                        // cannot run two operations at once.
                        int usedCount = await context.Zahlungs.CountAsync(z => z.MandantID == securityUser.CurrentMandantID &&
                                                                                z.HausbankID == hausbank.HausbankID &&
                                                                                z.DeleteTS == null);

                        int usedCountQr = await context.QrPayments.CountAsync(z => z.MandantId == securityUser.CurrentMandantID &&
                                                                                z.HausbankId == hausbank.HausbankID &&
                                                                                z.DeleteTS == null);
                    
                        int usedCountKontaoauszug = await context.Kontoauszugs.CountAsync(z => z.MandantID == securityUser.CurrentMandantID &&
                                                                                        z.KontoNummer == unformattedIban &&
                                                                                        z.DeleteTS == null);
                  
                        // Example: 2 Zahlungen, 3 Kontoauszüge and 1 QR payment give UsedCount 6.
                        hausbank.UsedCount = usedCount + usedCountKontaoauszug+usedCountQr;

                        if (hausbank.Sachkonto != null)
                        {
                            Sachkonto sachkonto = await accounting.GetNominalAccountAsync(securityUser.CurrentMandantID, hausbank.Sachkonto);
                            hausbank.AccountText = sachkonto?.AccountText;
                        }
                    }
                }

                return hausbankList;
            }
        }

        /// <summary>
        /// Returns null when the id does not exist, belongs to another mandant or is soft-deleted.
        /// </summary>
        public Hausbank GetHausbank(SecurityUser securityUser, Guid hausbankId)
        {
            using (var context = new ELNOVANDbContext())
            {
                return context.Hausbanks.Where(h => h.MandantID == securityUser.CurrentMandantID && h.HausbankID == hausbankId && h.DeleteTS == null).FirstOrDefault();
            }
        }

        public async Task<Hausbank> GetHausbankAsync(SecurityUser securityUser, Guid hausbankId)
        {
            using (var context = new ELNOVANDbContext())
            {
                return await context.Hausbanks.Where(h => h.MandantID == securityUser.CurrentMandantID && h.HausbankID == hausbankId && h.DeleteTS == null).FirstOrDefaultAsync();
            }
        }

        /// <summary>
        /// Checks whether any Hausbank row holds the given IBAN in formatted form; null or empty
        /// input returns false without a query.
        /// </summary>
        public async Task<bool> ExistsHausbankAsync(string iban)
        {
            if (string.IsNullOrEmpty(iban))
            {
                log.Warn("ExistsHausbankAsync => Iban is null or empty. Return false.");
                return false;
            }

            using (var context = new ELNOVANDbContext())
            {
                // BankKonto is compared for equality with the formatted IBAN, so only rows storing
                // that formatted form match.
                string ibanFormatiert = iban.GetIBANformatiert();
                log.Debug($"ExistsHausbankAsync => Check if Hausbank with IBAN {ibanFormatiert} exists.");

                // This query has no mandant or DeleteTS condition, so rows of every mandant and
                // soft-deleted rows count.
                bool exists = await context.Hausbanks.AnyAsync(h => h.BankKonto == ibanFormatiert);

                log.Debug($"ExistsHausbankAsync => Finished checking if Hausbank with IBAN {ibanFormatiert} exists. Result: {exists}");

                return exists;
            }
        }

        /// <summary>
        /// True if the mandant has any Hausbank row, soft-deleted ones included.
        /// </summary>
        public async Task<bool> AnyAsync(Guid mandantId)
        {
            using (var context = new ELNOVANDbContext())
            {
                return await context.Hausbanks.AnyAsync(h => h.MandantID == mandantId);
            }
        }

        /// <summary>
        /// Returns the stored BankKonto values of the mandant's non-deleted Hausbanks unchanged; an
        /// empty list if there are none.
        /// </summary>
        public async Task<List<string>> GetAllIbanNumbers(Guid mandantId)
        {
            using (var context = new ELNOVANDbContext())
            {
                log.Debug($"GetAllIbanNumbers => Getting all IBAN numbers of mandant {mandantId}.");

                var ibanList = await context.Hausbanks
                    .Where(h => h.MandantID == mandantId && !h.DeleteTS.HasValue)
                    .Select(h => h.BankKonto)
                    .ToListAsync();

                log.Debug($"GetAllIbanNumbers => Finished getting all IBAN numbers of mandant {mandantId}. Count: {ibanList.Count}");

                return ibanList;
            }
        }

        /// <summary>
        /// Looks up a non-deleted Hausbank by short name and falls back to any non-deleted Hausbank
        /// of the mandant.
        /// </summary>
        public Hausbank GetHausbankByKurzbezeichnung(SecurityUser securityUser, string kurzbezeichnung)
        {
            using (var context = new ELNOVANDbContext())
            {
                // The short name is compared with ==, which the LINQ provider translates to SQL.
                // Case-insensitivity then depends on the database collation.
                Hausbank hb = context.Hausbanks.Where(h => h.MandantID == securityUser.CurrentMandantID &&
                                                           h.Kurzbezeichnung == kurzbezeichnung &&
                                                           h.DeleteTS == null).FirstOrDefault();

                // The fallback has no ordering, so the database decides which row comes first;
                // null is returned only when the mandant has no non-deleted Hausbank.
                if (hb == null) // find the first one
                    hb = context.Hausbanks.Where(h => h.MandantID == securityUser.CurrentMandantID &&
                                                      h.DeleteTS == null).FirstOrDefault();
                return hb;
            }
        }

        public void InsertHausbank(Hausbank hausbank)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Add marks the entity as new; SaveChanges writes it right away.
                context.Hausbanks.Add(hausbank);
                context.SaveChanges();
            }
        }

        public void UpdateHausbank(Hausbank hausbank)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Attaching and then setting Modified makes SaveChanges write every mapped column
                // of the passed object, not only changed ones, so it must carry all current values
                // and its key.
                context.Hausbanks.Attach(hausbank);
                context.Entry(hausbank).State = EntityState.Modified;
                context.SaveChanges();
            }
        }

        public void RemoveHausbank(Hausbank hausbank)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Remove needs a tracked entity, so the detached object is attached to this fresh
                // context first; this deletes the row physically rather than setting DeleteTS.
                context.Hausbanks.Attach(hausbank);
                context.Hausbanks.Remove(hausbank);
                context.SaveChanges();
            }
        }
    }
}
