using ELNOVAN.Common.Management;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using ELNOVAN.DAL.Base;

namespace ELNOVAN.DAL.Management
{
    public class UserAlarmDal : DalBase<UserAlarm>
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public async Task<List<UserAlarm>> GetAllByActiveAsync(bool showActiveOnly, Guid? officeId)
        {
            Log.Info($"GetAllByActiveAsync => Started getting all entities of type {typeof(UserAlarm)}. ShowActiveOnly: {showActiveOnly}, OfficeId: {officeId}");
            try
            {
                using (var context = new ELNOVANDbContext())
                {
                    Log.Debug($"GetAllByActiveAsync => Getting db context for entity type {typeof(UserAlarm)}");
                    DbSet<UserAlarm> dbSet = GetDbSet(context);
                    Log.Debug($"GetAllByActiveAsync => Finished getting db context for entity type {typeof(UserAlarm)}, DbSet: {dbSet}");

                    var entities = dbSet.Where(u => u.OfficeId == officeId);

                    entities = showActiveOnly ? entities.Where(u => u.ShowUntil > DateTime.Now) : entities.Where(u => u.ShowUntil < DateTime.Now);

                    var list = await entities.ToListAsync();
                    Log.Debug($"GetAllByActiveAsync => Finished getting entities of type {typeof(UserAlarm)}. Count: {list.Count}");

                    return list;
                }
            }
            catch (Exception ex)
            {
                Log.Warn($"GetAllByActiveAsync => Exception occured while getting all entities of type '{typeof(UserAlarm)}'. Exception Message: {ex.Message}, StackTrace: {ex.StackTrace}");

                return null;
            }
        }
        
        public async Task<List<UserAlarm>> GetAllByUserAsync(Guid officeId, Guid userId)
        {
            Log.Info($"GetAllByActiveAsync => Started getting all entities of type {typeof(UserAlarm)}. OfficeId: {officeId}");
            try
            {
                using (var context = new ELNOVANDbContext())
                {
                    Log.Debug($"GetAllByActiveAsync => Getting db context for entity type {typeof(UserAlarm)}");
                    DbSet<UserAlarm> dbSet = GetDbSet(context);
                    Log.Debug($"GetAllByActiveAsync => Finished getting db context for entity type {typeof(UserAlarm)}, DbSet: {dbSet}");

                    var list = await dbSet.Where(u => (u.OfficeId == officeId || u.OfficeId == null) && DateTime.Now < u.ShowUntil).Include(u => u.UserAlarmUsers).ToListAsync();
                    Log.Debug($"GetAllByActiveAsync => Finished getting entities of type {typeof(UserAlarm)}. Count: {list.Count}");

                    list = list.FindAll(u => u.UserAlarmUsers.All(a => a.UserId != userId));
                    Log.Debug($"GetAllByActiveAsync => Filtered by seen alarms. Count: {list.Count}");

                    return list;
                }
            }
            catch (Exception ex)
            {
                Log.Warn($"GetAllByActiveAsync => Exception occured while getting all entities of type '{typeof(UserAlarm)}'. Exception Message: {ex.Message}, StackTrace: {ex.StackTrace}");

                return null;
            }
        }

        protected override DbSet<UserAlarm> GetDbSet(ELNOVANDbContext context)
        {
            return context.UserAlarms;
        }
    }
}
