using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common;
using EntityFramework.BulkInsert.Extensions;
using EntityFramework.Extensions;
using log4net;

namespace ELNOVAN.DAL.Base
{
    /// <summary>
    /// Base for per-type data access. Every public method opens its own short-lived context and
    /// disposes it before returning, so entities passed in or handed back are never tracked
    /// afterwards. Failures are logged and turned into a null or false result; no method lets an
    /// exception reach the caller.
    /// </summary>
    public abstract class DalBase<TEntityType> where TEntityType : BusinessObject
    {
        /// <summary>
        /// Derived classes choose which DbSet of the given context holds TEntityType. It must
        /// return a set that belongs to that context, or the later saves will not see the changes.
        /// </summary>
        protected abstract DbSet<TEntityType> GetDbSet(ELNOVANDbContext context);
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public async Task<List<TEntityType>> GetAllAsync()
        {
            Log.Info($"GetAllAsync => Started getting all entities of type {typeof(TEntityType)}.");
            try
            {
                using (var context = new ELNOVANDbContext())
                {
                    Log.Debug($"GetAllAsync => Getting db context for entity type {typeof(TEntityType)}");
                    var set = this.GetDbSet(context);
                    Log.Debug($"GetAllAsync => Finished getting db context for entity type {typeof(TEntityType)}, DbSet: {set}");
                    // The query must run to a list here, inside the using block; a lazy query
                    // returned past this point would run against a disposed context.
                    var objects = await set.ToListAsync();
                    Log.Debug($"GetAllAsync => Finished getting entities of type {typeof(TEntityType)}. Count: {objects.Count}");
                    return objects;
                }
            }
            catch (Exception ex)
            {
                Log.Warn($"GetAllAsync => Exception occured while getting all entities of type '{typeof(TEntityType)}'. Exception Message: {ex.Message}, StackTrace: {ex.StackTrace}");
                // Null means the read failed. An empty table gives an empty list, so callers can
                // tell the two cases apart.
                return null;
            }
        }

        public virtual async Task<bool> InsertAsync(TEntityType entity)
        {
            Log.Info($"InsertAsync => Started. Entity type: {typeof(TEntityType)}");
            try
            {
                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    Log.Debug($"InsertAsync => Getting db context for entity type {typeof(TEntityType)}");
                    var set = this.GetDbSet(context);
                    Log.Debug($"InsertAsync => Finished getting db context for entity type {typeof(TEntityType)}, DbSet: {set}");
                    // Add marks the entity and any reachable new related objects for insert. After
                    // a successful save, store-generated keys are set on the passed object.
                    set.Add(entity);
                    Log.Debug($"InsertAsync => Finished adding entity of type {typeof(TEntityType)} to context.");
                    // The save is awaited inside the using block so the context is still alive
                    // while it runs.
                    await context.SaveChangesAsync();
                    Log.Debug($"InsertAsync => Finished saving data to context.");
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Warn($"InsertAsync => Exception occured while inserting an entity of type '{typeof(TEntityType)}'. Exception Message: {ex.Message}, StackTrace: {ex.StackTrace}");
                return false;
            }
        }

        public bool Insert(TEntityType entity)
        {
            Log.Info($"Insert => Started. Entity type: {typeof(TEntityType)}");
            try
            {
                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    Log.Debug($"Insert => Getting db context for entity type {typeof(TEntityType)}");
                    var set = this.GetDbSet(context);
                    Log.Debug($"Insert => Finished getting db context for entity type {typeof(TEntityType)}, DbSet: {set}");
                    set.Add(entity);
                    Log.Debug($"Insert => Finished adding entity of type {typeof(TEntityType)} to context.");
                    context.SaveChanges();
                    Log.Debug($"Insert => Finished saving data to context.");
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Warn($"Insert => Exception occured while inserting an entity of type '{typeof(TEntityType)}'. Exception Message: {ex.Message}, StackTrace: {ex.StackTrace}");
                return false;
            }
        }

        public async Task<bool> UpdateAsync(TEntityType entity)
        {
            Log.Info($"UpdateAsync => Started. Entity type: {typeof(TEntityType)}");
            try
            {
                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    Log.Debug($"UpdateAsync => Getting db context for entity type {typeof(TEntityType)}");
                    var set = this.GetDbSet(context);
                    Log.Debug($"UpdateAsync => Finished getting db context for entity type {typeof(TEntityType)}, DbSet: {set}");
                    // Attaching to a fresh context and then setting Modified makes the save write
                    // every mapped column from this object, not only the changed ones. The entity
                    // must therefore be fully populated and carry a valid key. A row that no
                    // longer exists makes the save fail, which returns false.
                    set.Attach(entity);
                    context.Entry(entity).State = EntityState.Modified;
                    Log.Debug($"UpdateAsync => Finished adding entity to db context and mark it as modified. Entity type: {typeof(TEntityType)}");
                    await context.SaveChangesAsync();
                    Log.Debug($"UpdateAsync => Finished saving data to context.");
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Warn($"UpdateAsync => Exception occured while updating an entity of type '{typeof(TEntityType)}'. Exception Message: {ex.Message}, StackTrace: {ex.StackTrace}");
                return false;
            }
        }

