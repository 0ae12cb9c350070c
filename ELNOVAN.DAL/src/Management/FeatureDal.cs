using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.DAL.Base;
using log4net;

namespace ELNOVAN.DAL.Management
{
    public class FeatureDal : DalBase<Feature>
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public async Task<List<Feature>> GetByUserAsync(SecurityUser securityUser)
        {
            try
            {
                using (var context = new ELNOVANDbContext())
                {
                    // A feature counts if it is granted to the user directly or through any of the
                    // user's groups; Actions are included because lazy loading is off.
                    var features =
                        await
                        context.Features.Include(f => f.Actions)
                            .Where(f => f.Users.Any(u => u.UserID == securityUser.UserID) ||
                                        f.UserGroups.Any(
                                            ug => ug.Users.Any(u => u.UserID == securityUser.UserID))).ToListAsync();
                    return features;
                }
            }
            catch (Exception ex)
            {
                Log.Error("Failed to load features for user " + securityUser.UserID, ex);
                // Any failure yields null rather than an empty list, so callers must tell null
                // apart from a user with no features.
                return null;
            }
        }

        protected override DbSet<Feature> GetDbSet(ELNOVANDbContext context)
        {
            return context.Features;
        }
    }
}
