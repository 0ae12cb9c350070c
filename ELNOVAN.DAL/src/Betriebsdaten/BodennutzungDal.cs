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
    /// This is a class for database operations concerning the business object "Bodennutzung".
    /// </summary>
    public class BodennutzungDal : Base.DalBase<Bodennutzung>, ICopyInventory<Bodennutzung>
    {
        #region New methods

        /// <summary>
        /// Gets the list of type <see cref="Bodennutzung"/> from database with the given mandant id and business year.
        /// </summary>
        /// <param name="mandantId">The mandant id of type <see cref="Guid"/>.</param>
        /// <param name="businessYear">The business year.</param>
        /// <returns>Returns the list.</returns>
        public async Task<List<Bodennutzung>> GetBodennutzungListAsync(Guid mandantId, int businessYear)
        {
            using (var context = new ELNOVANDbContext())
            {
                // Only active rows of the given year are returned; soft-deleted rows are excluded
                // from year copies.
                return await context.Bodennutzungs
                    .Where(b => b.GeschaeftsJahr == businessYear && b.MandantID == mandantId && b.DeleteTS == null)
                    .ToListAsync();
            }
        }

        /// <summary>
        /// Gets a list of soil use items.
        /// </summary>
        /// <param name="mandantId">the ID of the mandant</param>
        /// <param name="isDeleted">gets only deleted soil use items</param>
        /// <returns>all soil use items</returns>
        public async Task<List<Bodennutzung>> GetVeryAllBodennutzungAsync(Guid mandantId, bool? isDeleted = null)
        {
            using (var context = new ELNOVANDbContext())
            {
                // isDeleted null returns all rows of the client in every year, false only active
                // rows, true only soft-deleted rows.
                return await context.Bodennutzungs
                    .Where(b => b.MandantID == mandantId
                                && (
                                    isDeleted == null // Wenn isDeleted auf null gesetzt wird, dann einfach alle Bodennutzungen zurückgeben.
                                    || (b.DeleteTS == null && isDeleted == false) // Wenn isDeleted auf false gesetzt wird, dann müssen die zurückgegebenen Bodennutzungen einen leeren DeleteTS haben.
                                    || (b.DeleteTS != null && isDeleted == true) // Wenn isDeleted auf true gesetzt wird, dann müssen die zurückgegebenen Bodennutzungen einen gesetzten DeleteTS haben.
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
            Log.Debug($"Bodennutzung.HasDataAsync => Started. MandantID: {mandantId}, Year: {year}");
            using (var context = new ELNOVANDbContext())
            {
                Log.Debug("Bodennutzung.HasDataAsync => Context successfully opened. Start query to database.");
                // DeleteTS is not checked, so soft-deleted rows alone are enough to report that
                // the year has data.
                var result = await context.Bodennutzungs
                    .AnyAsync(i => i.MandantID == mandantId && i.GeschaeftsJahr == year);
                Log.Debug($"Bodennutzung.HasDataAsync => Finished successfully. Result: {result}, MandantID: {mandantId}, Year: {year}");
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
        public async Task<bool> CopyDataAsync(Guid mandantId, Bodennutzung businessObjectToCopy, int newYear)
        {
            // Errors during insert are logged as warnings and returned as false rather than
            // thrown.
            try
            {
                Log.Debug($"Bodennutzung.CopyDataAsync => Started. MandantId: {mandantId}, New Year: {newYear}");
                if (businessObjectToCopy == null)
                {
                    Log.Debug($"Bodennutzung.CopyDataAsync => Business object is null. Cannot copy.");
                    return false;
                }

                // The caller's object is overwritten with a new key and year before insertion, so
                // it then stands for the copy.
                businessObjectToCopy.BodennutzungID = Guid.NewGuid();
                businessObjectToCopy.GeschaeftsJahr = newYear;
                await InsertAsync(businessObjectToCopy);
                Log.Debug($"Bodennutzung.CopyDataAsync => Finished successfully. MandantId: {mandantId}, New Year: {newYear}");
                return true;
            }
            catch (Exception e)
            {
                Log.Warn($"Bodennutzung.CopyDataAsync => Failed to insert. MandantId: {mandantId}, New Year: {newYear}, Exception: {e.Message}, StackTrace: {e.StackTrace}");
                return false;
            }
        }

        /// <summary>
        /// Gets a list of soil use items.
        /// </summary>
        /// <param name="mandantId">The Id of the current mandant.</param>
        /// <param name="oldYear">the business year for the soil use items to be found</param>
        /// <returns>Returns all soil use items from year <paramref name="oldYear"/>.</returns>
        public async Task<List<Bodennutzung>> GetListByYear(Guid mandantId, int oldYear)
        {
            Log.Debug($"Bodennutzung.GetListByYear => Started. MandantId: {mandantId}, Old Year: {oldYear}");
            // The list query runs on a thread pool thread via Task.Run; an empty year yields a
            // count of zero.
            var result = await Task.Run(() => GetBodennutzungListAsync(mandantId, oldYear));
            Log.Debug($"Bodennutzung.GetListByYear => Finished. MandantId: {mandantId}, Old Year: {oldYear}, Count: {result.Count}");
            return result;
        }

        /// <summary>
        /// Deletes all business objects in the given year.
        /// </summary>
        /// <param name="mandantId">The mandant id.</param>
        /// <param name="yearToDelete">The year in which the entries of type <see cref="Bodennutzung"/> may be deleted.</param>
        /// <returns>Returns the amount of deleted entries.</returns>
        public async Task<int> DeleteAsync(Guid mandantId, int yearToDelete)
        {
            Log.Debug($"Bodennutzung.DeleteAsync => Started. MandantId: {mandantId}, Year to delete: {yearToDelete}");
            using (var context = new ELNOVANDbContext())
            {
                // The batch delete ignores DeleteTS and removes every row of the year, returning
                // how many were deleted.
                var amountOfBatchDeleted = await context.Bodennutzungs
.Where(b => b.MandantID == mandantId && b.GeschaeftsJahr == yearToDelete)
                    .DeleteAsync();
                Log.Debug($"Bodennutzung.DeleteAsync => Finished. Number of items deleted: {amountOfBatchDeleted}, MandantId: {mandantId}, Year to delete: {yearToDelete}");
                return amountOfBatchDeleted;
            }
        }

        /// <summary>
        /// GEts the db set of type <see cref="Bodennutzung"/>.
        /// </summary>
        /// <param name="context">The db context of type <see cref="ELNOVANDbContext"/>.</param>
        /// <returns>Returns the wanted db set.</returns>
        protected override DbSet<Bodennutzung> GetDbSet(ELNOVANDbContext context)
        {
            return context.Bodennutzungs;
        }

        /// <summary>
        /// Deletes all business objects of type <see cref="Bodennutzung"/> in the given year for the mandant.
        /// </summary>
        /// <param name="mandantId">The mandant id.</param>
        /// <param name="year">The year in which to delete all business objects of type <see cref="Bodennutzung"/>.</param>
        /// <returns>Returns whether the deletion was successful.</returns>
        public async Task<bool> DeleteAllByYearAsync(Guid mandantId, int year)
        {
            // Exceptions are logged and mapped to false; no count is reported by this variant.
            try
            {
                Log.Info($"{nameof(DeleteAllByYearAsync)} => Delete all entities in year {year} for mandant {mandantId}.");
                using (var context = new ELNOVANDbContext())
                {
                    Log.Debug($"{nameof(DeleteAllByYearAsync)} => Getting db context for entity type {typeof(BodennutzungDal)}");
                    var dbSet = GetDbSet(context);
                    Log.Debug($"{nameof(DeleteAllByYearAsync)} => Finished getting db context for entity type {typeof(BodennutzungDal)}, DbSet: {dbSet}");
                    // The rows are deleted immediately without being loaded; true is returned even
                    // when nothing matched.
                    await dbSet
                        .Where(b => b.MandantID == mandantId && b.GeschaeftsJahr == year)
                        .DeleteAsync();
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

        private static readonly ILog Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
