/*
 * Reads, copies and deletes Grundstueck rows for one Mandant, with every method opening and
 * disposing its own ELNOVANDbContext, so no tracked entities or context state carry over between
 * calls. GetListByYear and CopyDataAsync can carry a year's rows into another year: the first
 * loads the rows that are not soft-deleted, and the second gives each one a new ID and year and
 * inserts it through the base InsertAsync. Year deletes run as batch deletes on the database
 * rather than loading entities first. Most methods write to one shared static log4net logger.
 */
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.DAL.Base;
using EntityFramework.Extensions;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Reflection;

namespace ELNOVAN.DAL.Betriebsdaten
{
    public class GrundstueckDal : DalBase<Grundstueck>, ICopyInventory<Grundstueck>
    {
        public async Task<List<Grundstueck>> GetGrundstueckListAsync(Guid currentMandantId, int businessYear)
        {
            using (var context = new ELNOVANDbContext())
            {
                // A row counts only if DeleteTS is null, so soft-deleted Grundstuecks are left out
                // of the result.
                var array = await context.Grundstuecks
                        .Where(g => g.MandantID == currentMandantId && g.GeschaeftsJahr == businessYear && g.DeleteTS == null)
                        .ToListAsync();
                return array;
            }
        }

        /// <summary>
        /// Load all Grundstuecks from database including deleted pieces.
        /// </summary>
        /// <param name="mandantId"></param>
        /// <param name="isDeleted"></param>
        /// <returns></returns>
        public async Task<List<Grundstueck>> GetVeryAllGrundstueckAsync(Guid mandantId, bool? isDeleted = null)
        {
            using (var context = new ELNOVANDbContext())
            {
                // isDeleted picks one of three filters: with null, every row of the Mandant is
                // returned in all years; with false, only rows whose DeleteTS is null; with true,
                // only rows that have a DeleteTS.
                var bObList = await context.Grundstuecks
                    .Where(g => g.MandantID == mandantId
                    && (isDeleted == null || (g.DeleteTS == null && isDeleted == false) ||
                    (g.DeleteTS != null && isDeleted == true)))
                    .ToListAsync();

                return bObList;
            }
        }

