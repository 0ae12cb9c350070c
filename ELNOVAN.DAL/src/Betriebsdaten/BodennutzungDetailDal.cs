using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common.Betriebsdaten;
using EntityFramework.Extensions;
using log4net;

namespace ELNOVAN.DAL.Betriebsdaten
{
    /// <summary>
    /// This is a class for database operations concerning the business object "BodennutzungDetail".
    /// </summary>
    public class BodennutzungDetailDal : Base.DalBase<BodennutzungDetail>, ICopyInventory<BodennutzungDetail>
    {
        #region New methods

        /// <summary>
        /// Gets the list of type <see cref="BodennutzungDetail"/> from database with the given mandant id and business year.
        /// </summary>
        /// <param name="mandantId">The mandant id of type <see cref="Guid"/>.</param>
        /// <param name="businessYear">The business year.</param>
        /// <returns>Returns the list.</returns>
        public async Task<List<BodennutzungDetail>> GetBodennutzungDetailListAsync(Guid mandantId, int businessYear)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Only rows of the given year without DeleteTS are returned, so soft-deleted rows
                // are never copied into a new year.
                return await context.BodennutzungDetails
                    .Where(b => b.GeschaeftsJahr == businessYear && b.MandantID == mandantId && b.DeleteTS == null)
                    .ToListAsync();
            }
        }

        /// <summary>
        /// Gets a list of soil use detail items.
        /// </summary>
        /// <param name="mandantId">the ID of the mandant</param>
        /// <param name="isDeleted">gets only deleted soil use detail items</param>
        /// <returns>all soil use detail items</returns>
        public async Task<List<BodennutzungDetail>> GetVeryAllBodennutzungDetailAsync(Guid mandantId, bool? isDeleted = null)
        {
            using (var context = new ELNOVANDbContext())
            {
                // isDeleted null returns all rows of the client across every year, false only
                // active rows, true only soft-deleted rows.
                return await context.BodennutzungDetails
                    .Where(b => b.MandantID == mandantId
                                && ( 
                                    isDeleted == null // Wenn isDeleted auf null gesetzt wird, dann einfach alle BodennutzungDetails zurückgeben.
                                    || (b.DeleteTS == null && isDeleted == false) // Wenn isDeleted auf false gesetzt wird, dann müssen die zurückgegebenen BodennutzungDetails einen leeren DeleteTS haben.
                                    || (b.DeleteTS != null && isDeleted == true) // Wenn isDeleted auf true gesetzt wird, dann müssen die zurückgegebenen BodennutzungDetails einen gesetzten DeleteTS haben.
                                )
                    )
                    .ToListAsync();
            }
        }

        #endregion New methods

        #region ICopyInventory

        /// <summary>
        /// Indicates whether the given year has rows in database.
        /// </summary>
        /// <param name="mandantId">The Id of the current mandant.</param>
        /// <param name="year">The year to check.</param>
        /// <returns>Returns whether the given year has rows in database.</returns>
        public async Task<bool> HasDataAsync(Guid mandantId, int year)
        {
            Log.Debug($"BodennutzungDetail.HasDataAsync => Started. MandantID: {mandantId}, Year: {year}");
            using (var context = new ELNOVANDbContext())
            {
                Log.Debug("BodennutzungDetail.HasDataAsync => Context successfully opened. Start query to database.");
                // The check ignores DeleteTS, so a year holding only soft-deleted rows still
                // counts as having data.
                var result = await context.BodennutzungDetails
                    .AnyAsync(i => i.MandantID == mandantId && i.GeschaeftsJahr == year);
                Log.Debug($"BodennutzungDetail.HasDataAsync => Finished successfully. Result: {result}, MandantID: {mandantId}, Year: {year}");
                return result;
            }
        }

        /// <summary>
        /// Copies one row of the business object to a new year in the database.
        /// </summary>
        /// <param name="mandantId">The Id of the current mandant.</param>
        /// <param name="businessObjectToCopy">the row of data to copy.</param>
        /// <param name="newYear">The new year for the copied row of data.</param>
        /// <returns>Returns whether it was successful to copy.</returns>
        public async Task<bool> CopyDataAsync(Guid mandantId, BodennutzungDetail businessObjectToCopy, int newYear)
        {
            // Any insert failure is logged and reported as false instead of being thrown, so
            // copying can continue with the next row.
            try
            {
                Log.Debug($"BodennutzungDetail.CopyDataAsync => Started. MandantId: {mandantId}, New Year: {newYear}");
                if (businessObjectToCopy == null)
                {
                    Log.Debug($"BodennutzungDetail.CopyDataAsync => Business object is null. Cannot copy.");
                    return false;
                }

                // The passed object itself is changed: it gets a fresh key and the new year, so
                // afterwards the caller's instance no longer describes the source row.
                businessObjectToCopy.BodennutzungDetailID = Guid.NewGuid();
                businessObjectToCopy.GeschaeftsJahr = newYear;
                // The insert relies on the new key; reusing the old one would collide with the
                // source row still in the database.
                await InsertAsync(businessObjectToCopy);
                Log.Debug($"BodennutzungDetail.CopyDataAsync => Finished successfully. MandantId: {mandantId}, New Year: {newYear}");
                return true;
            }
            catch (Exception e)
            {
                Log.Warn($"BodennutzungDetail.CopyDataAsync => Failed to insert. MandantId: {mandantId}, New Year: {newYear}, Exception: {e.Message}, StackTrace: {e.StackTrace}");
                return false;
            }
        }

        /// <summary>
        /// Gets a list of soil use detail items.
        /// </summary>
        /// <param name="mandantId">The Id of the current mandant.</param>
        /// <param name="oldYear">the business year for the soil use detail items to be found</param>
        /// <returns>Returns all soil use detail items from year <paramref name="oldYear"/>.</returns>
        public async Task<List<BodennutzungDetail>> GetListByYear(Guid mandantId, int oldYear)
        {
            Log.Debug($"BodennutzungDetail.GetListByYear => Started. MandantId: {mandantId}, Old Year: {oldYear}");
            // Task.Run moves the query onto a thread pool thread; the result comes back in the
            // same shape as a direct call.
            var result = await Task.Run(() => GetBodennutzungDetailListAsync(mandantId, oldYear));
            // Result cannot be null here, because the list query returns an empty list when there
            // are no rows.
            Log.Debug($"BodennutzungDetail.GetListByYear => Finished. MandantId: {mandantId}, Old Year: {oldYear}, Count: {result.Count}");
            return result;
        }

        /// <summary>
        /// Deletes all business objects in the given year.
        /// </summary>
        /// <param name="mandantId">The mandant id.</param>
        /// <param name="yearToDelete">The year in which the entries of type <see cref="BodennutzungDetail"/> may be deleted.</param>
        /// <returns>Returns the amount of deleted entries.</returns>
        public async Task<int> DeleteAsync(Guid mandantId, int yearToDelete)
        {
            Log.Debug($"BodennutzungDetail.DeleteAsync => Started. MandantId: {mandantId}, Year to delete: {yearToDelete}");
            using (var context = new ELNOVANDbContext())
            {
                // Batch delete removes soft-deleted rows too, since DeleteTS is not filtered, and
                // returns the number of rows removed.
                var amountOfBatchDeleted = await context.BodennutzungDetails
.Where(b => b.MandantID == mandantId && b.GeschaeftsJahr == yearToDelete)
                    .DeleteAsync();
                Log.Debug($"BodennutzungDetail.DeleteAsync => Finished. Number of items deleted: {amountOfBatchDeleted}, MandantId: {mandantId}, Year to delete: {yearToDelete}");
                return amountOfBatchDeleted;
            }
        }

        /// <summary>
        /// Deletes all business objects of type <see cref="BodennutzungDetail"/> in the given year for the mandant.
        /// </summary>
        /// <param name="mandantId">The mandant id.</param>
        /// <param name="year">The year in which to delete all business objects of type <see cref="BodennutzungDetail"/>.</param>
        /// <returns>Returns whether the deletion was successful.</returns>
        public async Task<bool> DeleteAllByYearAsync(Guid mandantId, int year)
        {
            // Unlike DeleteAsync, this variant catches errors and returns false instead of a
            // count.
            try
            {
                Log.Info($"{nameof(DeleteAllByYearAsync)} => Delete all entities in year {year} for mandant {mandantId}.");
                using (var context = new ELNOVANDbContext())
                {
                    Log.Debug($"{nameof(DeleteAllByYearAsync)} => Getting db context for entity type {typeof(BodennutzungDetailDal)}");
                    var dbSet = GetDbSet(context);
                    Log.Debug($"{nameof(DeleteAllByYearAsync)} => Finished getting db context for entity type {typeof(BodennutzungDetailDal)}, DbSet: {dbSet}");
                    // The DELETE runs immediately in the database; zero matching rows still leads
                    // to a return value of true.
                    await dbSet
                        .Where(b => b.MandantID == mandantId && b.GeschaeftsJahr == year)
                        .DeleteAsync();
                    // Nothing is pending after the batch delete, so this save writes no further
                    // changes.
                    await context.SaveChangesAsync();
                    Log.Debug($"{nameof(DeleteAllByYearAsync)} => Successfully deleted all entries in year {year} for mandant {mandantId}.");
                    return true;
                }
            }
            catch (Exception e)
            {
                Log.Error($"{nameof(DeleteAllByYearAsync)} => Exception occured while {nameof(DeleteAllByYearAsync)}. Exception Message={e.Message},\nStackTrace:\n{e.StackTrace}.");
            }
            return false;
        }

        #endregion ICopyInventory

        /// <summary>
        /// GEts the db set of type <see cref="BodennutzungDetail"/>.
        /// </summary>
        /// <param name="context">The db context of type <see cref="ELNOVANDbContext"/>.</param>
        /// <returns>Returns the wanted db set.</returns>
        protected override DbSet<BodennutzungDetail> GetDbSet(ELNOVANDbContext context)
        {
            return context.BodennutzungDetails;
        }

        private static readonly ILog Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
