/*
 * Reads, copies and removes Lieferung rows of one tenant and business year, each method on its own
 * ELNOVANDbContext that is disposed at the end. The list and single-item reads skip rows with
 * DeleteTS set, while HasDataAsync and DeleteAsync include them. GetListByYear returns only live
 * rows with a positive Betrag. CopyDataAsync reinserts one row under a new LieferungID and year
 * with Betrag reset to 0. A copied row is therefore left out of GetListByYear for its new year
 * until its Betrag becomes positive.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.DAL.Base;
using System.Data.Entity.Core.EntityClient;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using EntityFramework.Extensions;
using log4net;

namespace ELNOVAN.DAL.Betriebsdaten
{
    public class Lieferung : DalBase<ELNOVAN.Common.Betriebsdaten.Lieferung>, ICopyInventory<ELNOVAN.Common.Betriebsdaten.Lieferung>
    {
        private static readonly ILog Log =
      LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public async Task<List<ELNOVAN.Common.Betriebsdaten.Lieferung>> GetLieferungenListAsync(Guid currentMandantId, int businessYear)
        {
            using (var context = new ELNOVANDbContext())
                return
                    await context.Lieferungs.Where(g => g.MandantID == currentMandantId && g.GeschaeftsJahr == businessYear && g.DeleteTS == null).ToListAsync();
        }
        /// <summary>
        /// Betrag &gt; 0 drops rows with a zero or negative amount. A row with Betrag 0 and
        /// DeleteTS null appears in GetLieferungenListAsync but not here.
        /// </summary>
        public async Task<List<ELNOVAN.Common.Betriebsdaten.Lieferung>> GetLieferungenWithBetragAsync(Guid currentMandantId, int businessYear)
        {
            using (var context = new ELNOVANDbContext())
                return
                    await context.Lieferungs.Where(g => g.MandantID == currentMandantId && g.GeschaeftsJahr == businessYear && g.DeleteTS == null && g.Betrag > 0).ToListAsync();
        }
        /// <summary>
        /// isDeleted chooses the set by DeleteTS, across all years of the tenant. With null, every
        /// row is returned. With false, only rows whose DeleteTS is null. With true, only rows
        /// whose DeleteTS is set.
        /// </summary>
        public async Task<List<ELNOVAN.Common.Betriebsdaten.Lieferung>> GetVeryAllLieferungAsync(Guid mandantId, bool? isDeleted = null)
        {
            using (var context = new ELNOVANDbContext())
                return await context.Lieferungs.Where(l => l.MandantID == mandantId && (isDeleted == null || (l.DeleteTS == null && isDeleted == false) || (l.DeleteTS != null && isDeleted == true))).ToListAsync();
        }

        /// <summary>
        /// Returns null when no live row matches both id and tenant, also when the only match is
        /// soft-deleted. SingleOrDefaultAsync throws if more than one row matches.
        /// </summary>
        public async Task<ELNOVAN.Common.Betriebsdaten.Lieferung> GetLieferungenByIdAsync(Guid lieferungId, Guid mandantId)
        {
            using (var context = new ELNOVANDbContext())
                return await context.Lieferungs.SingleOrDefaultAsync(g => g.MandantID == mandantId && g.LieferungID == lieferungId && g.DeleteTS == null);
        }

        /// <summary>
        /// Does not filter on DeleteTS, so soft-deleted rows of the year still make the result
        /// true.
        /// </summary>
        public async Task<bool> HasDataAsync(Guid mandantId, int year)
        {
            Log.Debug(string.Format("Lieferung.HasDataAsync => Started. MandantID: {0}, Year: {1}", mandantId, year));
            using (var context = new ELNOVANDbContext())
            {
                Log.Debug(string.Format("Lieferung.HasDataAsync => Context successfully opened. Start query to database."));
                var result = await context.Lieferungs.AnyAsync(i => i.MandantID == mandantId && i.GeschaeftsJahr == year);
                Log.Debug(string.Format("Lieferung.HasDataAsync => Finished successfully. Result: {0}, MandantID: {1}, Year: {2}", result, mandantId, year));
                return result;
            }
        }

        /// <summary>
        /// Changes the passed instance in place: it gets a new LieferungID, GeschaeftsJahr set to
        /// newYear and Betrag set to 0, then goes to the base class's InsertAsync. mandantId is
        /// only logged, and the row keeps its own MandantID. Returns false for a null object or
        /// when the insert throws.
        /// </summary>
        public async Task<bool> CopyDataAsync(Guid mandantId, Common.Betriebsdaten.Lieferung businessObjectToCopy, int newYear)
        {
            try
            {
                Log.Debug(string.Format("Lieferung.CopyDataAsync => Started. MandantId: {0}, New Year: {1}", mandantId, newYear));
                if (businessObjectToCopy == null)
                {
                    Log.Debug($"Lieferung.CopyDataAsync => Business object is null. Cannot copy.");
                    return false;
                }

                var id = Guid.NewGuid();
                businessObjectToCopy.LieferungID = id;

                businessObjectToCopy.GeschaeftsJahr = newYear;
                // With Betrag 0 the new row fails the Betrag > 0 filter of
                // GetLieferungenWithBetragAsync. A later GetListByYear for the new year skips it
                // until a positive amount is stored.
                businessObjectToCopy.Betrag = 0;
                await InsertAsync(businessObjectToCopy);
                Log.Debug(string.Format("Lieferung.CopyDataAsync => Finished successfully. MandantId: {0}, New Year: {1}", mandantId, newYear));
                return true;
            }
            catch (Exception e)
            {
                Log.Warn(string.Format("Lieferung.CopyDataAsync => Failed to insert. MandantId: {0}, New Year: {1}, Exception: {2}, StackTrace: {3}", mandantId, newYear, e.Message, e.StackTrace));
                return false;
            }
        }

        /// <summary>
        /// Only live rows with Betrag &gt; 0 are returned, so rows without a positive amount are
        /// left out of the list.
        /// </summary>
        public async Task<List<ELNOVAN.Common.Betriebsdaten.Lieferung>> GetListByYear(Guid mandantId, int oldYear)
        {
            Log.Debug(string.Format("Lieferung.GetListByYear => Started. MandantId: {0}, Old Year: {1}", mandantId, oldYear));
            var lieferungen = await GetLieferungenWithBetragAsync(mandantId, oldYear);
            Log.Debug(string.Format("Lieferung.GetListByYear => Finished. MandantId: {0}, Old Year: {1}, Count: {2}", mandantId, oldYear, lieferungen.Count));
            return lieferungen;
        }

        /// <summary>
        /// Lets exceptions propagate and returns the number of rows the batch delete removed, 0 for
        /// an empty year. Soft-deleted rows of the year are removed too.
        /// </summary>
        public async Task<int> DeleteAsync(Guid mandantId, int yearToDelete)
        {
            Log.Debug(string.Format("Lieferung.DeleteAsync => Started. MandantId: {0}, Year to delete: {1}", mandantId, yearToDelete));
            using (var context = new ELNOVANDbContext())
            {
                var deletedItems =
                    await context.Lieferungs.Where(b => b.MandantID == mandantId && b.GeschaeftsJahr == yearToDelete)
                        .DeleteAsync();
                Log.Debug(string.Format("Lieferung.DeleteAsync => Finished. Number of items deleted: {0}, MandantId: {1}, Year to delete: {2}", deletedItems, mandantId, yearToDelete));
                return deletedItems;
            }
        }

        protected override DbSet<Common.Betriebsdaten.Lieferung> GetDbSet(ELNOVANDbContext context)
        {
            return context.Lieferungs;
        }
    }
}