        public bool Update(TEntityType entity)
        {
            Log.Info($"Update => Started. Entity type: {typeof(TEntityType)}");
            try
            {
                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    Log.Debug($"Update => Getting db context for entity type {typeof(TEntityType)}");
                    var set = this.GetDbSet(context);
                    Log.Debug($"Update => Finished getting db context for entity type {typeof(TEntityType)}, DbSet: {set}");
                    // Same rule as UpdateAsync. Every column is written from the passed object,
                    // and the key must match an existing row.
                    set.Attach(entity);
                    context.Entry(entity).State = EntityState.Modified;
                    Log.Debug($"Update => Finished adding entity to db context and mark it as modified. Entity type: {typeof(TEntityType)}");
                    context.SaveChanges();
                    Log.Debug($"Update => Finished saving data to context.");
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Warn($"Update => Exception occured while updating an entity of type '{typeof(TEntityType)}'. Exception Message: {ex.Message}, StackTrace: {ex.StackTrace}");
                return false;
            }
        }

        public async Task<bool> DeleteAsync(TEntityType entity)
        {
            Log.Info($"DeleteAsync => Started. Entity type: {typeof(TEntityType)}");
            try
            {
                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    Log.Debug($"DeleteAsync => Getting db context for entity type {typeof(TEntityType)}");
                    var set = this.GetDbSet(context);
                    Log.Debug($"DeleteAsync => Finished getting db context for entity type {typeof(TEntityType)}, DbSet: {set}");
                    // Only the key has to be set. Attaching first lets Remove mark a detached
                    // object as deleted without loading it. If no row matches, the save throws and
                    // false is returned.
                    set.Attach(entity);
                    set.Remove(entity);
                    Log.Debug($"DeleteAsync => Finished adding entity to db context and mark it to be removed. Entity type: {typeof(TEntityType)}");
                    await context.SaveChangesAsync();
                    Log.Debug($"DeleteAsync => Finished saving data to context.");
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Warn($"DeleteAsync => Exception occured while deleting an entity of type '{typeof(TEntityType)}'. Exception Message: {ex.Message}, StackTrace: {ex.StackTrace}");
                return false;
            }
        }

        public bool Delete(TEntityType entity)
        {
            Log.Info($"Delete => Started. Entity type: {typeof(TEntityType)}");
            try
            {
                using (ELNOVANDbContext context = new ELNOVANDbContext())
                {
                    Log.Debug($"Delete => Getting db context for entity type {typeof(TEntityType)}");
                    var set = this.GetDbSet(context);
                    Log.Debug($"Delete => Finished getting db context for entity type {typeof(TEntityType)}, DbSet: {set}");
                    // As in DeleteAsync, the entity needs only its key. A missing row ends in
                    // false.
                    set.Attach(entity);
                    set.Remove(entity);
                    Log.Debug($"Delete => Finished adding entity to db context and mark it to be removed. Entity type: {typeof(TEntityType)}");
                    context.SaveChanges();
                    Log.Debug($"Delete => Finished saving data to context.");
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Warn($"Delete => Exception occured while deleting an entity of type '{typeof(TEntityType)}'. Exception Message: {ex.Message}, StackTrace: {ex.StackTrace}");
                return false;
            }
        }

        public async Task<bool> DeleteAllAsync()
        {
            try
            {
                Log.Info($"DeleteAllAsync => Delete all entities of type {typeof(TEntityType)}.");
                using (var context = new ELNOVANDbContext())
                {
                    Log.Debug($"DeleteAllAsync => Getting db context for entity type {typeof(TEntityType)}");
                    var set = this.GetDbSet(context);
                    Log.Debug($"DeleteAllAsync => Finished getting db context for entity type {typeof(TEntityType)}, DbSet: {set}");
                    // This batch delete from EntityFramework.Extended runs straight against the
                    // table and bypasses the change tracker. Rows are removed even if the save
                    // below finds nothing to do.
                    await set.DeleteAsync();
                    await context.SaveChangesAsync();
                    Log.Debug($"DeleteAllAsync => Successfully deleted all entries.");
                    return true;
                }
            }
            catch (Exception e)
            {
                // Unlike the single-record methods, this failure is logged at Error level before
                // false is returned.
                Log.Error($"DeleteAllAsync => Exception occured while DeleteAllAsync. Exception Message={e.Message},\nStackTrace:\n{e.StackTrace}.");
            }

            return false;
        }

        public async Task<bool> BulkInsert(List<TEntityType> entities)
        {
            try
            {
                // A null list throws on Count here, inside the try, so it ends in false rather
                // than an exception.
                Log.Info($"BulkInsert => Insert entities of type {typeof(TEntityType)}. Count: {entities.Count}");
                using (var context = new ELNOVANDbContext())
                {
                    // EntityFramework.BulkInsert writes the rows directly and does not add them to
                    // the context. The entities stay detached, and validation from the change
                    // tracker does not apply to them.
                    context.BulkInsert(entities);
                    await context.SaveChangesAsync();
                }

                Log.Info($"BulkInsert => Successfully inserted entities of type {typeof(TEntityType)} (Count={entities.Count}).");
                return true;
            }
            catch (Exception e)
            {
                Log.ErrorFormat("BulkInsert => Exception occured while BulkInsert. Exception Message={0},\nStackTrace:\n{1}.", e.Message, e.StackTrace);
            }

            return false;
        }
    }
}
