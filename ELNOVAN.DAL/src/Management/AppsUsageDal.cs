/*
 * Reads app usage records through Entity Framework, and each call opens and disposes its own
 * context. One method looks up a single record by office, user, role, mandant, year and app. The
 * other lists records for one or all offices and copies office data and an app-specific counter
 * onto each entity. Errors are logged and turned into a null result instead of being thrown, so
 * callers must treat null as a possible failure. GetDbSet plugs the entity set into the shared
 * base class.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.DAL.Base;
using log4net;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace ELNOVAN.DAL.Management
{
    public class AppsUsageDal : DalBase<AppsUsage>
    {
        /// <summary>
        /// Logger named after this class; only the catch blocks below use it.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public async Task<AppsUsage> GetAppsUsageAsync(Guid officeID, Guid userID, int rolesMember, int mandantNumber, int jahr, AppIdentification appUsageIdentification)
        {
            try
            {
                using (ELNOVANDbContext dbContext = new ELNOVANDbContext())
                {
                    // SingleOrDefaultAsync throws when more than one row matches all six keys, and
                    // the catch below handles that. So a duplicate yields null, just as a missing
                    // row does.
                    var result = await dbContext.AppsUsages.Where(o => o.OfficeID == officeID && o.UserID == userID && o.RolesMember == rolesMember && o.MandantNumber == mandantNumber && o.Jahr == jahr && o.AppUsageIdentification == appUsageIdentification)
                         .SingleOrDefaultAsync();
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                // After logging, execution falls through to return null, so callers cannot tell a
                // failure from a missing record.
                Log.ErrorFormat("Exception occured while GetAppsUsage. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
            }

            return null;
        }


        public async Task<List<AppsUsage>> GetAppsUsagesAsync(Guid? officeID, int jahr)
        {
            try
            {
                using (ELNOVANDbContext dbContext = new ELNOVANDbContext())
                {
                    // A null officeID turns off the office filter, so rows from every office are
                    // read, and ADMINISTRATION usage is left out. Office is included because the
                    // loop reads its number and description.
                    var result = dbContext.AppsUsages.Include(o => o.Office).Where(a => (officeID.HasValue == false || (officeID.HasValue == true && a.OfficeID == officeID)) && a.AppUsageIdentification != AppIdentification.ADMINISTRATION);
                    if (result != null)
                    {
                        foreach (var appsUsage in result)
                        {
                            appsUsage.OfficeNumber = appsUsage.Office.OfficeNumber;
                            appsUsage.OfficeDescription = appsUsage.Office.Description;
                            // Clearing the navigation leaves only the copied office number and
                            // description on the returned entity.
                            appsUsage.Office = null;

                            // Each record names one app, so at most one counter field receives its
                            // AppUsageCount. For example, a BANKING row with count 7 gets
                            // CountAppCash 7 and leaves the other counters untouched.
                            if (appsUsage.AppUsageIdentification == AppIdentification.BANKING)
                            {
                                appsUsage.CountAppCash = appsUsage.AppUsageCount;
                            }
                            if (appsUsage.AppUsageIdentification == AppIdentification.FINANCEMANAGEMENT)
                            {
                                appsUsage.CountAppStart = appsUsage.AppUsageCount;
                            }
                            if (appsUsage.AppUsageIdentification == AppIdentification.ONLINEBANKING)
                            {
                                appsUsage.CountAppBanking = appsUsage.AppUsageCount;
                            }
                            if (appsUsage.AppUsageIdentification == AppIdentification.ADMINISTRATION)
                            {
                                appsUsage.CountAppManagement = appsUsage.AppUsageCount;
                            }
                            if (appsUsage.AppUsageIdentification == AppIdentification.BETRIEBSDATEN)
                            {
                                appsUsage.CountAppBetriebsdaten = appsUsage.AppUsageCount;
                            }
                            if (appsUsage.AppUsageIdentification == AppIdentification.TALTANOR)
                            {
                                appsUsage.CountAppTaltanor = appsUsage.AppUsageCount;
                            }

                        }
                        return result.ToList();
                    }

                }

                return new List<AppsUsage>();
            }
            catch (Exception ex)
            {
                Log.ErrorFormat("Exception occured while GetAppsUsages. Exception Message={0},\nStackTrace:\n{1}.", ex.Message, ex.StackTrace);
            }

            // Reached only after an exception has been logged.
            return null;
        }

        /// <summary>
        /// Gives DalBase the AppsUsages set of whichever context it passes in.
        /// </summary>
        protected override DbSet<AppsUsage> GetDbSet(ELNOVANDbContext context)
        {
            return context.AppsUsages;
        }

    }

}
