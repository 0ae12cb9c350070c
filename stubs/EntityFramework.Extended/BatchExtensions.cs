// Stand-in for EntityFramework.Extended (its batch Delete/DeleteAsync on a query), not served for this build.
// The rows the query selects are deleted at once with plain EF6 and their count is returned: they are loaded into
// the query's context, marked deleted and saved, so a SaveChanges that follows has nothing left to write.
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace EntityFramework.Extensions
{
    public static class BatchExtensions
    {
        /// <summary>
        /// Deletes the rows the query selects; returns how many were deleted.
        /// </summary>
        public static int Delete<TEntity>(this IQueryable<TEntity> source)
        {
            ObjectQuery<TEntity> query = ToObjectQuery(source);
            List<TEntity> rows = query.Execute(MergeOption.AppendOnly).ToList();
            rows.ForEach(row => query.Context.DeleteObject(row));
            query.Context.SaveChanges();
            return rows.Count;
        }

        /// <summary>
        /// Deletes the rows the query selects; returns how many were deleted.
        /// </summary>
        public static async Task<int> DeleteAsync<TEntity>(this IQueryable<TEntity> source)
        {
            ObjectQuery<TEntity> query = ToObjectQuery(source);
            List<TEntity> rows = (await query.ExecuteAsync(MergeOption.AppendOnly)).ToList();
            rows.ForEach(row => query.Context.DeleteObject(row));
            await query.Context.SaveChangesAsync();
            return rows.Count;
        }

        /// <summary>
        /// The ObjectQuery behind a query built on a DbSet (DbQuery keeps it in its non-public InternalQuery).
        /// </summary>
        private static ObjectQuery<TEntity> ToObjectQuery<TEntity>(IQueryable<TEntity> source)
        {
            if (source is ObjectQuery<TEntity> objectQuery)
            {
                return objectQuery;
            }

            const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            object internalQuery = source.GetType().GetProperty("InternalQuery", Flags)?.GetValue(source);
            objectQuery = internalQuery?.GetType().GetProperty("ObjectQuery", Flags)?.GetValue(internalQuery) as ObjectQuery<TEntity>;
            if (objectQuery == null)
            {
                throw new System.ArgumentException("The query is not an Entity Framework query.", nameof(source));
            }

            return objectQuery;
        }
    }
}
