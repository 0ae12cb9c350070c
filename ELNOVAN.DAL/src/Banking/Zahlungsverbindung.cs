/*
 * Reads and writes Zahlungsverbindung rows, using one short-lived ELNOVANDbContext per call. Reads
 * filter by securityUser.CurrentMandantID and, unless a caller asks for deleted rows, by DeleteTS
 * being null. GetUniqueZahlungsverbindung and its async twin share one expression builder to find
 * a stored record with the same twenty field values. FindAnyZahlungsverbindung widens its search
 * step by step until something matches. Write methods save without catching exceptions, so
 * failures reach the caller, and the usage counters query the Zahlungs table instead of this one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ELNOVAN.Common;
using log4net;

namespace ELNOVAN.DAL.Banking
{
    public class Zahlungsverbindung
    {
        private static readonly ILog Log =
            LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns null for an id that is unknown, deleted, or belongs to another mandant.
        /// </summary>
        public async Task<Common.Banking.Zahlungsverbindung> GetZahlungsverbindungAsync(SecurityUser securityUser, Guid zahlungsverbindungID)
        {
            using (var context = new ELNOVANDbContext())
            {
                return await context.Zahlungsverbindungs.Where(z =>
                        z.MandantID == securityUser.CurrentMandantID &&
                        z.ZahlungsverbindungID == zahlungsverbindungID &&
                        z.DeleteTS == null)
                    .FirstOrDefaultAsync();
            }
        }

        /// <summary>
        /// Looks for an undeleted record of the current mandant whose fields equal those of zv.
        /// ZahlungsverbindungID is not compared, so zv can be an unsaved entity, and the result is
        /// a stored equivalent or null.
        /// </summary>
        public Common.Banking.Zahlungsverbindung GetUniqueZahlungsverbindung(SecurityUser securityUser, Common.Banking.Zahlungsverbindung zv)
        {
            using (var context = new ELNOVANDbContext())
            {
                return context.Zahlungsverbindungs.Where(z =>
                    z.MandantID == securityUser.CurrentMandantID &&
                    z.DeleteTS == null)
                .Where(CheckUniqueZahlungsverbindung(zv))
                .FirstOrDefault();
            }
        }

        /// <summary>
        /// Async form of GetUniqueZahlungsverbindung with identical filters.
        /// </summary>
        public async Task<Common.Banking.Zahlungsverbindung> GetUniqueZahlungsverbindungAsync(SecurityUser securityUser, Common.Banking.Zahlungsverbindung zv)
        {
            using (var context = new ELNOVANDbContext())
            {
                return await context.Zahlungsverbindungs.Where(z =>
                    z.MandantID == securityUser.CurrentMandantID &&
                    z.DeleteTS == null)
                .Where(CheckUniqueZahlungsverbindung(zv))
                .FirstOrDefaultAsync();
            }
        }

        /// <summary>
        /// Returned as an Expression rather than a Func so EF translates the comparison to SQL
        /// instead of loading every row; the values of zv are captured into the query. Twenty
        /// fields take part. ZahlungsverbindungID, MandantID, DeleteTS and Deactivated do not, so a
        /// deactivated record can count as a match.
        /// </summary>
        private static Expression<Func<Common.Banking.Zahlungsverbindung, bool>> CheckUniqueZahlungsverbindung(Common.Banking.Zahlungsverbindung zv)
        {
            return z => z.BCNummer == zv.BCNummer &&
                        z.BankFilialeNr == zv.BankFilialeNr &&
                        z.BankSwift == zv.BankSwift &&
                        z.BankKurzbezeichnung == zv.BankKurzbezeichnung &&
                        z.BankInstitut == zv.BankInstitut &&
                        z.BankDomizil == zv.BankDomizil &&
                        z.BankStrasse == zv.BankStrasse &&
                        z.BankPLZ == zv.BankPLZ &&
                        z.BankOrt == zv.BankOrt &&
                        z.BankLand == zv.BankLand &&
                        z.ZahlungsArt == zv.ZahlungsArt &&
                        z.Teilnehmernummer == zv.Teilnehmernummer &&
                        z.ZugunstenVonKonto == zv.ZugunstenVonKonto &&
                        z.ZugunstenVonName == zv.ZugunstenVonName &&
                        z.ZugunstenVonAdresse == zv.ZugunstenVonAdresse &&
                        z.ZugunstenVonStrasse == zv.ZugunstenVonStrasse &&
                        z.ZugunstenVonPLZ == zv.ZugunstenVonPLZ &&
                        z.ZugunstenVonOrt == zv.ZugunstenVonOrt &&
                        z.ZugunstenVonLand == zv.ZugunstenVonLand &&
                        z.IsBank == zv.IsBank;
        }

        /// <summary>
        /// isDeleted null returns all records of the mandant, false only undeleted ones, and true
        /// only deleted ones.
        /// </summary>
        public List<Common.Banking.Zahlungsverbindung> GetAllZahlungsverbindung(SecurityUser securityUser, bool? isDeleted = null)
        {
            using (var context = new ELNOVANDbContext())
            {
                return context.Zahlungsverbindungs.Where(b =>
                    b.MandantID == securityUser.CurrentMandantID)
                .Where(b => isDeleted == null ||
                    (b.DeleteTS == null && isDeleted == false) ||
                    (b.DeleteTS != null && isDeleted == true))
                .ToList();
            }
        }

        /// <summary>
        /// Async twin of GetAllZahlungsverbindung with the same three-way isDeleted filter.
        /// </summary>
        public async Task<List<Common.Banking.Zahlungsverbindung>> GetAllZahlungsverbindungAsync(SecurityUser securityUser, bool? isDeleted = null)
        {
            using (var context = new ELNOVANDbContext())
            {
                return await context.Zahlungsverbindungs.Where(b =>
                    b.MandantID == securityUser.CurrentMandantID)
                .Where(b => isDeleted == null ||
                    (b.DeleteTS == null && isDeleted == false) ||
                    (b.DeleteTS != null && isDeleted == true))
                .ToListAsync();
            }
        }

        /// <summary>
        /// Each show flag switches off one filter when true: showAllZahlungsArt drops the
        /// ZahlungsArt match and showAllKonten drops the Teilnehmernummer match. showInactive false
        /// keeps only records with Deactivated false, while true keeps active and deactivated ones
        /// alike. Deleted records are always excluded.
        /// </summary>
        public List<Common.Banking.Zahlungsverbindung> GetAllZahlungsverbindungFiltered(SecurityUser securityUser, string teilnehmerNummer, Common.Enums.ZahlungsArt zahlungsArt, bool showAllZahlungsArt, bool showAllKonten, bool showInactive)
        {
            using (var context = new ELNOVANDbContext())
            {
                return context.Zahlungsverbindungs.Where(b => b.MandantID == securityUser.CurrentMandantID && b.DeleteTS == null)
                                                  .Where(b => showAllZahlungsArt == true || b.ZahlungsArt == zahlungsArt)
                                                  .Where(b => showAllKonten == true || b.Teilnehmernummer == teilnehmerNummer)
                                                  .Where(b => showInactive == true || showInactive == b.Deactivated)
                                                  .ToList();
            }
        }

        public List<Common.Banking.Zahlungsverbindung> FindAnyZahlungsverbindung(SecurityUser securityUser, string teilnehmerNummer, Common.Enums.ZahlungsArt zahlungsArt)
        {
            using (var context = new ELNOVANDbContext())
            {
                // The empty list is only a starting value; each query below replaces it.
                var zahlungsverbindungs = new List<Common.Banking.Zahlungsverbindung>();

                // Step 1: active records with the exact Teilnehmernummer and ZahlungsArt.
                zahlungsverbindungs = context.Zahlungsverbindungs.Where(b => b.MandantID == securityUser.CurrentMandantID)
                                                                  .Where(b => b.Teilnehmernummer == teilnehmerNummer && b.ZahlungsArt == zahlungsArt && b.Deactivated == false)
                                                                  .Where(b => b.DeleteTS == null)
                                                                  .ToList();
                // Step 2 repeats the match without the Deactivated condition, so deactivated
                // records are returned only when no active one fits.
                if (zahlungsverbindungs.Count == 0)
                {
                    zahlungsverbindungs = context.Zahlungsverbindungs.Where(b => b.MandantID == securityUser.CurrentMandantID)
                                                                     .Where(b =>  b.Teilnehmernummer == teilnehmerNummer && b.ZahlungsArt == zahlungsArt) 
                                                                     .Where(b => b.DeleteTS == null)
                                                                     .ToList();
                    // Step 3 keeps only the Teilnehmernummer condition, accepting any ZahlungsArt
                    // and deactivated records.
                    if (zahlungsverbindungs.Count == 0)
                    {
                        zahlungsverbindungs = context.Zahlungsverbindungs.Where(b => b.MandantID == securityUser.CurrentMandantID)
                                                                         .Where(b => b.Teilnehmernummer == teilnehmerNummer)
                                                                         .Where(b => b.DeleteTS == null)
                                                                         .ToList();
                    }
                }
                // Last fallback, reached only when steps 1 to 3 all found nothing: every undeleted
                // record of the mandant. The result is empty only if the mandant has no undeleted
                // records at all, and the list does not show which step produced it.
                if (zahlungsverbindungs.Count == 0)
                {
                    zahlungsverbindungs = context.Zahlungsverbindungs.Where(b => b.MandantID == securityUser.CurrentMandantID)
                                                                        .Where(b => b.DeleteTS == null)
                                                                        .ToList();
                }

                return zahlungsverbindungs;
            }
        }

        /// <summary>
        /// Saves a new record; unlike the ZahlungBuchungDal writes, exceptions are not caught and
        /// propagate to the caller.
        /// </summary>
        public void InsertZahlungsverbindung(Common.Banking.Zahlungsverbindung zahlungsverbindung)
        {
            using (var context = new ELNOVANDbContext())
            {
                context.Zahlungsverbindungs.Add(zahlungsverbindung);
                context.SaveChanges();
            }
        }

        public void UpdateZahlungsverbindung(Common.Banking.Zahlungsverbindung zahlungsverbindung)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Attach plus Modified writes every mapped column from the given entity, so it
                // must hold the full current state; a key with no matching row makes the save
                // throw.
                context.Zahlungsverbindungs.Attach(zahlungsverbindung);
                context.Entry(zahlungsverbindung).State = EntityState.Modified;
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Same attach-and-modify sequence as UpdateZahlungsverbindung, with the save awaited.
        /// </summary>
        public async Task UpdateZahlungsverbindungAsync(Common.Banking.Zahlungsverbindung zahlungsverbindung)
        {
            using (var context = new ELNOVANDbContext())
            {
                context.Zahlungsverbindungs.Attach(zahlungsverbindung);
                context.Entry(zahlungsverbindung).State = EntityState.Modified;
                await context.SaveChangesAsync();
            }
        }

        public async Task RemoveZahlungsverbindungAsync(Common.Banking.Zahlungsverbindung zahlungsverbindung)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Remove only works on entities tracked by this context, so Attach comes first;
                // the row is deleted physically instead of having DeleteTS set.
                context.Zahlungsverbindungs.Attach(zahlungsverbindung);
                context.Zahlungsverbindungs.Remove(zahlungsverbindung);
                await context.SaveChangesAsync();
            }
        }

        /// <summary>
        /// Counts undeleted Zahlung rows of the current mandant that reference this
        /// ZahlungsverbindungID; a result above zero means such payments still point to it.
        /// </summary>
        public int CountUsedZahlungsverbindungen(SecurityUser securityUser, Guid zahlungsverbindungID)
        {
            using (var context = new ELNOVANDbContext())
            {
                return context.Zahlungs.Where(z =>
                        z.MandantID == securityUser.CurrentMandantID &&
                        z.ZahlungsverbindungID == zahlungsverbindungID &&
                        z.DeleteTS == null)
                    .Count();
            }
        }
        /// <summary>
        /// Async twin of CountUsedZahlungsverbindungen with the same filters.
        /// </summary>
        public async Task<int> CountUsedZahlungsverbindungenAsync(SecurityUser securityUser, Guid zahlungsverbindungID)
        {
            using (var context = new ELNOVANDbContext())
            {
                return await context.Zahlungs.Where(z =>
                        z.MandantID == securityUser.CurrentMandantID &&
                        z.ZahlungsverbindungID == zahlungsverbindungID &&
                        z.DeleteTS == null)
                    .CountAsync();
            }
        }
    }
}
