/*
 * Extension methods that turn an Entity Framework query into SQL text for tracing. ToTraceString
 * reaches the ObjectQuery inside a DbQuery by reflection through the private fields _internalQuery
 * and _objectQuery, and ToTraceStringWithParameters inlines each parameter value into that SQL; an
 * empty string comes back when either field is missing.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Reflection;

namespace ELNOVAN.DAL
{
    public static class SqlExtensions
    {
        /// <summary>
        /// Return the inner SQL query, as well as the parameter definition.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="query"></param>
        /// <returns></returns>
        public static string ToTraceString<T>(this DbQuery<T> query)
        {
            // 1) Get the internal query
            var internalQuery = query.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(f => f.Name.Equals("_internalQuery"));
            if (internalQuery == null)
                return string.Empty;

            var field = internalQuery.GetValue(query);

            // 2) Get the ObjectQuery inside it
            var objectQuery = field.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                .FirstOrDefault(f => f.Name.Equals("_objectQuery"));
            if (objectQuery == null)
                return string.Empty;

            // 3) Get the query
            return (objectQuery.GetValue(field) as ObjectQuery<T>).ToTraceStringWithParameters();
        }

        public static string ToTraceStringWithParameters<T>(this ObjectQuery<T> query)
        {
            var tsql = query.ToTraceString() + "\n";

            foreach (var parameter in query.Parameters)
            {
                // Replaces every @name with its value in single quotes; a parameter p__linq__0
                // with value 5 turns @p__linq__0 into '5'.
                tsql = tsql.Replace("@" + parameter.Name, "'" + parameter.Value + "'");
            }

            return tsql;
        }

    }
}
