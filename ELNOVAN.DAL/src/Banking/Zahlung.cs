/*
 * Persists payment entities through Entity Framework, and each public method opens its own
 * short-lived ELNOVANDbContext. Insert and update first collect the IDs of the payment's Stapel
 * links and clear the collection so that only the payment row is written. They then call
 * SaveStapelAssociations, which reloads the payment in a second context and rebuilds its links
 * from those IDs. Read methods limit results to the security user's current Mandant, and most of
 * them also exclude rows with a DeleteTS or restrict the execution date to the user's current
 * accounting period. GetZahlung reformats the participant number and IBAN before returning.
 */
namespace ELNOVAN.DAL.Banking
{
    using System;
    using System.Linq;
    using Common;
    using Common.Banking;
    using Common.Extensions;
    using System.Data.Entity;
    using System.Collections.Generic;
    using Common.Banking.PaymentArchive;
    using System.Reflection;
    using System.Threading.Tasks;

    /// <summary>
    /// Provides persisting operations for a Zahlung business object.
    /// </summary>
    public class Zahlung
    {
        /// <summary>
        /// Shared by all instances; it is used only to record failures in SaveStapelAssociations.
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Insert operation for a Zahlung business object.
        /// </summary>
        /// <param name="zahlung">Zahlung business object to insert.</param>
        public void InsertZahlung(Common.Banking.Zahlung zahlung)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                // The IDs have to be captured before the Clear below, because
                // SaveStapelAssociations needs them to restore the links. The caller's object
                // keeps an empty Stapels collection afterwards.
                var stapelIds = this.GetStapelIds(zahlung);
                // Clear the collection, otherwise AddObject would recurse into the child tables (cascading save)!
                zahlung.Stapels.Clear();
                context.Zahlungs.Add(zahlung);
                context.SaveChanges();
                // Runs after SaveChanges so the payment row already exists. The links are saved in
                // a separate context and call to SaveChanges, so if this step throws, the inserted
                // payment stays in the database.
                this.SaveStapelAssociations(zahlung, stapelIds);
            }
        }

        /// <summary>
        /// Update operation for a Zahlung business object.
        /// </summary>
        /// <param name="zahlung">Zahlung business object to update.</param>
        public void UpdateZahlung(Common.Banking.Zahlung zahlung)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                var stapelIds = this.GetStapelIds(zahlung);
                // Clear the collection, otherwise AttachTo would recurse into the child tables (cascading save)!
                zahlung.Stapels.Clear();
                context.Zahlungs.Attach(zahlung);
                // Attach alone would leave the entity Unchanged and nothing would be written.
                // Marking it Modified makes EF update all of its scalar columns.
                context.Entry(zahlung).State = EntityState.Modified;
                context.SaveChanges();
                this.SaveStapelAssociations(zahlung, stapelIds);
            }
        }

        /// <summary>
        /// Delete operation for a Zahlung business object.
        /// </summary>
        /// <param name="zahlung">Zahlung business object to delete.</param>
        public void RemoveZahlung(Common.Banking.Zahlung zahlung)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                // Attach followed by Remove deletes the row itself; no DeleteTS is set.
                context.Zahlungs.Attach(zahlung);
                context.Zahlungs.Remove(zahlung);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Get an Zahlung business object by its id.
        /// </summary>
        /// <param name="zahlungId">The id (primary key) for the business object to get</param>
        /// <returns>A Zahlung business object or NULL if not found</returns>
        public Common.Banking.Zahlung GetZahlung(SecurityUser securityUser, Guid zahlungId)
        {
            Common.Banking.Zahlung _result = null;

            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                // The Includes load the related entities in the same query, because the context is
                // disposed before the caller uses the result. SingleOrDefault returns null when
                // the ID belongs to another Mandant or the row has a DeleteTS.
                _result = context.Zahlungs
                            .Where(z => z.MandantID == securityUser.CurrentMandantID && z.ZahlungID == zahlungId && z.DeleteTS == null)
                            .Include(z => z.Zahlungsverbindung)
                            .Include(z => z.Waehrung)
                            .Include(z => z.Stapels)
                            .Include(z => z.Hausbank)
                            .SingleOrDefault();

                // Formatting is applied only when a Zahlungsverbindung is loaded. The context is
                // disposed without SaveChanges, so these changes are never written back here.
                if (_result != null && _result.Zahlungsverbindung != null)
                {
                    // Teilnehmer parses the stored number. The formatted form replaces it only
                    // when parsing is not marked Fehlerhaft; otherwise the raw value is kept.
                    Teilnehmer teilnehmer = new Teilnehmer(_result.Zahlungsverbindung.Teilnehmernummer);
                    if (!teilnehmer.Fehlerhaft)
                    {
                        _result.Zahlungsverbindung.Teilnehmernummer = teilnehmer.TeilnehmernummerFormatiert;
                    }

                    // The flag is recomputed on every read, and only values recognised as IBAN are
                    // reformatted.
                    _result.Zahlungsverbindung.ZugunstenVonKontoIsIBAN = _result.Zahlungsverbindung.ZugunstenVonKonto.IsIBAN();
                    if (_result.Zahlungsverbindung.ZugunstenVonKontoIsIBAN)
                    {
                        _result.Zahlungsverbindung.ZugunstenVonKonto = _result.Zahlungsverbindung.ZugunstenVonKonto.GetIBANformatiert();
                    }

                    // Copied after the formatting above, so the payment carries the formatted
                    // participant number whenever parsing succeeded.
                    _result.Teilnehmernummer = _result.Zahlungsverbindung.Teilnehmernummer;
                    _result.ZahlungsArt = _result.Zahlungsverbindung.ZahlungsArt;
                }
            }

            return _result;
        }

        /// <summary>
        /// Checks whether a Zahlung is assigned to at least one Stapel.
        /// </summary>
        /// <param name="zahlungId">The id (primary key) of the Zahlung to check</param>
        /// <returns>True if the Zahlung belongs to a Stapel, otherwise false</returns>
        public async Task<bool> IsInStapelAsync(SecurityUser securityUser, Guid zahlungId)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                // DeleteTS is not checked, so a deleted payment that still has a Stapel link
                // yields true. A payment of another Mandant, or an unknown ID, yields false.
                return await context.Zahlungs.AnyAsync(z => z.ZahlungID == zahlungId && z.Stapels.Any() && z.MandantID == securityUser.CurrentMandantID);
            }
        }

        /// <summary>
        /// Get all Zahlungs.
        /// </summary>
        /// <param name="securityUser">Instance of security user.</param>
        /// <param name="isUeberwiesen">Flag indicating whether to get only überwiesene (or non überwiesene) entried.</param>
        /// <returns>List of Zahlung bos.</returns>
        public List<Common.Banking.Zahlung> GetAllZahlung(SecurityUser securityUser, bool isUeberwiesen, Hausbank hausbank = null)
        {
            List<Common.Banking.Zahlung> _result = null;

            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                // The date range is inclusive at both ends. UebermittlungsDatum.HasValue ==
                // isUeberwiesen means true returns only transmitted payments and false returns
                // only those not yet transmitted.
                var query = context.Zahlungs
                                .Where(z =>
                                    z.MandantID == securityUser.CurrentMandantID
                                    && z.Ausführungsdatum >= securityUser.CurrentAccountingDateBegin
                                    && z.Ausführungsdatum <= securityUser.CurrentAccountingDateEnd
                                    && z.UebermittlungsDatum.HasValue == isUeberwiesen
                                    && z.DeleteTS == null)
                                .Include(z => z.Zahlungsverbindung)
                                .Include(z => z.Hausbank)
                                .Include(z => z.Waehrung);

                // Composed onto the query before it runs, so the bank filter is applied in SQL.
                if (hausbank != null)
                {
                    query = query.Where(z => z.HausbankID == hausbank.HausbankID);
                }

                // Newest execution date first; payments with the same date are ordered by earliest
                // CreateTS.
                _result = query
                            .OrderByDescending(z => z.Ausführungsdatum)
                            .ThenBy(z => z.CreateTS)
                            .ToList();
            }

            return _result;
        }

        /// <summary>
        /// Returns only transmitted, undeleted payments of the current Mandant within the
        /// accounting period, optionally narrowed by a Hausbank and a filter.
        /// </summary>
        public List<Common.Banking.Zahlung> GetAllFilteredZahlung(
            SecurityUser securityUser,
            PaymentArchiveFilterBase filter,
            Hausbank hausbank = null)
        {
            List<Common.Banking.Zahlung> _result = null;

            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                // The anonymous projection loads the related entities and collections together
                // with each payment in one query; the loop below assigns them back onto the
                // payment entities.
                var resultQuery = context.Zahlungs
                    .Where(z =>
                        z.MandantID == securityUser.CurrentMandantID
                        && z.UebermittlungsDatum.HasValue
                        && z.DeleteTS == null
                        && z.Ausführungsdatum >= securityUser.CurrentAccountingDateBegin
                        && z.Ausführungsdatum <= securityUser.CurrentAccountingDateEnd)
                    .Select(z => new
                    {
                        Zahlung = z,
                        Stapels = z.Stapels,
                        Zahlungsverbindung = z.Zahlungsverbindung,
                        Hausbank = z.Hausbank,
                        Waehrung = z.Waehrung,
                    });

                if (hausbank != null)
                {
                    resultQuery = resultQuery.Where(z => z.Zahlung.HausbankID == hausbank.HausbankID);
                }

                var query = resultQuery.ToList();

                _result = new List<Common.Banking.Zahlung>();

                foreach (var item in query)
                {
                    item.Zahlung.Stapels = item.Stapels;
                    item.Zahlung.Zahlungsverbindung = item.Zahlungsverbindung;
                    item.Zahlung.Hausbank = item.Hausbank;
                    item.Zahlung.Waehrung = item.Waehrung;
                    _result.Add(item.Zahlung);
                }

                // The filter runs in memory on the already loaded list, after the database query;
                // a null filter keeps every payment.
                if (filter != null)
                {
                    _result = filter.GetMatchingList(_result);
                }

                // Sorting follows filtering, using the same order as GetAllZahlung.
                _result = _result
                    .OrderByDescending(z => z.Ausführungsdatum)
                    .ThenBy(z => z.CreateTS)
                    .ToList();
            }

            return _result;
        }

        /// <summary>
        /// Ignores the accounting period and loads no related entities. isDeleted null returns
        /// every payment of the Mandant, false only those without a DeleteTS, true only those with
        /// one.
        /// </summary>
        public List<Common.Banking.Zahlung> GetVeryAllZahlung(SecurityUser securityUser, bool? isDeleted = null)
        {
            List<Common.Banking.Zahlung> _result = null;

            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                // get all Zahlung based on security user, deleted or not deleted ones only if isDeleted is set
                _result = context.Zahlungs
                            .Where(z => z.MandantID == securityUser.CurrentMandantID && (isDeleted == null || z.DeleteTS == null && isDeleted == false || z.DeleteTS != null && isDeleted == true))
                            .ToList();
            }

            return _result;
        }

        /// <summary>
        /// The IDs are copied into a new list so they survive the clearing of Stapels. An empty
        /// collection yields an empty list.
        /// </summary>
        private List<Guid> GetStapelIds(Common.Banking.Zahlung zahlung)
        {
            List<Guid> _stapelIds = new List<Guid>();

            zahlung.Stapels.ToList().ForEach(u =>
            {
                _stapelIds.Add(u.StapelId);
            });

            return _stapelIds;
        }

        private void SaveStapelAssociations(Common.Banking.Zahlung zahlung, List<Guid> stapelIds)
        {
            using (ELNOVANDbContext context = new ELNOVANDbContext())
            {
                try
                {
                    // Single throws if the payment row is not found; the exception is logged below
                    // and rethrown.
                    Common.Banking.Zahlung _zahlung = context.Zahlungs
                        .Include(u => u.Stapels)
                        .Single(m => m.ZahlungID == zahlung.ZahlungID);

                    context.Entry(_zahlung).State = EntityState.Modified;
                    // Contains is translated to an IN query; IDs with no matching Stapel are
                    // skipped without error.
                    List<Common.Banking.Stapel> stapels = context.Stapels.Where(r => stapelIds.Contains(r.StapelId)).ToList();

                    // Clearing and re-adding replaces the whole link set. For example, stored
                    // links A and B with stapelIds [B, C] end up as B and C, and an empty ID list
                    // removes all links.
                    _zahlung.Stapels.Clear();
                    foreach (Common.Banking.Stapel stapel in stapels)
                    {
                        _zahlung.Stapels.Add(stapel);
                    }

                    context.SaveChanges();
                }
                catch (Exception e)
                {
                    // Logs the message and stack trace, then passes the exception on to the insert
                    // or update caller.
                    Log.ErrorFormat("Exception occured while SaveStapelAssociations. Exception Message={0},\nStackTrace:\n{1}.",
                            e.Message, e.StackTrace);
                    throw e;
                }
            }
        }
    }
}
