// Stand-in for Telerik.Reporting (Telerik Reporting, not served by any registry): the report, its sections and items,
// tables, groups, data sources and parameters that the designer code of the reports builds. Plain property bags; the
// report engine that would render them is not part of the stand-in.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Telerik.Reporting.Drawing;

namespace Telerik.Reporting
{
    /// <summary>
    /// A list that can take several items at once.
    /// </summary>
    public class ReportCollection<T> : Collection<T>
    {
        public void AddRange(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }
    }

    /// <summary>
    /// The items inside a report, section, panel or table; each added item gets its parent.
    /// </summary>
    public class ReportItemCollection : ReportCollection<ReportItemBase>
    {
        private readonly ReportItemBase owner;

        public ReportItemCollection(ReportItemBase owner)
        {
            this.owner = owner;
        }

        public ReportItemBase this[string name] => this.FirstOrDefault(i => i.Name == name);

        protected override void InsertItem(int index, ReportItemBase item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }

        /// <summary>
        /// The items with the given name, searched in this list and, when recursive, in the items below.
        /// </summary>
        public ReportItemBase[] Find(string name, bool recursive)
        {
            var found = new List<ReportItemBase>();
            foreach (ReportItemBase item in this)
            {
                if (item.Name == name)
                {
                    found.Add(item);
                }

                if (recursive)
                {
                    found.AddRange(item.Items.Find(name, true));
                }
            }

            return found.ToArray();
        }
    }

    public class Binding
    {
        public Binding(string propertyPath, string expression)
        {
            PropertyPath = propertyPath;
            Expression = expression;
        }

        public string PropertyPath { get; set; }

        public string Expression { get; set; }
    }

    public enum FilterOperator
    {
        Equal,
        NotEqual,
        GreaterThan,
        GreaterOrEqual,
        LessThan,
        LessOrEqual,
        In,
        NotIn,
        Like
    }

    public class Filter
    {
        public Filter(string expression, FilterOperator @operator, string value)
        {
            Expression = expression;
            Operator = @operator;
            Value = value;
        }

        public string Expression { get; set; }

        public FilterOperator Operator { get; set; }

        public string Value { get; set; }
    }

    public class FilterCollection : ReportCollection<Filter>
    {
    }

    public enum SortDirection
    {
        Asc,
        Desc
    }

    public class Sorting
    {
        public Sorting(string expression, SortDirection direction)
        {
            Expression = expression;
            Direction = direction;
        }

        public string Expression { get; set; }

        public SortDirection Direction { get; set; }
    }

    public class SortingCollection : ReportCollection<Sorting>
    {
    }

    public class Grouping
    {
        public Grouping(string expression)
        {
            Expression = expression;
        }

        public string Expression { get; set; }
    }

    public class GroupingCollection : ReportCollection<Grouping>
    {
    }

    /// <summary>
    /// The base of everything placed in a report.
    /// </summary>
    public abstract class ReportItemBase
    {
        protected ReportItemBase()
        {
            Items = new ReportItemCollection(this);
        }

        public string Name { get; set; }

        public ReportItemBase Parent { get; internal set; }

        public ReportItemCollection Items { get; }

        public Style Style { get; } = new Style();

        public string StyleName { get; set; }

        public bool Visible { get; set; } = true;

        public ReportCollection<Binding> Bindings { get; } = new ReportCollection<Binding>();

        public ReportCollection<FormattingRule> ConditionalFormatting { get; } = new ReportCollection<FormattingRule>();

        /// <summary>
        /// The report the item lies in.
        /// </summary>
        public Report Report
        {
            get
            {
                ReportItemBase item = this;
                while (item != null && !(item is Report))
                {
                    item = item.Parent;
                }

                return (Report)item;
            }
        }
    }

    /// <summary>
    /// An item with a place and a size.
    /// </summary>
    public abstract class ReportItem : ReportItemBase
    {
        public PointU Location { get; set; }

        public SizeU Size { get; set; }

