// Stand-in for Telerik.Reporting.Drawing (Telerik Reporting, not served by any registry): the units, sizes, styles and
// style rules the designer code of the reports sets. Plain values and property bags.
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Telerik.Reporting.Drawing
{
    public enum UnitType
    {
        Pixel,
        Point,
        Inch,
        Mm,
        Cm
    }

    /// <summary>
    /// A length with its unit.
    /// </summary>
    public struct Unit
    {
        private static readonly Dictionary<UnitType, double> PointsPerUnit = new Dictionary<UnitType, double>
        {
            { UnitType.Pixel, 0.75 }, { UnitType.Point, 1 }, { UnitType.Inch, 72 }, { UnitType.Mm, 72 / 25.4 }, { UnitType.Cm, 72 / 2.54 }
        };

        public Unit(double value, UnitType type)
        {
            Value = value;
            Type = type;
        }

        public double Value { get; }

        public UnitType Type { get; }

        public static Unit Zero => new Unit(0, UnitType.Pixel);

        public static Unit Cm(double value) => new Unit(value, UnitType.Cm);

        public static Unit Mm(double value) => new Unit(value, UnitType.Mm);

        public static Unit Point(double value) => new Unit(value, UnitType.Point);

        public static Unit Pixel(double value) => new Unit(value, UnitType.Pixel);

        public static Unit Inch(double value) => new Unit(value, UnitType.Inch);

        /// <summary>
        /// The length in the given unit.
        /// </summary>
        public Unit ToUnit(UnitType type) => new Unit(Value * PointsPerUnit[Type] / PointsPerUnit[type], type);

        public static Unit operator +(Unit a, Unit b) => new Unit(a.Value + b.ToUnit(a.Type).Value, a.Type);

        public static Unit operator -(Unit a, Unit b) => new Unit(a.Value - b.ToUnit(a.Type).Value, a.Type);

        public override string ToString() => Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + Type.ToString().ToLowerInvariant();
    }

    public struct SizeU
    {
        public SizeU(Unit width, Unit height)
        {
            Width = width;
            Height = height;
        }

        public Unit Width { get; set; }

        public Unit Height { get; set; }
    }

    public struct PointU
    {
        public PointU(Unit x, Unit y)
        {
            X = x;
            Y = y;
        }

        public Unit X { get; set; }

        public Unit Y { get; set; }
    }

    public class MarginsU
    {
        public MarginsU()
        {
        }

        public MarginsU(Unit left, Unit right, Unit top, Unit bottom)
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

        public Unit Left { get; set; }

        public Unit Right { get; set; }

        public Unit Top { get; set; }

        public Unit Bottom { get; set; }
    }

    public enum HorizontalAlign
    {
        Left,
        Center,
        Right,
        Justify
    }

    public enum VerticalAlign
    {
        Top,
        Middle,
        Bottom
    }

    public enum BorderType
    {
        None,
        Solid,
        Dashed,
        Dotted,
        Double,
        Groove
    }

    /// <summary>
    /// One value for each side of a box, with Default for the sides not set.
    /// </summary>
    public class SideValues<T>
    {
        private T left;
        private T right;
        private T top;
        private T bottom;
        private bool leftSet;
        private bool rightSet;
        private bool topSet;
        private bool bottomSet;

        public T Default { get; set; }

        public T Left { get => leftSet ? left : Default; set { left = value; leftSet = true; } }

        public T Right { get => rightSet ? right : Default; set { right = value; rightSet = true; } }

        public T Top { get => topSet ? top : Default; set { top = value; topSet = true; } }

        public T Bottom { get => bottomSet ? bottom : Default; set { bottom = value; bottomSet = true; } }
    }

    public class BorderWidth : SideValues<Unit>
    {
    }

    public class BorderStyle : SideValues<BorderType>
    {
    }

    public class BorderColor : SideValues<System.Drawing.Color>
    {
    }

    public class Padding : SideValues<Unit>
    {
    }

    public class Font
    {
        public string Name { get; set; }

        public Unit Size { get; set; }

        public bool Bold { get; set; }

        public bool Italic { get; set; }

        public bool Underline { get; set; }
    }

    /// <summary>
    /// The look of a report item.
    /// </summary>
    public class Style
    {
        public HorizontalAlign? TextAlign { get; set; }

        public VerticalAlign? VerticalAlign { get; set; }

        public BorderWidth BorderWidth { get; } = new BorderWidth();

        public BorderStyle BorderStyle { get; } = new BorderStyle();

        public BorderColor BorderColor { get; } = new BorderColor();

        public Padding Padding { get; } = new Padding();

        public Font Font { get; } = new Font();

        public System.Drawing.Color Color { get; set; }

        public System.Drawing.Color BackgroundColor { get; set; }

        public System.Drawing.Color LineColor { get; set; }

        public Unit LineWidth { get; set; }

        public bool Visible { get; set; } = true;
    }

    public interface ISelector
    {
    }

    /// <summary>
    /// Selects the report items of a type.
    /// </summary>
    public class TypeSelector : ISelector
    {
        public TypeSelector(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }

    /// <summary>
    /// Selects the report items of a type that carry a style name.
    /// </summary>
    public class StyleSelector : ISelector
    {
        public StyleSelector(Type type, string styleName)
        {
            Type = type;
            StyleName = styleName;
        }

        public StyleSelector(string styleName)
            : this(typeof(ReportItemBase), styleName)
        {
        }

        public Type Type { get; }

        public string StyleName { get; }
    }

    /// <summary>
    /// Selects the items matched by the last selector that lie inside the items matched by the ones before.
    /// </summary>
    public class DescendantSelector : ISelector
    {
        public SelectorCollection Selectors { get; } = new SelectorCollection();
    }

    public class SelectorCollection : Collection<ISelector>
    {
        public void AddRange(IEnumerable<ISelector> selectors)
        {
            foreach (ISelector selector in selectors)
            {
                Add(selector);
            }
        }
    }

    public class StyleRule
    {
        public Style Style { get; } = new Style();

        public SelectorCollection Selectors { get; } = new SelectorCollection();
    }

    public class StyleRuleCollection : Collection<StyleRule>
    {
        public void AddRange(IEnumerable<StyleRule> rules)
        {
            foreach (StyleRule rule in rules)
            {
                Add(rule);
            }
        }
    }

    /// <summary>
    /// A style applied where all filters hold.
    /// </summary>
    public class FormattingRule
    {
        public FilterCollection Filters { get; } = new FilterCollection();

        public Style Style { get; } = new Style();
    }
}
