// Stand-in for the collection extensions that Telerik UI for WPF ships in Telerik.Windows.Diagrams.Core and
// Telerik.ReportViewer.Common (not served by any registry): ForEach, AddRange and Find on sequences.
using System;
using System.Collections.Generic;

namespace Telerik.Windows.Diagrams.Core
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs the action on each item.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (T item in source)
            {
                action(item);
            }
        }

        /// <summary>
        /// Adds the items to the collection.
        /// </summary>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }
    }
}

namespace Telerik.ReportViewer.Common
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Runs the action on each item of the collection.
        /// </summary>
        public static void ForEach<T>(this ICollection<T> source, Action<T> action)
        {
            foreach (T item in new List<T>(source))
            {
                action(item);
            }
        }

        /// <summary>
        /// The first item that matches, or the default.
        /// </summary>
        public static T Find<T>(this IEnumerable<T> source, Predicate<T> match)
        {
            foreach (T item in source)
            {
                if (match(item))
                {
                    return item;
                }
            }

            return default(T);
        }
    }
}
