/*
 * Loads AtRichtpreis rows for one billing year through a short-lived ELNOVANDbContext. The table
 * comes from the GetDbSet override, so this query and the DalBase plumbing read the same set. The
 * method logs its start, the DbSet and the row count. It turns any exception into a warning and a
 * null result.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.DAL.Base;
using log4net;

namespace ELNOVAN.DAL.Betriebsdaten
{
    public class AtRichtpreisDal : DalBase<AtRichtpreis>
    {
        private static readonly ILog Log =
            LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Filters on Rechnungsjahr only, with no tenant or DeleteTS condition, so every row of
        /// that year comes back. Callers must tell the two outcomes apart: null means the query
        /// threw, while an empty list means no row has that Rechnungsjahr.
        /// </summary>
        public async Task<List<AtRichtpreis>> GetFarmdataRichtigpreisAsync(int currentYear)
        {
            Log.Info(string.Format("GetFarmdataRichtigpreisAsync => Started getting all entities of type {0}.",
                typeof(AtEigenschaft)));
            try
            {
                using (var context = new ELNOVANDbContext())
                {
                    Log.Debug(string.Format("GetFarmdataRichtigpreisAsync => Getting db context for entity type {0}",
                        typeof(AtEigenschaft)));
                    var dbSet = GetDbSet(context);
                    Log.Debug(
                        string.Format(
                            "GetFarmdataRichtigpreisAsync => Finished getting db context for entity type {0}, DbSet: {1}",
                            typeof(AtEigenschaft), dbSet));
                    var result = await dbSet.Where(e => e.Rechnungsjahr == currentYear).ToListAsync();
                    Log.Debug(string.Format("GetFarmdataRichtigpreisAsync => Finished getting entities of type {0}. Count: {1}", typeof(AtEigenschaft), result.Count));
                    return result;
                }
            }
            catch (Exception e)
            {
                Log.Warn(
                    string.Format(
                        "GetFarmdataRichtigpreisAsync => Exception occured while getting all entities of type '{0}'. Exception Message: {1}, StackTrace: {2}",
                        typeof(AtEigenschaft), e.Message, e.StackTrace));
                // Returning null instead of rethrowing hides the failure from the caller except
                // through this null and the warning log entry.
                return null;
            }
        }

        protected override DbSet<AtRichtpreis> GetDbSet(ELNOVANDbContext context)
        {
            return context.AtRichtpreises;
        }
    }
}
