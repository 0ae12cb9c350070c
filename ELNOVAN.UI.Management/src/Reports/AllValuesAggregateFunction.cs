/*
 * Telerik Reporting aggregate registered as "AllValues" that gathers the first argument of each
 * row into one list. Init creates that list and must run before Accumulate or Merge; Merge appends
 * another instance's values, and GetValue returns the list itself.
 */
using System.Collections;
using Telerik.Reporting.Expressions;

namespace ELNOVAN.UI.Management.Reports
{
    /// <summary>
    /// Aggregation function that collects all values into ArrayList.
    /// </summary>
    [AggregateFunction( Name = "AllValues", Description = "Collects all values" )]
    public class AllValuesAggregateFunction : IAggregateFunction
    {
        ArrayList values;

        public void Accumulate( object[] values )
        {
            object value = values[0];
            this.values.Add( value );
        }

        public object GetValue()
        {
            return this.values;
        }

        public void Init()
        {
            this.values = new ArrayList();
        }

        public void Merge( IAggregateFunction aggregateFunction )
        {
            // The cast throws if an aggregate of another type is passed in.
            AllValuesAggregateFunction function = (AllValuesAggregateFunction)aggregateFunction;

            values.AddRange( function.values );
        }
    }
}
