// Stand-in for the simple controls of Telerik UI for WPF (Telerik.Windows.Controls, not served by any registry): each
// derives from the nearest WPF control and adds the members the code uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// This adds nothing to WPF's Button, and RadToggleButton and RadComboBox below likewise add
    /// nothing to their WPF bases. The Telerik controls of these names carry extra members, such as
    /// the combo box's filtering and multiple selection.
    /// </summary>
    public class RadButton : Button
    {
    }

    public class RadToggleButton : ToggleButton
    {
    }

    public class RadMenu : Menu
    {
        protected override DependencyObject GetContainerForItemOverride() => new RadMenuItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is MenuItem;
    }

    public class RadMenuItem : MenuItem
    {
        protected override DependencyObject GetContainerForItemOverride() => new RadMenuItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is MenuItem;
    }

    public class RadComboBox : ComboBox
    {
    }

    /// <summary>
    /// A tree whose item containers are RadTreeViewItems.
    /// </summary>
    public class RadTreeView : TreeView
    {
        /// <summary>
        /// The selected item, settable and two-way bindable (WPF's TreeView.SelectedItem is read-only).
        /// </summary>
        public static new readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register(
            nameof(SelectedItem), typeof(object), typeof(RadTreeView),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((RadTreeView)d).Select(e.NewValue)));

        public RadTreeView()
        {
            SelectedItemChanged += (s, e) => SetCurrentValue(SelectedItemProperty, base.SelectedItem);
        }

        public new object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        private void Select(object item)
        {
            if (Equals(base.SelectedItem, item))
            {
                return;
            }

            if (item == null)
            {
                if (ContainerOf(this, base.SelectedItem) is TreeViewItem selected)
                {
                    selected.IsSelected = false;
                }
            }
            else if (ContainerOf(this, item) is TreeViewItem container)
            {
                container.IsSelected = true;
            }
        }

        /// <summary>
        /// The container of the item at any depth among the generated containers, or null.
        /// </summary>
        private static TreeViewItem ContainerOf(ItemsControl parent, object item)
        {
            if (parent.ItemContainerGenerator.ContainerFromItem(item) is TreeViewItem container)
            {
                return container;
            }

            foreach (object child in parent.Items)
            {
                if (parent.ItemContainerGenerator.ContainerFromItem(child) is TreeViewItem childContainer
                    && ContainerOf(childContainer, item) is TreeViewItem found)
                {
                    return found;
                }
            }

            return null;
        }

        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is RadTreeViewItem;
    }

    /// <summary>
    /// Where a dragged item lands relative to the item under it.
    /// </summary>
    public enum DropPosition
    {
        Before,
        Inside,
        After
    }

    public class RadTreeViewItem : TreeViewItem
    {
        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is RadTreeViewItem;
    }

    public class Label : System.Windows.Controls.Label
    {
    }

    /// <summary>
    /// A tab host for docked panes; the stand-in shows its content.
    /// </summary>
    public class RadDocking : ContentControl
    {
    }

    public class ParseDateTimeEventArgs : EventArgs
    {
        public ParseDateTimeEventArgs(string textToParse)
        {
            TextToParse = textToParse;
        }

        public string TextToParse { get; }

        public DateTime? Result { get; set; }

        public bool IsParsingSuccessful { get; set; }
    }

    /// <summary>
    /// A date picker whose text is parsed in Culture; text the culture cannot read goes to ParseDateTimeValue.
    /// </summary>
    public class RadDateTimePicker : DatePicker
    {
        private CultureInfo culture;

        /// <summary>
        /// Being a WPF DatePicker, this stub edits dates only, while Telerik's RadDateTimePicker
        /// also edits a time. ParseDateTimeValue is raised here only for text the DatePicker
        /// rejects, whereas Telerik raises it whenever the input text is parsed.
        /// </summary>
        public RadDateTimePicker()
        {
            DateValidationError += OnDateValidationError;
        }

        public event EventHandler<ParseDateTimeEventArgs> ParseDateTimeValue;

        public CultureInfo Culture
        {
            get => culture;
            set
            {
                culture = value;
                Language = System.Windows.Markup.XmlLanguage.GetLanguage(value?.IetfLanguageTag ?? string.Empty);
            }
        }

        private void OnDateValidationError(object sender, DatePickerDateValidationErrorEventArgs e)
        {
            var args = new ParseDateTimeEventArgs(e.Text ?? string.Empty);
            ParseDateTimeValue?.Invoke(this, args);
            if (args.IsParsingSuccessful)
            {
                SelectedDate = args.Result;
                e.ThrowException = false;
            }
        }
    }

    public class RadDatePicker : RadDateTimePicker
    {
    }

    /// <summary>
    /// A text box whose Value follows its text, read and shown in Culture with Mask.
    /// </summary>
    public abstract class RadMaskedInputBase : TextBox
    {
        private bool updating;

        protected RadMaskedInputBase()
        {
            TextChanged += (s, e) =>
            {
                if (!updating)
                {
                    updating = true;
                    UpdateValueFromText();
                    updating = false;
                }
            };
        }

        public event EventHandler ValueChanged;

        /// <summary>
        /// Typing is never restricted by Mask, and only the numeric input reads it, as a .NET
        /// format string. Telerik's masked inputs, by contrast, shape and restrict what can be
        /// typed by the mask.
        /// </summary>
        public string Mask { get; set; }

        public CultureInfo Culture { get; set; } = CultureInfo.CurrentCulture;

        protected abstract void UpdateValueFromText();

        protected void ShowValue(string text)
        {
            if (!updating)
            {
                updating = true;
                Text = text;
                updating = false;
            }

            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RadMaskedTextInput : RadMaskedInputBase
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(string), typeof(RadMaskedTextInput),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((RadMaskedTextInput)d).ShowValue((string)e.NewValue)));

        public string Value
        {
            get => (string)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        protected override void UpdateValueFromText()
        {
            Value = Text;
        }
    }

    public class RadMaskedNumericInput : RadMaskedInputBase
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(double?), typeof(RadMaskedNumericInput),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((RadMaskedNumericInput)d).OnValueChanged((double?)e.NewValue)));

        public double? Value
        {
            get => (double?)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        private void OnValueChanged(double? value)
        {
            string format = string.IsNullOrEmpty(Mask) ? "N2" : Mask;
            if (format.StartsWith("D", StringComparison.OrdinalIgnoreCase))
            {
                format = "F0";
            }

            ShowValue(value?.ToString(format, Culture));
        }

        protected override void UpdateValueFromText()
        {
            if (string.IsNullOrWhiteSpace(Text))
            {
                Value = null;
            }
            else if (double.TryParse(Text, NumberStyles.Number, Culture, out double value))
            {
                Value = value;
            }
        }
    }

    public enum ShowPasswordButtonVisibilityMode
    {
        Never,
        OnHover,
        Always
    }

    /// <summary>
    /// A password box (WPF's PasswordBox is sealed, so this control hosts one).
    /// </summary>
    public class RadPasswordBox : ContentControl
    {
        public static readonly RoutedEvent PasswordChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(PasswordChanged), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadPasswordBox));

        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register(
            nameof(Password), typeof(string), typeof(RadPasswordBox),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((RadPasswordBox)d).OnPasswordChanged((string)e.NewValue)));

        private readonly PasswordBox box = new PasswordBox();

        public RadPasswordBox()
        {
            Content = box;
            box.PasswordChanged += (s, e) =>
            {
                SetCurrentValue(PasswordProperty, box.Password);
                RaiseEvent(new RoutedEventArgs(PasswordChangedEvent, this));
            };
        }

        public event RoutedEventHandler PasswordChanged
        {
            add => AddHandler(PasswordChangedEvent, value);
            remove => RemoveHandler(PasswordChangedEvent, value);
        }

        public string Password
        {
            get => (string)GetValue(PasswordProperty);
            set => SetValue(PasswordProperty, value);
        }

        public System.Security.SecureString SecurePassword => box.SecurePassword;

        /// <summary>
        /// This is only stored, and the stub shows no reveal button, unlike Telerik's
        /// RadPasswordBox, which shows a button to reveal the password according to this mode.
        /// </summary>
        public ShowPasswordButtonVisibilityMode ShowPasswordButtonVisibility { get; set; }

        public new bool Focus() => box.Focus();

        private void OnPasswordChanged(string password)
        {
            if (box.Password != (password ?? string.Empty))
            {
                box.Password = password ?? string.Empty;
            }
        }
    }

    public enum TextSearchMode
    {
        StartsWith,
        Contains,
        StartsWithCaseSensitive,
        ContainsCaseSensitive
    }

    /// <summary>
    /// Decides which items of an autocomplete box match the typed text.
    /// </summary>
    public class FilteringBehavior
    {
        public virtual IEnumerable<object> FindMatchingItems(string searchText, IList items, IEnumerable<object> escapedItems, string textSearchPath, TextSearchMode textSearchMode)
        {
            bool caseSensitive = textSearchMode == TextSearchMode.StartsWithCaseSensitive || textSearchMode == TextSearchMode.ContainsCaseSensitive;
            bool contains = textSearchMode == TextSearchMode.Contains || textSearchMode == TextSearchMode.ContainsCaseSensitive;
            StringComparison comparison = caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return items.OfType<object>()
                .Where(item => !escapedItems.Contains(item))
                .Where(item =>
                {
                    string text = (string.IsNullOrEmpty(textSearchPath) ? item : item.GetType().GetProperty(textSearchPath)?.GetValue(item))?.ToString() ?? string.Empty;
                    return contains ? text.IndexOf(searchText ?? string.Empty, comparison) >= 0 : text.StartsWith(searchText ?? string.Empty, comparison);
                })
                .ToList();
        }
    }

    /// <summary>
    /// A combo box whose typed text filters its items through FilteringBehavior.
    /// </summary>
    public class RadAutoCompleteBox : ComboBox
    {
        public RadAutoCompleteBox()
        {
            IsEditable = true;
            IsTextSearchEnabled = false;
        }

        /// <summary>
        /// The stub never calls FilteringBehavior, and typed text filters no items. Telerik's
        /// RadAutoCompleteBox runs its FilteringBehavior on the typed text to fill its drop-down
        /// with the matches.
        /// </summary>
        public FilteringBehavior FilteringBehavior { get; set; } = new FilteringBehavior();

        public TextSearchMode TextSearchMode { get; set; } = TextSearchMode.StartsWith;

        public string TextSearchPath { get; set; }

        public string SearchText
        {
            get => Text;
            set => Text = value;
        }
    }

    /// <summary>
    /// Pages through a source: page size, page index and item count take bindings; the stand-in draws no page buttons.
    /// </summary>
    public class RadDataPager : Control
    {
        public static readonly DependencyProperty PageSizeProperty = DependencyProperty.Register(nameof(PageSize), typeof(int), typeof(RadDataPager));

        public static readonly DependencyProperty PageIndexProperty = DependencyProperty.Register(
            nameof(PageIndex), typeof(int), typeof(RadDataPager), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty ItemCountProperty = DependencyProperty.Register(nameof(ItemCount), typeof(int), typeof(RadDataPager));

        /// <summary>
        /// Source is only stored: changing PageIndex or PageSize pages nothing here, whereas
        /// Telerik's RadDataPager wraps its source in a paged view that shows one page at a time.
        /// </summary>
        public IEnumerable Source { get; set; }

        public int PageSize
        {
            get => (int)GetValue(PageSizeProperty);
            set => SetValue(PageSizeProperty, value);
        }

        public int PageIndex
        {
            get => (int)GetValue(PageIndexProperty);
            set => SetValue(PageIndexProperty, value);
        }

        public int ItemCount
        {
            get => (int)GetValue(ItemCountProperty);
            set => SetValue(ItemCountProperty, value);
        }
    }
}