        public async Task<bool> DeleteAllByYearAsync(Guid mandantId, int year)
        {
            try
            {
                Log.Info($"DeleteAllByYearAsync => Delete all entities in year {year} for mandant {mandantId}.");
                using (var context = new ELNOVANDbContext())
                {
                    Log.Debug($"DeleteAllByYearAsync => Getting db context for entity type {typeof(GrundstueckDal)}");
                    // This gets the same Grundstuecks set through the override that the base class
                    // also uses.
                    var dbSet = GetDbSet(context);
                    Log.Debug($"DeleteAllByYearAsync => Finished getting db context for entity type {typeof(GrundstueckDal)}, DbSet: {dbSet}");
                    // The batch delete from EntityFramework.Extensions runs directly on the
                    // database. It does not check DeleteTS, so soft-deleted rows of that year are
                    // removed as well.
                    await dbSet.Where(g => g.MandantID == mandantId &&
                               g.GeschaeftsJahr == year).DeleteAsync();

                    await context.SaveChangesAsync();
                    Log.Debug($"DeleteAllByYearAsync => Successfully deleted all entries in year {year} for mandant {mandantId}.");
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any exception is logged and swallowed, so callers only see false and never the
                // exception.
                Log.Error("DeleteAllByYearAsync => Exception occured while DeleteAllByYearAsync. Exception Message=" + e.Message + ",\nStackTrace:\n" + e.StackTrace + ".");
            }

            return false;
        }

        public async Task<bool> HasDataAsync(Guid mandantId, int year)
        {
            Log.Debug($"Grundstueck.HasDataAsync => Started. MandantID: {mandantId}, Year: {year}");
            using (var context = new ELNOVANDbContext())
            {
                Log.Debug("Grundstueck.HasDataAsync => Context successfully opened. Start query to database.");
                // DeleteTS is not checked, so a year that has only soft-deleted rows still returns
                // true.
                var result = await context.Grundstuecks.AnyAsync(i => i.MandantID == mandantId && i.GeschaeftsJahr == year);
                Log.Debug($"Grundstueck.HasDataAsync => Finished successfully. Result: {result}, MandantID: {mandantId}, Year: {year}");
                return result;
            }
        }

        /// <summary>
        /// Creates a copy of the given Grundstueck object for a different business year
        /// and new GrundstueckID.
        /// </summary>
        /// <param name="mandantId"></param>
        /// <param name="businessObjectToCopy">The Grundstueck object to copy.</param>
        /// <param name="newYear">Target business year of the new object.</param>
        /// <returns>True if it was inserted successfully. Otherwise false.</returns>
        public async Task<bool> CopyDataAsync(Guid mandantId, Grundstueck businessObjectToCopy, int newYear)
        {
            try
            {
                Log.Debug($"Grundstueck.CopyDataAsync => Started. MandantId: {mandantId}, New Year: {newYear}");
                // With a null input nothing is inserted, and the method reports false without
                // throwing.
                if (businessObjectToCopy == null)
                {
                    Log.Debug("Grundstueck.CopyDataAsync => Business object is null. Cannot copy.");
                    return false;
                }

                // The passed instance itself gets the new ID and year, so the caller's object
                // changes. It should not be reused to stand for the source row afterwards.
                businessObjectToCopy.GrundstueckID = Guid.NewGuid();
                businessObjectToCopy.GeschaeftsJahr = newYear;
                // The object has already been changed before this call, so if InsertAsync throws,
                // it keeps the new ID and year even though false is returned.
                await InsertAsync(businessObjectToCopy);
                Log.Debug($"Grundstueck.CopyDataAsync => Finished successfully. MandantId: {mandantId}, New Year: {newYear}");
                return true;
            }
            catch (System.Exception e)
            {
                Log.Warn($"Grundstueck.CopyDataAsync => Failed to insert. MandantId: {mandantId}, New Year: {newYear}, Exception: {e.Message}, StackTrace: {e.StackTrace}");
            }
            return false;
        }

        /// <summary>
        /// Get all Grundstuecks related to given Mandant ID and business year.
        /// </summary>
        /// <param name="mandantId">Mandant ID.</param>
        /// <param name="oldYear">Business year.</param>
        /// <returns>List of Grundstuecks.</returns>
        public async Task<List<Grundstueck>> GetListByYear(Guid mandantId, int oldYear)
        {
            Log.Debug($"Grundstueck.GetListByYear => Started. MandantId: {mandantId}, Old Year: {oldYear}");

            // Task.Run unwraps the Task<List<Grundstueck>> returned by the lambda, so awaiting it
            // gives the list itself. The list has the same soft-delete filtering as
            // GetGrundstueckListAsync.
            var list = await Task.Run(() =>
               {
                   return GetGrundstueckListAsync(mandantId, oldYear);
               });

            Log.Debug($"Grundstueck.GetListByYear => Finished. MandantId: {mandantId}, Old Year: {oldYear}, Count: {list.Count}");

            return list;
        }

        public async Task<int> DeleteAsync(Guid mandantId, int yearToDelete)
        {
            Log.Debug($"Grundstueck.DeleteAsync => Started. MandantId: {mandantId}, Year to delete: {yearToDelete}");

            using (var context = new ELNOVANDbContext())
            {
                // Unlike DeleteAllByYearAsync, this returns the number of deleted rows and lets
                // exceptions reach the caller. Soft-deleted rows of that year are counted and
                // removed too.
                int result = await context.Grundstuecks.Where(b => (b.MandantID == mandantId) && (b.GeschaeftsJahr == yearToDelete)).DeleteAsync();
                Log.Debug($"Grundstueck.DeleteAsync => Finished. Number of items deleted: {result}, MandantId: {mandantId}, Year to delete: {yearToDelete}");

                return result;
            }
        }

        /// <summary>
        /// The set is taken from the context passed in, so it stays bound to the caller's context
        /// and its lifetime.
        /// </summary>
        protected override DbSet<Grundstueck> GetDbSet(ELNOVANDbContext context)
        {
            return context.Grundstuecks;
        }

        /// <summary>
        /// The logger is named after the declaring type, GrundstueckDal, and all instances share
        /// it.
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
