/*
 * Reads, copies and removes Grundstueck rows of one tenant (MandantID) and business year
 * (GeschaeftsJahr), each method on its own ELNOVANDbContext that is disposed at the end. The year
 * reads skip rows whose DeleteTS is set, while HasDataAsync and both delete methods match every
 * row, soft-deleted ones included. GetListByYear reads a year's live rows, and CopyDataAsync
 * reinserts one such row under a new key and year. HasDataAsync tests whether a year holds rows,
 * and DeleteAsync clears that year.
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
    public class Grundstueck : DalBase<ELNOVAN.Common.Betriebsdaten.Grundstueck>, ICopyInventory<ELNOVAN.Common.Betriebsdaten.Grundstueck>
    {
        private static readonly ILog Log =
      LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns only rows with DeleteTS null for the given tenant and year, or an empty list
        /// when none match.
        /// </summary>
        public async Task<List<ELNOVAN.Common.Betriebsdaten.Grundstueck>> GetGrundstueckListAsync(Guid currentMandantId, int businessYear)
        {
            using (var context = new ELNOVANDbContext())
                return
                    await context.Grundstuecks.Where(g => g.MandantID == currentMandantId && g.GeschaeftsJahr == businessYear && g.DeleteTS == null).ToListAsync();
        }
        /// <summary>
        /// isDeleted chooses the set by DeleteTS, across all years of the tenant. With null, every
        /// row is returned. With false, only rows whose DeleteTS is null. With true, only rows
        /// whose DeleteTS is set.
        /// </summary>
        public async Task<List<ELNOVAN.Common.Betriebsdaten.Grundstueck>> GetVeryAllGrundstueckAsync(Guid mandantId, bool? isDeleted = null)
        {
            using (var context = new ELNOVANDbContext())
                return await context.Grundstuecks.Where(g => g.MandantID == mandantId && (isDeleted == null || (g.DeleteTS == null && isDeleted == false) || (g.DeleteTS != null && isDeleted == true))).ToListAsync();
        }

        /// <summary>
        /// Removes every row of the tenant and year, soft-deleted ones included. It reports the
        /// outcome as a bool: true once the delete and save ran, false when any step throws. The
        /// exception is logged at error level, not rethrown.
        /// </summary>
        public async Task<bool> DeleteAllByYearAsync(Guid mandantId, int year)
        {
            try
            {
                Log.Info(string.Format("DeleteAllByYearAsync => Delete all entities in year {0} for mandant {1}.", year, mandantId));
                using (var context = new ELNOVANDbContext())
                {
                    Log.Debug(string.Format("DeleteAllByYearAsync => Getting db context for entity type {0}", typeof(Grundstueck)));
                    var dbSet = GetDbSet(context);
                    Log.Debug(string.Format("DeleteAllByYearAsync => Finished getting db context for entity type {0}, DbSet: {1}", typeof(Grundstueck), dbSet));
                    // DeleteAsync from EntityFramework.Extensions sends the filtered delete to the
                    // database as one batch statement without loading the rows first.
                    await dbSet.Where(g => g.MandantID == mandantId && g.GeschaeftsJahr == year).DeleteAsync();
                    await context.SaveChangesAsync();
                    Log.Debug(string.Format("DeleteAllByYearAsync => Successfully deleted all entries in year {0} for mandant {1}.", year, mandantId));
                    return true;
                }
                
            }
            catch (Exception e)
            {
                Log.Error("DeleteAllByYearAsync => Exception occured while DeleteAllByYearAsync. Exception Message=" + e.Message + ",\nStackTrace:\n" + e.StackTrace + ".");
            }
            return false;
        }

        /// <summary>
        /// Does not filter on DeleteTS, so a year that holds only soft-deleted rows still yields
        /// true.
        /// </summary>
        public async Task<bool> HasDataAsync(Guid mandantId, int year)
        {
            Log.Debug(string.Format("Grundstueck.HasDataAsync => Started. MandantID: {0}, Year: {1}", mandantId, year));
            using (var context = new ELNOVANDbContext())
            {
                Log.Debug(string.Format("Grundstueck.HasDataAsync => Context successfully opened. Start query to database."));
                var result = await context.Grundstuecks.AnyAsync(i => i.MandantID == mandantId && i.GeschaeftsJahr == year);
                Log.Debug(string.Format("Grundstueck.HasDataAsync => Finished successfully. Result: {0}, MandantID: {1}, Year: {2}", result, mandantId, year));
                return result;
            }
        }

        /// <summary>
        /// Changes the passed instance in place: it gets a fresh GrundstueckID and GeschaeftsJahr
        /// set to newYear, then goes to the base class's InsertAsync. Afterwards the caller's
        /// object carries the new key. mandantId is only logged, and the row keeps its own
        /// MandantID. Returns false for a null object or when the insert throws.
        /// </summary>
        public async Task<bool> CopyDataAsync(Guid mandantId, Common.Betriebsdaten.Grundstueck businessObjectToCopy, int newYear)
        {
            try
            {
                Log.Debug(string.Format("Grundstueck.CopyDataAsync => Started. MandantId: {0}, New Year: {1}", mandantId, newYear));
                if (businessObjectToCopy == null)
                {
                    Log.Debug($"Grundstueck.CopyDataAsync => Business object is null. Cannot copy.");
                    return false;
                }

                // A fresh Guid keeps the copy from reusing the source row's GrundstueckID.
                var id = Guid.NewGuid();
                businessObjectToCopy.GrundstueckID = id;

                businessObjectToCopy.GeschaeftsJahr = newYear;
                await InsertAsync(businessObjectToCopy);
                Log.Debug(string.Format("Grundstueck.CopyDataAsync => Finished successfully. MandantId: {0}, New Year: {1}", mandantId, newYear));
                return true;
            }
            catch (Exception e)
            {
                Log.Warn(string.Format("Grundstueck.CopyDataAsync => Failed to insert. MandantId: {0}, New Year: {1}, Exception: {2}, StackTrace: {3}", mandantId, newYear, e.Message, e.StackTrace));
                return false;
            }
        }

        /// <summary>
        /// Runs GetGrundstueckListAsync through Task.Run, so the query starts on a thread-pool
        /// thread. The result excludes soft-deleted rows but, unlike the Lieferung version, applies
        /// no amount filter.
        /// </summary>
        public async Task<List<ELNOVAN.Common.Betriebsdaten.Grundstueck>> GetListByYear(Guid mandantId, int oldYear)
        {
            Log.Debug(string.Format("Grundstueck.GetListByYear => Started. MandantId: {0}, Old Year: {1}", mandantId, oldYear));
            var lieferungen = await Task.Run(() => GetGrundstueckListAsync(mandantId, oldYear));
            Log.Debug(string.Format("Grundstueck.GetListByYear => Finished. MandantId: {0}, Old Year: {1}, Count: {2}", mandantId, oldYear, lieferungen.Count));
            return lieferungen;
        }

        /// <summary>
        /// Unlike DeleteAllByYearAsync, this lets exceptions propagate. It returns the number of
        /// rows the batch delete removed, 0 for an empty year, and removes soft-deleted rows as
        /// well.
        /// </summary>
        public async Task<int> DeleteAsync(Guid mandantId, int yearToDelete)
        {
            Log.Debug(string.Format("Grundstueck.DeleteAsync => Started. MandantId: {0}, Year to delete: {1}", mandantId, yearToDelete));
            using (var context = new ELNOVANDbContext())
            {
                var deletedItems =
                    await context.Grundstuecks.Where(b => b.MandantID == mandantId && b.GeschaeftsJahr == yearToDelete)
                        .DeleteAsync();
                Log.Debug(string.Format("Grundstueck.DeleteAsync => Finished. Number of items deleted: {0}, MandantId: {1}, Year to delete: {2}", deletedItems, mandantId, yearToDelete));
                return deletedItems;
            }
        }

        /// <summary>
        /// Supplies the set that DeleteAllByYearAsync and the DalBase base class obtain through
        /// GetDbSet.
        /// </summary>
        protected override DbSet<Common.Betriebsdaten.Grundstueck> GetDbSet(ELNOVANDbContext context)
        {
            return context.Grundstuecks;
        }
    }
}
