using System;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common.Management;
using log4net;

namespace ELNOVAN.DAL.Management
{
    /// <summary>
    /// This is a class for database operations concerning the business object "FarmdataDocumentNumber".
    /// </summary>
    public class FarmdataDocumentNumberDal : Base.DalBase<FarmdataDocumentNumber>
    {

        #region New methods

        /// <summary>
        /// Gets the business object of type <see cref="FarmdataDocumentNumber"/> with the office id <paramref name="officeId"/>.
        /// </summary>
        /// <param name="officeId">The office id.</param>
        /// <returns>Returns the document number business object with the office id <paramref name="officeId"/>.</returns>
        public async Task<FarmdataDocumentNumber> GetByOfficeId(Guid officeId)
        {
            // Any failure, including a database error, is logged and swallowed, so callers get
            // null both when no record exists for the office and when the query failed.
            try
            {
                Log.Info($"{nameof(GetByOfficeId)} => Getting entity of type {typeof(FarmdataDocumentNumber)} by the office id '{officeId}'.");
                // Each call opens and disposes its own context, so the returned entity is detached
                // and its ranges must be loaded eagerly here rather than lazily later.
                using (var context = new ELNOVANDbContext())
                {
                    Log.Debug($"{nameof(GetByOfficeId)} => Getting db context for entity type {typeof(FarmdataDocumentNumberRange)}");
                    var dbSet = GetDbSet(context);
                    Log.Debug($"{nameof(GetByOfficeId)} => Finished getting db context for entity type {typeof(FarmdataDocumentNumberRange)}, DbSet: {dbSet}");
                    // FirstOrDefaultAsync takes whichever row the database returns first if more
                    // than one record carries the same office id; no uniqueness is enforced here.
                    var foundEntity = await dbSet
                        // The include is for querying the related data.
                        .Include(f => f.FarmdataDocumentNumberRanges)
                        .FirstOrDefaultAsync(f => f.OfficeId == officeId);
                    Log.Debug($"{nameof(GetByOfficeId)} => Loading entity finished. Successful: {foundEntity != null}");
                    return foundEntity;
                }
            }
            catch (Exception e)
            {
                Log.Error($"{nameof(GetByOfficeId)} => Exception occured while getting entity. Exception Message={e.Message},\nStackTrace:\n{e.StackTrace}.");
            }
            return null;
        }

        #endregion New methods

        /// <summary>
        /// GEts the db set of type <see cref="FarmdataDocumentNumber"/>.
        /// </summary>
        /// <param name="context">The db context of type <see cref="ELNOVANDbContext"/>.</param>
        /// <returns>Returns the wanted db set.</returns>
        protected override DbSet<FarmdataDocumentNumber> GetDbSet(ELNOVANDbContext context)
        {
            return context.FarmdataDocumentNumbers;
        }

        /// <summary>
        /// The logger is named after the declaring type, so log output from this class is filtered
        /// under its own name.
        /// </summary>
        private static readonly ILog Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
