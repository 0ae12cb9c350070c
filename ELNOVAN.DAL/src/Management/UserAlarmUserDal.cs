using ELNOVAN.Common.Management;
using System;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using ELNOVAN.DAL.Base;

namespace ELNOVAN.DAL.Management
{
    public class UserAlarmUserDal : DalBase<UserAlarmUser>
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public async Task<bool> DeleteByUserAlarmAsync(UserAlarm userAlarm)
        {
            Log.Info($"DeleteByUserAlarmAsync => Started.");
            try
            {
                using (var context = new ELNOVANDbContext())
                {
                    Log.Debug($"DeleteByUserAlarmAsync => Getting db context for entity type {typeof(UserAlarmUser)}");
                    DbSet<UserAlarmUser> dbSet = GetDbSet(context);
                    Log.Debug($"DeleteByUserAlarmAsync => Finished getting db context for entity type {typeof(UserAlarmUser)}, DbSet: {dbSet}");

                    var users = dbSet.Where(u => u.UserAlarmId == userAlarm.UserAlarmId);
                    dbSet.RemoveRange(users);

                    Log.Debug($"DeleteByUserAlarmAsync => Finished adding entity to db context and mark it to be removed. Entity type: {typeof(UserAlarmUser)}");

                    await context.SaveChangesAsync();
                    Log.Debug($"DeleteByUserAlarmAsync => Finished saving data to context.");

                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Warn($"DeleteByUserAlarmAsync => Exception occured while deleting an entity of type '{typeof(UserAlarmUser)}'. Exception Message: {ex.Message}, StackTrace: {ex.StackTrace}");

                return false;
            }
        }
        
        protected override DbSet<UserAlarmUser> GetDbSet(ELNOVANDbContext context)
        {
            return context.UserAlarmUsers;
        }
    }
}
