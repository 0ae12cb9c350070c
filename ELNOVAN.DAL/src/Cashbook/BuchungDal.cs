using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using log4net;

namespace ELNOVAN.DAL.Cashbook
{
    /// <summary>
    /// This is a class for database operations concerning the business object "Buchung".
    /// </summary>
    public class BuchungDal : Base.DalBase<Buchung>
    {
        private static readonly ILog Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Gets a list of account entries.
        /// </summary>
        /// <param name="mandantID">the ID of the mandant</param>
        /// <param name="onlyDeleted">gets only deleted account entries</param>
        /// <returns>all account entries</returns>
        public async Task<List<Buchung>> GetAccountEntriesAllAsync(Guid mandantID, bool? onlyDeleted = null)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Same three-way filter as for templates: null means all bookings, false only
                // active ones, true only soft-deleted ones.
                var accountEntries = await context.Buchungs
                    .Where(dbBuchung => dbBuchung.MandantID == mandantID
                                        && (
                                            onlyDeleted == null // Wenn onlyDeleted auf null gesetzt wird, dann einfach alle Buchungen zurückgeben.
                                            || (dbBuchung.DeleteTS == null && onlyDeleted == false) // Wenn onlyDeleted auf false gesetzt wird, dann müssen die zurückgegebenen Buchungen einen leeren DeleteTS haben.
                                            || (dbBuchung.DeleteTS != null && onlyDeleted == true) // Wenn onlyDeleted auf true gesetzt wird, dann müssen die zurückgegebenen Buchungen einen gesetzten DeleteTS haben.
                                        )
                    )
                    .ToListAsync();
                if (accountEntries == null)
                {
                    return null;
                }
                return accountEntries;
            }
        }

        /// <summary>
        /// Update Bookings (<see cref="Buchung.ZahlungBuchungId"/>, and <see cref="Buchung.KontoauszugID"/> ) before cascade deletion of Kontoausziuge of the selected mandant in the future of selected start time period.
        /// </summary>
        /// <param name="mandantId">the ID of the mandant</param>
        /// <param name="startTimePeriod">the start time period from which kontoauszuge and buchung will be deleted</param>
        /// <param name="kontoauszugs">the list of kontoauszuge which will be deleted</param>
        public async Task<bool> UpdateBuchungForKontoauszugDeletionAsync(Guid mandantId, DateTime startTimePeriod, List<Kontoauszug> kontoauszugs)
        {
            try
            {
                using (var context = new ELNOVANDbContext())
                {
                    // Statement ids are collected in memory so that Contains translates into an IN
                    // clause; an empty list matches no booking.
                    var kontoausziugIdList = kontoauszugs.Select(k => k.KontoauszugID).ToList();
                    // Bookings without a statement map to Guid.Empty, which keeps them out of the
                    // IN list, so only bookings linked to one of the given statements and dated on
                    // or after the start are touched.
                    var buchungList = await context.Buchungs
                        .Where(db => db.MandantID == mandantId
                                                      && db.Buchungsdatum >= startTimePeriod
                                                      && kontoausziugIdList.Contains(db.KontoauszugID ?? Guid.Empty))
                        .ToListAsync();
                    // Both links are cleared so the bookings survive when their statements are
                    // removed by cascade; this update has to run before that deletion.
                    foreach (var buchung in buchungList)
                    {
                        buchung.ZahlungBuchungId = null;
                        buchung.KontoauszugID = null;
                    }

                    // A single save writes all changes at once, so either all bookings are
                    // detached or, on failure, none are.
                    await context.SaveChangesAsync();

                    return true;
                }
            }
            catch (Exception e)
            {
                // Failures are logged as warnings and reported as false; a null statement list
                // also ends up here.
                Log.Warn($"Exception occured while updating buchung for kontoauszug deletion. Message: {e.Message}, StackTrace: {e.StackTrace}");
                return false;
            }
        }

        /// <summary>
        /// GEts the db set of type <see cref="Buchung"/>.
        /// </summary>
        /// <param name="context">The db context of type <see cref="ELNOVANDbContext"/>.</param>
        /// <returns>Returns the wanted db set.</returns>
        protected override DbSet<Buchung> GetDbSet(ELNOVANDbContext context)
        {
            return context.Buchungs;
        }
    }
}