        public Unit Width { get => Size.Width; set => Size = new SizeU(value, Size.Height); }

        public Unit Height { get => Size.Height; set => Size = new SizeU(Size.Width, value); }

        public Unit Left { get => Location.X; set => Location = new PointU(value, Location.Y); }

        public Unit Top { get => Location.Y; set => Location = new PointU(Location.X, value); }

        public bool CanGrow { get; set; } = true;

        public bool CanShrink { get; set; }

        public bool? KeepTogether { get; set; }
    }

    public abstract class TextItemBase : ReportItem
    {
        public string Value { get; set; }

        public string Format { get; set; }

        public bool TextWrap { get; set; } = true;

        public bool Multiline { get; set; }
    }

    public class TextBox : TextItemBase
    {
    }

    public class HtmlTextBox : TextItemBase
    {
    }

    public class CheckBox : TextItemBase
    {
        public string Text { get; set; }
    }

    public class Panel : ReportItem
    {
    }

    public enum PageBreak
    {
        None,
        Before,
        After,
        BeforeAndAfter
    }

    /// <summary>
    /// A band of the report.
    /// </summary>
    public abstract class SectionBase : ReportItemBase
    {
        public Unit Height { get; set; }

        public PageBreak PageBreak { get; set; }

        public bool? KeepTogether { get; set; }

        public bool PrintOnFirstPage { get; set; } = true;

        public bool PrintOnLastPage { get; set; } = true;
    }

    public class DetailSection : SectionBase
    {
    }

    public class PageHeaderSection : SectionBase
    {
    }

    public class PageFooterSection : SectionBase
    {
    }

    public class ReportHeaderSection : SectionBase
    {
    }

    public class ReportFooterSection : SectionBase
    {
    }

    public class GroupHeaderSection : SectionBase
    {
        public bool PrintOnEveryPage { get; set; }
    }

    public class GroupFooterSection : SectionBase
    {
    }

    /// <summary>
    /// A report group: the rows with equal grouping values, framed by a header and a footer.
    /// </summary>
    public class Group
    {
        public string Name { get; set; }

        public GroupHeaderSection GroupHeader { get; set; }

        public GroupFooterSection GroupFooter { get; set; }

        public GroupingCollection Groupings { get; } = new GroupingCollection();

        public SortingCollection Sortings { get; } = new SortingCollection();

        public FilterCollection Filters { get; } = new FilterCollection();
    }

    public class GroupCollection : ReportCollection<Group>
    {
    }

    public class TableBodyColumn
    {
        public TableBodyColumn(Unit width)
        {
            Width = width;
        }

        public Unit Width { get; set; }
    }

    public class TableBodyRow
    {
        public TableBodyRow(Unit height)
        {
            Height = height;
        }

        public Unit Height { get; set; }
    }

    /// <summary>
    /// The cells of a table, each holding a report item.
    /// </summary>
    public class TableBody
    {
        private readonly Dictionary<Tuple<int, int>, ReportItem> cells = new Dictionary<Tuple<int, int>, ReportItem>();

        public ReportCollection<TableBodyColumn> Columns { get; } = new ReportCollection<TableBodyColumn>();

        public ReportCollection<TableBodyRow> Rows { get; } = new ReportCollection<TableBodyRow>();

        public void SetCellContent(int rowIndex, int columnIndex, ReportItem item)
        {
            cells[Tuple.Create(rowIndex, columnIndex)] = item;
        }

        public ReportItem GetCellContent(int rowIndex, int columnIndex)
        {
            cells.TryGetValue(Tuple.Create(rowIndex, columnIndex), out ReportItem item);
            return item;
        }
    }

    /// <summary>
    /// A row or column group of a table, with the item that heads it.
    /// </summary>
    public class TableGroup
    {
        public string Name { get; set; }

        public ReportItem ReportItem { get; set; }

        public TableGroupCollection ChildGroups { get; } = new TableGroupCollection();

        public GroupingCollection Groupings { get; } = new GroupingCollection();

