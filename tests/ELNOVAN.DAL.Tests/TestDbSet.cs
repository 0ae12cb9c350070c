/*
 * An in-memory DbSet: Add appends to a public list, and LINQ queries and enumeration run over that
 * list through LINQ to Objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace ELNOVAN.DAL.Tests
{
    /// <summary>
    /// In-memory DbSet (EF6's test-double pattern): Add stores the entity, queries run on the list.
    /// </summary>
    internal class TestDbSet<T> : DbSet<T>, IQueryable<T> where T : class
    {
        public readonly List<T> Rows = new List<T>();

        public override T Add(T entity)
        {
            Rows.Add(entity);
            return entity;
        }

        Type IQueryable.ElementType => typeof(T);

        /// <summary>
        /// Expression and Provider both come from AsQueryable on the same list, so any query built
        /// on the set runs in memory.
        /// </summary>
        Expression IQueryable.Expression => Rows.AsQueryable().Expression;

        IQueryProvider IQueryable.Provider => Rows.AsQueryable().Provider;

        /// <summary>
        /// Enumerates a copy, so code may add to the set while iterating without the list's
        /// enumerator throwing.
        /// </summary>
        IEnumerator<T> IEnumerable<T>.GetEnumerator() => Rows.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => Rows.ToList().GetEnumerator();
    }
}
