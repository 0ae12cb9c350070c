// Stand-in for Telerik.Windows.Data (Telerik UI for WPF, not served by any registry): the sort, filter and group
// descriptors a grid applies to its items, the groups it forms, and the aggregate function base.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace Telerik.Windows.Data
{
    public interface ISortDescriptor
    {
        ListSortDirection SortDirection { get; set; }
    }

    /// <summary>
    /// Sorts by the property Member.
    /// </summary>
    public class SortDescriptor : ISortDescriptor
    {
        public string Member { get; set; }

        public ListSortDirection SortDirection { get; set; }
    }

    public enum FilterOperator
    {
        IsLessThan,
        IsLessThanOrEqualTo,
        IsEqualTo,
        IsNotEqualTo,
        IsGreaterThanOrEqualTo,
        IsGreaterThan,
        StartsWith,
        EndsWith,
        Contains,
        DoesNotContain,
        IsNull,
        IsNotNull
    }

    public interface IFilterDescriptor
    {
        bool SatisfiesFilter(object item);
    }

    /// <summary>
    /// Keeps the items whose property Member compares to Value by Operator.
    /// </summary>
    public class FilterDescriptor : IFilterDescriptor
    {
        public FilterDescriptor()
        {
        }

        public FilterDescriptor(string member, FilterOperator filterOperator, object filterValue)
        {
            Member = member;
            Operator = filterOperator;
            Value = filterValue;
        }

        public string Member { get; set; }

        public FilterOperator Operator { get; set; }

        public object Value { get; set; }

        public bool IsCaseSensitive { get; set; }

        public bool SatisfiesFilter(object item)
        {
            object value = item == null ? null : item.GetType().GetProperty(Member)?.GetValue(item);
            switch (Operator)
            {
                case FilterOperator.IsNull:
                    return value == null;
                case FilterOperator.IsNotNull:
                    return value != null;
                case FilterOperator.StartsWith:
                case FilterOperator.EndsWith:
                case FilterOperator.Contains:
                case FilterOperator.DoesNotContain:
                    StringComparison comparison = IsCaseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
                    string text = value?.ToString() ?? string.Empty;
                    string part = Value?.ToString() ?? string.Empty;
                    return Operator == FilterOperator.StartsWith ? text.StartsWith(part, comparison)
                        : Operator == FilterOperator.EndsWith ? text.EndsWith(part, comparison)
                        : (text.IndexOf(part, comparison) >= 0) == (Operator == FilterOperator.Contains);
            }

            int? order = Compare(value, Value);
            switch (Operator)
            {
                case FilterOperator.IsEqualTo:
                    return order == 0;
                case FilterOperator.IsNotEqualTo:
                    return order != 0;
                case FilterOperator.IsLessThan:
                    return order < 0;
                case FilterOperator.IsLessThanOrEqualTo:
                    return order <= 0;
                case FilterOperator.IsGreaterThan:
                    return order > 0;
                default:
                    return order >= 0;
            }
        }

        private int? Compare(object value, object filterValue)
        {
            if (value == null || filterValue == null)
            {
                return value == filterValue ? 0 : (int?)null;
            }

            if (value.GetType() != filterValue.GetType() && filterValue is IConvertible)
            {
                Type type = Nullable.GetUnderlyingType(value.GetType()) ?? value.GetType();
                try
                {
                    filterValue = Convert.ChangeType(filterValue, type, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
                {
                    return null;
                }
            }

            if (value is string text && !IsCaseSensitive)
            {
                return string.Compare(text, (string)filterValue, StringComparison.OrdinalIgnoreCase);
            }

            return value is IComparable comparable ? comparable.CompareTo(filterValue) : (value.Equals(filterValue) ? 0 : (int?)null);
        }
    }

    public class FilterDescriptorCollection : ObservableCollection<IFilterDescriptor>
    {
    }

    public class SortDescriptorCollection : ObservableCollection<ISortDescriptor>
    {
    }

    /// <summary>
    /// Forms groups of items; Key gives the group an item belongs to.
    /// </summary>
    public abstract class GroupDescriptorBase
    {
        public object DisplayContent { get; set; }

        public ListSortDirection? SortDirection { get; set; }

        public abstract object GetGroupKey(object item);
    }

    /// <summary>
    /// Groups by the property Member.
    /// </summary>
    public class GroupDescriptor : GroupDescriptorBase
    {
        public string Member { get; set; }

        public override object GetGroupKey(object item) => item?.GetType().GetProperty(Member)?.GetValue(item);
    }

    /// <summary>
    /// Groups by the key GroupingExpression gives for an item.
    /// </summary>
    public class GroupDescriptor<TElement, TKey, TSortingKey> : GroupDescriptorBase
    {
        public Expression<Func<TElement, TKey>> GroupingExpression { get; set; }

        public Expression<Func<IGrouping<TKey, TElement>, TSortingKey>> GroupSortingExpression { get; set; }

        public override object GetGroupKey(object item) => item is TElement element && GroupingExpression != null ? (object)GroupingExpression.Compile()(element) : null;
    }

    public class GroupDescriptorCollection : ObservableCollection<GroupDescriptorBase>
    {
    }

    public interface IGroup
    {
        object Key { get; }

        IEnumerable Items { get; }

        int ItemCount { get; }

        bool HasSubgroups { get; }

        IGroup ParentGroup { get; }
    }

    /// <summary>
    /// A group of items with equal key.
    /// </summary>
    public class Group : IGroup
    {
        public Group(object key, IEnumerable items, IGroup parentGroup = null)
        {
            Key = key;
            Items = items;
            ParentGroup = parentGroup;
        }

        public object Key { get; }

        public IEnumerable Items { get; }

        public int ItemCount => Items.Cast<object>().Count();

        public bool HasSubgroups => Items.OfType<IGroup>().Any();

        public IGroup ParentGroup { get; }
    }

    public abstract class AggregateFunction
    {
        public string FunctionName { get; set; }

        public string Caption { get; set; }

        public string ResultFormatString { get; set; }

        /// <summary>
        /// The function's value over the items.
        /// </summary>
        public abstract object Calculate(IEnumerable items);
    }

    /// <summary>
    /// An aggregate computed over the items of a group by AggregationExpression.
    /// </summary>
    public class AggregateFunction<TElement, TResult> : AggregateFunction
    {
        public Expression<Func<IEnumerable<TElement>, TResult>> AggregationExpression { get; set; }

        public override object Calculate(IEnumerable items) => AggregationExpression == null ? null : (object)AggregationExpression.Compile()(items.OfType<TElement>());
    }
}