        /// <summary>
        /// The same list as Groupings, under its older name.
        /// </summary>
        public GroupingCollection Grouping => Groupings;

        public SortingCollection Sortings { get; } = new SortingCollection();

        public FilterCollection Filters { get; } = new FilterCollection();
    }

    public class TableGroupCollection : ReportCollection<TableGroup>
    {
    }

    public class Table : ReportItem
    {
        public TableBody Body { get; } = new TableBody();

        public TableGroupCollection ColumnGroups { get; } = new TableGroupCollection();

        public TableGroupCollection RowGroups { get; } = new TableGroupCollection();

        public object DataSource { get; set; }

        public bool ColumnHeadersPrintOnEveryPage { get; set; }

        public FilterCollection Filters { get; } = new FilterCollection();

        public SortingCollection Sortings { get; } = new SortingCollection();

        public string NoDataMessage { get; set; }
    }

    public class ObjectDataSourceParameter
    {
        public ObjectDataSourceParameter(string name, Type type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }

        public string Name { get; set; }

        public Type Type { get; set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// Data got by calling DataMember on DataSource (a type, or an object) with Parameters.
    /// </summary>
    public class ObjectDataSource
    {
        public string Name { get; set; }

        public object DataSource { get; set; }

        public string DataMember { get; set; }

        public ReportCollection<ObjectDataSourceParameter> Parameters { get; } = new ReportCollection<ObjectDataSourceParameter>();
    }

    public enum ReportParameterType
    {
        String,
        Integer,
        Float,
        DateTime,
        Boolean
    }

    public class AvailableValues
    {
        public object DataSource { get; set; }

        public string ValueMember { get; set; }

        public string DisplayMember { get; set; }

        public SortingCollection Sortings { get; } = new SortingCollection();

        public FilterCollection Filters { get; } = new FilterCollection();
    }

    public class ReportParameter
    {
        public ReportParameter()
        {
        }

        public ReportParameter(string name, ReportParameterType type, object value)
        {
            Name = name;
            Type = type;
            Value = value;
        }

        public string Name { get; set; }

        public string Text { get; set; }

        public ReportParameterType Type { get; set; }

        public object Value { get; set; }

        public bool MultiValue { get; set; }

        public bool Visible { get; set; }

        public bool AutoRefresh { get; set; }

        public bool AllowNull { get; set; }

        public AvailableValues AvailableValues { get; } = new AvailableValues();
    }

    public class ReportParameterCollection : ReportCollection<ReportParameter>
    {
        public ReportParameter this[string name] => this.FirstOrDefault(p => p.Name == name);
    }

    public class PageSettings
    {
        public MarginsU Margins { get; set; } = new MarginsU();

        public System.Drawing.Printing.PaperKind PaperKind { get; set; }

        public bool Landscape { get; set; }

        public bool ContinuousPaper { get; set; }

        public BorderWidth BorderWidth { get; } = new BorderWidth();

        public BorderStyle BorderStyle { get; } = new BorderStyle();

        public BorderColor BorderColor { get; } = new BorderColor();
    }

    /// <summary>
    /// A report: its sections, data source, parameters, groups and style sheet. The designer code brackets its
    /// initialization with ISupportInitialize, which has nothing to do here.
    /// </summary>
    public class Report : ReportItemBase, System.ComponentModel.ISupportInitialize
    {
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public object DataSource { get; set; }

        public FilterCollection Filters { get; } = new FilterCollection();

        public SortingCollection Sortings { get; } = new SortingCollection();

        public GroupCollection Groups { get; } = new GroupCollection();

        public ReportParameterCollection ReportParameters { get; } = new ReportParameterCollection();

        public PageSettings PageSettings { get; } = new PageSettings();

        public StyleRuleCollection StyleSheet { get; } = new StyleRuleCollection();

        public Unit Width { get; set; }

        public UnitType UnitOfMeasure { get; set; }

        public CultureInfo Culture { get; set; }

        public string DocumentName { get; set; }
    }
}
