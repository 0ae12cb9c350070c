// Stand-in for Telerik.Reporting.Expressions (not served by any registry): the contract of a user aggregate function
// and the attribute that names it for report expressions.
using System;

namespace Telerik.Reporting.Expressions
{
    public interface IAggregateFunction
    {
        void Init();

        void Accumulate(object[] values);

        void Merge(IAggregateFunction aggregateFunction);

        object GetValue();
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AggregateFunctionAttribute : Attribute
    {
        public string Name { get; set; }

        public string Description { get; set; }
    }
}
