using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.PaymentArchive;
using ELNOVAN.Common.Extensions;
using log4net;

namespace ELNOVAN.DAL.Banking
{
    /// <summary>
    /// Data access for payments (Zahlung). Every method opens its own short-lived context, so
    /// returned entities are detached. Reads are limited to the current user's Mandant, and the
    /// list reads also to the current accounting period.
    /// </summary>
    public class ZahlungDal
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void InsertZahlung(Zahlung zahlung)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                // Capture the batch ids before clearing. The collection is emptied so EF adds only
                // the payment row and not the batches in its graph. The links are then rebuilt
                // from these ids after the payment exists in the database. On return, the caller's
                // Stapels collection is empty.
                var stapelIds = GetStapelIds(zahlung);
                zahlung.Stapels.Clear();
                ctx.Zahlungs.Add(zahlung);
                ctx.SaveChanges();
                SaveStapelAssociations(zahlung, stapelIds);
            }
        }

        public void UpdateZahlung(Zahlung zahlung)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                // The batches are detached first so Attach marks only the payment as Modified.
                // Batch links are then replaced in a separate context from the captured ids.
                var stapelIds = GetStapelIds(zahlung);
                zahlung.Stapels.Clear();
                ctx.Zahlungs.Attach(zahlung);
                ctx.Entry(zahlung).State = System.Data.Entity.EntityState.Modified;
                ctx.SaveChanges();
                SaveStapelAssociations(zahlung, stapelIds);
            }
        }

        public async Task UpdateZahlungAsync(Zahlung zahlung)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                // Same sequence as UpdateZahlung. Batch links are written only after the payment
                // update has been saved, and the two steps run in separate transactions.
                var stapelIds = GetStapelIds(zahlung);
                zahlung.Stapels.Clear();
                ctx.Zahlungs.Attach(zahlung);
                ctx.Entry(zahlung).State = System.Data.Entity.EntityState.Modified;
                await ctx.SaveChangesAsync();
                await SaveStapelAssociationsAsync(zahlung, stapelIds);
            }
        }

        public async Task RemoveZahlungAsync(Zahlung zahlung)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                // This is a hard delete, unlike the DeleteTS filter the reads use. The entity only
                // needs its key set to be attached and removed.
                ctx.Zahlungs.Attach(zahlung);
                ctx.Zahlungs.Remove(zahlung);
                await ctx.SaveChangesAsync();
            }
        }

        public Zahlung GetZahlung(SecurityUser securityUser, Guid zahlungId)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                // Returns null if the payment is missing, soft-deleted or belongs to another
                // Mandant.
                Zahlung zahlung = ctx.Zahlungs.Where(z => z.MandantID == securityUser.CurrentMandantID &&
                                                          z.ZahlungID == zahlungId && z.DeleteTS == null)
                                             .Include(z => z.Waehrung)
                                             .Include(z => z.Stapels)
                                             .Include(z => z.Zahlungsverbindung)
                                             .Include(z => z.Hausbank)
                                             .SingleOrDefault();

                // The formatting below changes only the returned detached entity and is never
                // saved.
                if ((zahlung != null) && (zahlung.Zahlungsverbindung != null))
                {
                    Teilnehmer teilnehmer = new Teilnehmer(zahlung.Zahlungsverbindung.Teilnehmernummer);
                    // An invalid participant number is kept as stored rather than replaced.
                    if (!teilnehmer.Fehlerhaft)
                    {
                        zahlung.Zahlungsverbindung.Teilnehmernummer = teilnehmer.TeilnehmernummerFormatiert;
                    }

                    zahlung.Zahlungsverbindung.ZugunstenVonKontoIsIBAN = zahlung.Zahlungsverbindung.ZugunstenVonKonto.IsIBAN();
                    if (zahlung.Zahlungsverbindung.ZugunstenVonKontoIsIBAN)
                    {
                        zahlung.Zahlungsverbindung.ZugunstenVonKonto = zahlung.Zahlungsverbindung.ZugunstenVonKonto.GetIBANformatiert();
                    }

                    // Copy the connection's values to the payment so callers can read them without
                    // going through Zahlungsverbindung.
                    zahlung.Teilnehmernummer = zahlung.Zahlungsverbindung.Teilnehmernummer;
                    zahlung.ZahlungsArt = zahlung.Zahlungsverbindung.ZahlungsArt;
                }
                return zahlung;
            }
        }

        public async Task<Zahlung> GetZahlungAsync(SecurityUser securityUser, Guid zahlungId)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                Zahlung zahlung = await ctx.Zahlungs.Where(z => z.MandantID == securityUser.CurrentMandantID &&
                                                                z.ZahlungID == zahlungId && z.DeleteTS == null)
                                                    .Include(z => z.Waehrung)
                                                    .Include(z => z.Stapels)
                                                    .Include(z => z.Zahlungsverbindung)
                                                    .Include(z => z.Hausbank)
                                                    .SingleOrDefaultAsync();

                // Same post-processing as GetZahlung.
                if ((zahlung != null) && (zahlung.Zahlungsverbindung != null))
                {
                    Teilnehmer teilnehmer = new Teilnehmer(zahlung.Zahlungsverbindung.Teilnehmernummer);
                    if (!teilnehmer.Fehlerhaft)
                    {
                        zahlung.Zahlungsverbindung.Teilnehmernummer = teilnehmer.TeilnehmernummerFormatiert;
                    }

                    zahlung.Zahlungsverbindung.ZugunstenVonKontoIsIBAN = zahlung.Zahlungsverbindung.ZugunstenVonKonto.IsIBAN();
                    if (zahlung.Zahlungsverbindung.ZugunstenVonKontoIsIBAN)
                    {
                        zahlung.Zahlungsverbindung.ZugunstenVonKonto = zahlung.Zahlungsverbindung.ZugunstenVonKonto.GetIBANformatiert();
                    }

                    zahlung.Teilnehmernummer = zahlung.Zahlungsverbindung.Teilnehmernummer;
                    zahlung.ZahlungsArt = zahlung.Zahlungsverbindung.ZahlungsArt;
                }
                return zahlung;
            }
        }

        public async Task<bool> IsInStapelAsync(SecurityUser securityUser, Guid zahlungId)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                // Unlike the loaders, this check ignores DeleteTS, so a soft-deleted payment still
                // counts.
                return await ctx.Zahlungs.AnyAsync(z => z.ZahlungID == zahlungId && z.Stapels.Any() && z.MandantID == securityUser.CurrentMandantID);
            }
        }

        public async Task<List<Zahlung>> GetAllZahlungAsync(SecurityUser securityUser, bool isUeberwiesen, Hausbank hausbank = null)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                // isUeberwiesen true selects transmitted payments (UebermittlungsDatum set), false
                // selects open ones. Both ends of the period are inclusive.
                var query = ctx.Zahlungs.Where(z => z.MandantID == securityUser.CurrentMandantID &&
                                                    z.Ausführungsdatum >= securityUser.CurrentAccountingDateBegin &&
                                                    z.Ausführungsdatum <= securityUser.CurrentAccountingDateEnd &&
                                                    z.UebermittlungsDatum.HasValue == isUeberwiesen &&
                                                    z.DeleteTS == null)
                                        .Include(z => z.Zahlungsverbindung)
                                        .Include(z => z.Hausbank)
                                        .Include(z => z.Waehrung);
                if (hausbank != null)
                {
                    query = query.Where(z => z.HausbankID == hausbank.HausbankID);
                }

                // Latest execution date first. Within the same date, the oldest created comes
                // first.
                return await query.OrderByDescending(z => z.Ausführungsdatum)
                                  .ThenBy(z => z.CreateTS)
                                  .ToListAsync();
            }
        }

        public async Task<List<IPayment>> GetAllFilteredPaymentsAsync(SecurityUser securityUser, PaymentArchiveFilterBase filter, Hausbank hausbank = null)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                // Only transmitted payments. Navigation properties are loaded through the
                // projection rather than Include and are wired back onto each payment below.
                var query = ctx.Zahlungs.Where(z => z.MandantID == securityUser.CurrentMandantID &&
                                                    z.UebermittlungsDatum.HasValue &&
                                                    z.Ausführungsdatum >= securityUser.CurrentAccountingDateBegin &&
                                                    z.Ausführungsdatum <= securityUser.CurrentAccountingDateEnd &&
                                                    z.DeleteTS == null)
                    .Select(z => new
                    {
                        Zahlung = z,
                        z.Stapels,
                        z.Zahlungsverbindung,
                        z.Hausbank,
                        z.Waehrung
                    });

                // The house bank filter runs in the database. The archive filter below runs in
                // memory on the loaded list.
                if (hausbank != null)
                {
                    query = query.Where(z => z.Zahlung.HausbankID == hausbank.HausbankID);
                }

                var list = new List<IPayment>();
                var order = await query.ToListAsync();
                foreach (var item in order)
                {
                    item.Zahlung.Stapels = item.Stapels;
                    item.Zahlung.Zahlungsverbindung = item.Zahlungsverbindung;
                    item.Zahlung.Hausbank = item.Hausbank;
                    item.Zahlung.Waehrung = item.Waehrung;

                    list.Add(item.Zahlung);
                }

                if (filter != null)
                {
                    // A null filter returns every transmitted payment in the period.
                    list = filter.GetMatchingList(list);
                }

                // Sorted after filtering through the IPayment properties, in the same order as
                // GetAllZahlungAsync.
                return list.OrderByDescending(z => z.ExecutionDate)
                        .ThenBy(z => z.CreateTS).ToList();
            }
        }

        public async Task<List<Zahlung>> GetVeryAllZahlungAsync(SecurityUser securityUser, bool? isDeleted = null)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                // isDeleted null returns every payment of the Mandant. False returns only those
                // without DeleteTS, and true only soft-deleted ones. No period limit applies and
                // no navigations are loaded.
                var query = ctx.Zahlungs.Where(z => z.MandantID == securityUser.CurrentMandantID &&
                                                    (isDeleted == null || ((z.DeleteTS == null && isDeleted == false) || (z.DeleteTS != null && isDeleted == true))));

                return await query.ToListAsync();
            }
        }

        public async Task<bool> AnyAsync(Guid mandantId)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                // Counts soft-deleted payments and all periods, so this is true once any payment
                // row ever existed for the Mandant.
                return await ctx.Zahlungs.AnyAsync(h => h.MandantID == mandantId);
            }
        }

        private List<Guid> GetStapelIds(Zahlung zahlung)
        {
            List<Guid> stapelIds = new List<Guid>();
            // The ids are copied into a new list so clearing the collection afterwards does not
            // affect them.
            zahlung.Stapels.ToList().ForEach(u => stapelIds.Add(u.StapelId));
            return stapelIds;
        }

        /// <summary>
        /// Replaces the payment's batch links with exactly the given ids. An empty list removes all
        /// links, and ids with no matching batch are skipped. Single throws if the payment row does
        /// not exist.
        /// </summary>
        private void SaveStapelAssociations(Zahlung zahlung, List<Guid> stapelIds)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                try
                {
                    var dbZahlung = ctx.Zahlungs.Include(u => u.Stapels).Single(m => m.ZahlungID == zahlung.ZahlungID);
                    ctx.Entry(dbZahlung).State = EntityState.Modified;
                    // Contains on the id list becomes an IN clause, so only the batches being
                    // linked are loaded.
                    var stapels = ctx.Stapels.Where(r => stapelIds.Contains(r.StapelId)).ToList();
                    // The current links were loaded by the Include, so clearing them here deletes
                    // those join rows on save.
                    dbZahlung.Stapels.Clear();
                    foreach (var stapel in stapels)
                    {
                        dbZahlung.Stapels.Add(stapel);
                    }

                    ctx.SaveChanges();
                }
                catch (Exception ex)
                {
                    // Logged here because the caller gets the exception with no hint of which step
                    // failed.
                    Log.ErrorFormat("Exception occured while SaveStapelAssociations. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Async twin of SaveStapelAssociations with the same rules.
        /// </summary>
        private async Task SaveStapelAssociationsAsync(Zahlung zahlung, List<Guid> stapelIds)
        {
            using (ELNOVANDbContext ctx = new ELNOVANDbContext())
            {
                try
                {
                    var dbZahlung = await ctx.Zahlungs.Include(u => u.Stapels).SingleAsync(m => m.ZahlungID == zahlung.ZahlungID);
                    ctx.Entry(dbZahlung).State = EntityState.Modified;
                    var stapels = await ctx.Stapels.Where(r => stapelIds.Contains(r.StapelId)).ToListAsync();
                    dbZahlung.Stapels.Clear();
                    foreach (var stapel in stapels)
                    {
                        dbZahlung.Stapels.Add(stapel);
                    }

                    await ctx.SaveChangesAsync();
                }
                catch (Exception ex)
                {
                    Log.ErrorFormat("Exception occured while SaveStapelAssociations. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
                    throw ex;
                }
            }
        }
    }
}
