// Stand-in for EntityFramework.BulkInsert (its BulkInsert on a DbContext), not served for this build.
// The entities are written at once with plain EF6: added to their set and saved, so a SaveChanges that follows has
// nothing left to write.
using System.Collections.Generic;
using System.Data.Entity;

namespace EntityFramework.BulkInsert.Extensions
{
    public static class BulkInsertExtension
    {
        /// <summary>
        /// Inserts the entities into the database at once.
        /// </summary>
        public static void BulkInsert<T>(this DbContext context, IEnumerable<T> entities)
        {
            context.Set(typeof(T)).AddRange(entities);
            context.SaveChanges();
        }
    }
}
