/*
 * Registers an "AllValues" report aggregate that gathers each row's first argument into a list and
 * returns that list; Init must run first because it creates the list.
 */
using System.Collections;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;
using Telerik.Reporting.Expressions;

namespace ELNOVAN.UI.Cashbook.Reports
{
    [AggregateFunction(Name = "AllValues", Description = "Collects all values")]
    public class AllValuesAggregateFunction : IAggregateFunction
    {
        #region IAggregateFunction Members

        ArrayList values;

        public void Accumulate(object[] values)
        {
            // Only the first argument is kept; any others are ignored.
            object val = values[0];

            this.values.Add(val);
        }

        public object GetValue()
        {
            return this.values;
        }

        public void Init()
        {
            this.values = new ArrayList();
        }

        public void Merge(IAggregateFunction aggregateFunction)
        {
            // Merging expects another AllValues partial result, so any other type fails the cast.
            AllValuesAggregateFunction vaf = (AllValuesAggregateFunction)aggregateFunction;

            this.values.AddRange(vaf.values);
        }

        #endregion
    }
}
