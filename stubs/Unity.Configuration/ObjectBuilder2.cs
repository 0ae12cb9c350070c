// Stand-in for the ForEach extension of Microsoft.Practices.ObjectBuilder2 (Unity 2/3), which Unity 5 no longer ships.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.ObjectBuilder2
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Runs the action on each item of the sequence.
        /// </summary>
        public static void ForEach<TItem>(this IEnumerable<TItem> sequence, Action<TItem> action)
        {
            foreach (TItem item in sequence)
            {
                action(item);
            }
        }
    }
}
