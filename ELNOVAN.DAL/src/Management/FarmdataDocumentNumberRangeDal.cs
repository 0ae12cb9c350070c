using System;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common.Management;
using EntityFramework.Extensions;
using log4net;

namespace ELNOVAN.DAL.Management
{
    /// <summary>
    /// This is a class for database operations concerning the business object "FarmdataDocumentNumberRange".
    /// </summary>
    public class FarmdataDocumentNumberRangeDal : Base.DalBase<FarmdataDocumentNumberRange>
    {

        #region New methods

        /// <summary>
        /// Deletes all business objects of type <see cref="FarmdataDocumentNumberRange"/> with the farmdata document number id <paramref name="farmdataDocumentNumberId"/>.
        /// </summary>
        /// <param name="farmdataDocumentNumberId">The farmdata document number id.</param>
        /// <returns>Returns whether the deletion was successful.</returns>
        public async Task<bool> DeleteByFarmdataDocumentNumberIdAsync(Guid farmdataDocumentNumberId)
        {
            // Exceptions are logged and turned into false; callers must check the result because
            // nothing is rethrown.
            try
            {
                Log.Info($"{nameof(DeleteByFarmdataDocumentNumberIdAsync)} => Delete all entities of type {typeof(FarmdataDocumentNumberRange)} by the farmdata document number id '{farmdataDocumentNumberId}'.");
                using (var context = new ELNOVANDbContext())
                {
                    Log.Debug($"{nameof(DeleteByFarmdataDocumentNumberIdAsync)} => Getting db context for entity type {typeof(FarmdataDocumentNumberRange)}");
                    var dbSet = GetDbSet(context);
                    Log.Debug($"{nameof(DeleteByFarmdataDocumentNumberIdAsync)} => Finished getting db context for entity type {typeof(FarmdataDocumentNumberRange)}, DbSet: {dbSet}");
                    // DeleteAsync from EntityFramework.Extended issues a set-based DELETE directly
                    // in the database without loading the rows, so tracked entities and change
                    // tracking are bypassed.
                    await dbSet
                        .Where(f => f.FarmdataDocumentNumberId == farmdataDocumentNumberId)
                        .DeleteAsync();
                    // The batch delete has already run by this point, so this save has no pending
                    // changes of its own to write.
                    await context.SaveChangesAsync();
                    Log.Debug($"{nameof(DeleteByFarmdataDocumentNumberIdAsync)} => Successfully deleted all entries.");
                    // True is returned even when no range matched the id, since zero deleted rows
                    // is not treated as an error.
                    return true;
                }
            }
            catch (Exception e)
            {
                Log.Error($"{nameof(DeleteByFarmdataDocumentNumberIdAsync)} => Exception occured while deleting entities. Exception Message={e.Message},\nStackTrace:\n{e.StackTrace}.");
            }
            return false;
        }

        #endregion New methods

        /// <summary>
        /// GEts the db set of type <see cref="FarmdataDocumentNumberRange"/>.
        /// </summary>
        /// <param name="context">The db context of type <see cref="ELNOVANDbContext"/>.</param>
        /// <returns>Returns the wanted db set.</returns>
        protected override DbSet<FarmdataDocumentNumberRange> GetDbSet(ELNOVANDbContext context)
        {
            return context.FarmdataDocumentNumberRanges;
        }

        private static readonly ILog Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
