using ELNOVAN.Common;
using System.Linq;
using Telerik.Windows.Data;

namespace ELNOVAN.UI.Cashbook.Converters
{
    /// <summary>
    /// The aggregation function that calculates the balance of all costs and performances.
    /// </summary>
    public class BalanceFunction : AggregateFunction<WinBizBuchung, decimal>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BalanceFunction"/> class.
        /// </summary>
        public BalanceFunction()
        {
            // The method name StdDev is misleading: it computes the debit minus credit balance,
            // not a standard deviation.
            AggregationExpression = items => this.StdDev(items);
        }

        /// <summary>
        /// Calculates the balance of the given source.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>
        /// The balance of the given source or <see cref="decimal.Zero"/> if no entries are given.
        /// </returns>
        private decimal StdDev(System.Collections.Generic.IEnumerable<WinBizBuchung> source)
        {
            // Count enumerates the source once more before the sums do.
            int count = source.Count();
            if (count >= 1)
            {
                // Missing amounts count as zero, e.g. Soll 100 and 20 with Haben 30 and null gives
                // 120 - 30 = 90.
                return source.Sum(g => g.Soll ?? 0) - source.Sum(g => g.Haben ?? 0);
            }
            else
            {
                return decimal.Zero;
            }
        }
    }
}
