// Stand-in for RadGridView of Telerik UI for WPF (Telerik.Windows.Controls and .GridView, not served by any registry):
// a WPF DataGrid with Telerik's columns, rows, edit/delete/insert events, sort/filter/group descriptors, keyboard
// command provider and xlsx export.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public enum GridViewEditAction
    {
        Commit,
        Cancel
    }

    /// <summary>
    /// The row container of the grid.
    /// </summary>
    public class GridViewRow : DataGridRow
    {
        /// <summary>
        /// Nothing in this stub sets IsCurrent, so it stays false unless set from outside, whereas
        /// Telerik's grid keeps it true on the row that holds the current item.
        /// </summary>
        public static readonly DependencyProperty IsCurrentProperty = DependencyProperty.Register(nameof(IsCurrent), typeof(bool), typeof(GridViewRow));

        public bool IsCurrent
        {
            get => (bool)GetValue(IsCurrentProperty);
            set => SetValue(IsCurrentProperty, value);
        }

        public GridViewDataControl GridViewDataControl => this.ParentOfType<GridViewDataControl>();
    }

    /// <summary>
    /// The element a GridViewColumn creates for a cell; it holds what CreateCellElement gives.
    /// </summary>
    public class GridViewCell : ContentControl
    {
        public GridViewColumn Column { get; internal set; }
    }

    /// <summary>
    /// The footer row of a group.
    /// </summary>
    public class GridViewGroupFooterRow : ContentControl
    {
        public IGroup Group { get; set; }
    }

    public class GridViewCellInfo
    {
        public GridViewCellInfo(object item, DataGridColumn column)
        {
            Item = item;
            Column = column;
        }

        public object Item { get; }

        public DataGridColumn Column { get; }
    }

    public class GridViewAddingNewEventArgs : EventArgs
    {
        public object NewObject { get; set; }

        public GridViewDataControl OwnerGridViewItemsControl { get; internal set; }

        public bool Cancel { get; set; }
    }

    public interface IKeyboardCommandProvider
    {
        IEnumerable<ICommand> ProvideCommandsForKey(Key key);
    }

    /// <summary>
    /// The grid commands run for a key.
    /// </summary>
    public class DefaultKeyboardCommandProvider : IKeyboardCommandProvider
    {
        public DefaultKeyboardCommandProvider(GridViewDataControl grid)
        {
            Grid = grid;
        }

        protected GridViewDataControl Grid { get; }

        /// <summary>
        /// Only six keys give commands here and every other key gives none, whereas Telerik's
        /// default provider also answers keys such as Tab, Home, End, PageUp and PageDown.
        /// </summary>
        public virtual IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            switch (key)
            {
                case Key.Return:
                    return new List<ICommand> { RadGridViewCommands.CommitEdit, RadGridViewCommands.MoveDown };
                case Key.Escape:
                    return new List<ICommand> { RadGridViewCommands.CancelRowEdit };
                case Key.F2:
                    return new List<ICommand> { RadGridViewCommands.BeginEdit };
                case Key.Down:
                    return new List<ICommand> { RadGridViewCommands.MoveDown };
                case Key.Up:
                    return new List<ICommand> { RadGridViewCommands.MoveUp };
                case Key.Delete:
                    return new List<ICommand> { RadGridViewCommands.Delete };
                default:
                    return new List<ICommand>();
            }
        }
    }
}

namespace Telerik.Windows.Controls
{
    public class GridViewRowEditEndedEventArgs : EventArgs
    {
        public GridViewEditAction EditAction { get; internal set; }

        public object EditedItem { get; internal set; }

        public object NewData => EditedItem;

        public GridViewRow Row { get; internal set; }
    }

    public class GridViewDeletedEventArgs : EventArgs
    {
        public GridViewDeletedEventArgs(IEnumerable<object> items)
        {
            Items = items;
        }

        public IEnumerable<object> Items { get; }
    }

    public class GridViewBeginningEditRoutedEventArgs : EventArgs
    {
        public GridViewRow Row { get; internal set; }

        public DataGridColumn Column { get; internal set; }

        public bool? Cancel { get; set; }
    }

    public class SelectionChangeEventArgs : EventArgs
    {
        public SelectionChangeEventArgs(IList<object> addedItems, IList<object> removedItems)
        {
            AddedItems = new ReadOnlyCollection<object>(addedItems);
            RemovedItems = new ReadOnlyCollection<object>(removedItems);
        }

        public ReadOnlyCollection<object> AddedItems { get; }

        public ReadOnlyCollection<object> RemovedItems { get; }
    }

    public enum GroupingEventAction
    {
        Place,
        Move,
        Remove,
        Sort
    }

    public class GridViewGroupingEventArgs : EventArgs
    {
        public GroupingEventAction Action { get; internal set; }

        public GroupDescriptorBase GroupDescriptor { get; internal set; }

        public int Index { get; internal set; }

        public bool Cancel { get; set; }
    }

    /// <summary>
    /// Groups by the values its column shows.
    /// </summary>
    public class ColumnGroupDescriptor : GroupDescriptorBase
    {
        public GridViewBoundColumnBase Column { get; set; }

        public override object GetGroupKey(object item) => GridViewDataControl.ReadPath(item, Column?.DataMemberBinding?.Path?.Path);
    }

    public static class RadGridViewCommands
    {
        public static RoutedUICommand MoveDown { get; } = new RoutedUICommand("MoveDown", nameof(MoveDown), typeof(RadGridViewCommands));

        public static RoutedUICommand MoveUp { get; } = new RoutedUICommand("MoveUp", nameof(MoveUp), typeof(RadGridViewCommands));

        public static RoutedUICommand BeginEdit { get; } = new RoutedUICommand("BeginEdit", nameof(BeginEdit), typeof(RadGridViewCommands));

        public static RoutedUICommand CommitEdit { get; } = new RoutedUICommand("CommitEdit", nameof(CommitEdit), typeof(RadGridViewCommands));

        public static RoutedUICommand CancelRowEdit { get; } = new RoutedUICommand("CancelRowEdit", nameof(CancelRowEdit), typeof(RadGridViewCommands));

        public static RoutedUICommand Delete { get; } = new RoutedUICommand("Delete", nameof(Delete), typeof(RadGridViewCommands));
    }

    /// <summary>
    /// A grid column; a derived column builds the cell content in CreateCellElement.
    /// </summary>
    public abstract class GridViewColumn : DataGridColumn
    {
        public DataTemplate CellTemplate { get; set; }

        /// <summary>
        /// Whether the column is shown.
        /// </summary>
        public bool IsVisible
        {
            get => Visibility == Visibility.Visible;
            set => Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public DataTemplate GroupFooterTemplate { get; set; }

        public DataTemplate FooterTemplate { get; set; }

        public virtual FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            return CellTemplate == null ? null : new ContentPresenter { Content = dataItem, ContentTemplate = CellTemplate };
        }

        public virtual FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            return CreateCellElement(cell, dataItem);
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var gridViewCell = new GridViewCell { Column = this };
            gridViewCell.Content = CreateCellElement(gridViewCell, dataItem);

            // Telerik hands a cell that sits in the grid: a cell left empty asks again once it is loaded there.
            gridViewCell.Loaded += (s, e) => gridViewCell.Content = gridViewCell.Content ?? CreateCellElement(gridViewCell, dataItem);
            return gridViewCell;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            var gridViewCell = new GridViewCell { Column = this };
            gridViewCell.Content = CreateCellEditElement(gridViewCell, dataItem);
            gridViewCell.Loaded += (s, e) => gridViewCell.Content = gridViewCell.Content ?? CreateCellEditElement(gridViewCell, dataItem);
            return gridViewCell;
        }
    }

    public abstract class GridViewBoundColumnBase : GridViewColumn
    {
        public Binding DataMemberBinding { get; set; }

        public string DataFormatString { get; set; }
    }

    /// <summary>
    /// A column that shows, and edits in a text box, the value DataMemberBinding reads.
    /// </summary>
    public class GridViewDataColumn : GridViewBoundColumnBase
    {
        public override FrameworkElement CreateCellElement(GridViewCell cell, object dataItem)
        {
            if (CellTemplate != null || DataMemberBinding == null)
            {
                return base.CreateCellElement(cell, dataItem);
            }

            var text = new TextBlock();
            text.SetBinding(TextBlock.TextProperty, CopyBinding(BindingMode.OneWay));
            return text;
        }

        public override FrameworkElement CreateCellEditElement(GridViewCell cell, object dataItem)
        {
            if (IsReadOnly || DataMemberBinding == null)
            {
                return CreateCellElement(cell, dataItem);
            }

            // The editor here is always a TextBox, whereas Telerik's data column picks its editor
            // by the bound type, such as a check box for a bool.
            var box = new TextBox();
            box.SetBinding(TextBox.TextProperty, CopyBinding(BindingMode.TwoWay));
            return box;
        }

        private Binding CopyBinding(BindingMode mode)
        {
            return new Binding
            {
                Path = DataMemberBinding.Path,
                Converter = DataMemberBinding.Converter,
                ConverterParameter = DataMemberBinding.ConverterParameter,
                StringFormat = DataFormatString ?? DataMemberBinding.StringFormat,
                Mode = mode
            };
        }
    }

    public class GridViewDocumentExportOptions
    {
        public bool ShowColumnHeaders { get; set; } = true;

        public bool ShowColumnFooters { get; set; }

        public bool ShowGroupFooters { get; set; }

        public bool ShowGroupHeaderRowAggregates { get; set; }

        public List<DataGridColumn> ExcludedColumns { get; } = new List<DataGridColumn>();
    }

    public class RadGridView : GridViewDataControl
    {
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// The grid: a DataGrid whose rows are GridViewRows, with Telerik's descriptors, events and export.
    /// </summary>
    public class GridViewDataControl : DataGrid
    {
        public GridViewDataControl()
        {
            // Like Telerik's grid, it selects one row unless SelectionMode says otherwise.
            SelectionMode = DataGridSelectionMode.Single;
            // Descriptors are applied here only when one of these collections gains or loses
            // entries; a change to a property of a descriptor already in a collection is not
            // applied, unlike in Telerik.
            SortDescriptors.CollectionChanged += (s, e) => ApplySortDescriptors();
            FilterDescriptors.CollectionChanged += (s, e) => ApplyFilterDescriptors();
            GroupDescriptors.CollectionChanged += OnGroupDescriptorsChanged;
            RowEditEnding += OnRowEditEnding;
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.MoveDown, (s, e) => MoveCurrent(1)));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.MoveUp, (s, e) => MoveCurrent(-1)));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.BeginEdit, (s, e) => BeginEdit()));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.CommitEdit, (s, e) => CommitEdit(DataGridEditingUnit.Row, true)));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.CancelRowEdit, (s, e) => CancelEdit(DataGridEditingUnit.Row)));
            CommandBindings.Add(new CommandBinding(RadGridViewCommands.Delete, (s, e) => DataGrid.DeleteCommand.Execute(null, this)));
        }

        public event EventHandler<GridViewRowEditEndedEventArgs> RowEditEnded;

        public event EventHandler<GridViewDeletedEventArgs> Deleted;

        public event EventHandler<GridViewAddingNewEventArgs> AddingNewDataItem;

        public new event EventHandler<GridViewBeginningEditRoutedEventArgs> BeginningEdit;

        public event EventHandler<GridViewGroupingEventArgs> Grouping;

        public new event EventHandler<SelectionChangeEventArgs> SelectionChanged;

        public SortDescriptorCollection SortDescriptors { get; } = new SortDescriptorCollection();

        public FilterDescriptorCollection FilterDescriptors { get; } = new FilterDescriptorCollection();

        public GroupDescriptorCollection GroupDescriptors { get; } = new GroupDescriptorCollection();

        public IKeyboardCommandProvider KeyboardCommandProvider { get; set; }

        /// <summary>
        /// This and the two members below are only stored: the stub draws no group or column
        /// footers, which Telerik's grid shows when these are set.
        /// </summary>
        public bool ShowGroupFooters { get; set; }

        public bool ShowColumnFooters { get; set; }

        public StyleSelector GroupFooterRowStyleSelector { get; set; }

        /// <summary>
        /// The row being edited, or null.
        /// </summary>
        public GridViewRow RowInEditMode { get; private set; }

        public GridViewCellInfo CurrentCellInfo
        {
            get => new GridViewCellInfo(CurrentCell.Item, CurrentCell.Column);
            set => CurrentCell = new DataGridCellInfo(value.Item, value.Column);
        }

        /// <summary>
        /// Starts a new row at the end of the grid and puts it into edit mode.
        /// </summary>
        public bool CommitRowEdit()
        {
            return CommitEdit(DataGridEditingUnit.Row, true);
        }

        /// <summary>
        /// Commits the edit of the row; a row not in edit mode has nothing to commit.
        /// </summary>
        public bool CommitRowEdit(GridViewRow row)
        {
            return row == null || row != RowInEditMode || CommitRowEdit();
        }

        public void BeginInsert()
        {
            CanUserAddRows = true;
            UpdateLayout();
            ScrollIntoView(CollectionView.NewItemPlaceholder);
            CurrentCell = new DataGridCellInfo(CollectionView.NewItemPlaceholder, Columns.FirstOrDefault());
            BeginEdit();
        }

        /// <summary>
        /// Scrolls the item into view; then gives its row to scrollFinishedCallback, or calls scrollFailedCallback when
        /// the item is not in the grid.
        /// </summary>
        public void ScrollIntoViewAsync(object dataItem, Action<FrameworkElement> scrollFinishedCallback, Action scrollFailedCallback)
        {
            if (dataItem == null || !Items.Contains(dataItem))
            {
                scrollFailedCallback?.Invoke();
                return;
            }

            ScrollIntoView(dataItem);
            Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                if (ItemContainerGenerator.ContainerFromItem(dataItem) is FrameworkElement row)
                {
                    scrollFinishedCallback?.Invoke(row);
                }
                else
                {
                    scrollFailedCallback?.Invoke();
                }
            }));
        }

        /// <summary>
        /// Writes the shown columns (less the excluded ones) and items as an xlsx workbook.
        /// </summary>
        public void ExportToXlsx(Stream stream, GridViewDocumentExportOptions options)
        {
            options = options ?? new GridViewDocumentExportOptions();
            List<DataGridColumn> columns = Columns.Where(c => c.Visibility == Visibility.Visible && !options.ExcludedColumns.Contains(c)).OrderBy(c => c.DisplayIndex).ToList();
            // Only the header row and one row per item are written; ShowColumnFooters,
            // ShowGroupFooters and ShowGroupHeaderRowAggregates are ignored and groups are not
            // written, whereas Telerik's export adds the footers and group rows these options ask
            // for.
            var rows = new List<IList<object>>();
            if (options.ShowColumnHeaders)
            {
                rows.Add(columns.Select(c => c.Header).ToList());
            }

            foreach (object item in Items.Cast<object>().Where(i => i != CollectionView.NewItemPlaceholder))
            {
                rows.Add(columns.Select(c => ReadPath(item, BindingPathOf(c))).ToList());
            }

            XlsxWriter.Write(stream, rows);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new GridViewRow();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // A set provider is asked only for keys that the stub's default provider answers, and
            // with no provider set DataGrid's own key handling runs, whereas Telerik's grid asks
            // its provider for every key.
            if (KeyboardCommandProvider != null && new DefaultKeyboardCommandProvider(this).ProvideCommandsForKey(e.Key).Any())
            {
                foreach (ICommand command in KeyboardCommandProvider.ProvideCommandsForKey(e.Key).ToList())
                {
                    if (command is RoutedCommand routed)
                    {
                        routed.Execute(null, this);
                    }
                    else
                    {
                        command.Execute(null);
                    }
                }

                e.Handled = true;
                return;
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Telerik's grid tells of its own selection only, with the rows added and removed.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new SelectionChangeEventArgs(e.AddedItems.Cast<object>().ToList(), e.RemovedItems.Cast<object>().ToList()));
        }

        protected override void OnBeginningEdit(DataGridBeginningEditEventArgs e)
        {
            base.OnBeginningEdit(e);
            var args = new GridViewBeginningEditRoutedEventArgs { Row = e.Row as GridViewRow, Column = e.Column };
            BeginningEdit?.Invoke(this, args);
            if (args.Cancel == true)
            {
                e.Cancel = true;
                return;
            }

            RowInEditMode = e.Row as GridViewRow;
        }

        protected override void OnAddingNewItem(AddingNewItemEventArgs e)
        {
            var args = new GridViewAddingNewEventArgs { OwnerGridViewItemsControl = this };
            AddingNewDataItem?.Invoke(this, args);
            // Cancel on the arguments is not read here, so a handler cannot stop the new row as it
            // can in Telerik.
            if (args.NewObject != null)
            {
                e.NewItem = args.NewObject;
            }

            base.OnAddingNewItem(e);
        }

        protected override void OnExecutedDelete(ExecutedRoutedEventArgs e)
        {
            List<object> deleted = SelectedItems.Cast<object>().Where(i => i != CollectionView.NewItemPlaceholder).ToList();
            base.OnExecutedDelete(e);
            Deleted?.Invoke(this, new GridViewDeletedEventArgs(deleted));
        }

        private void OnRowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            var args = new GridViewRowEditEndedEventArgs
            {
                EditAction = e.EditAction == DataGridEditAction.Commit ? GridViewEditAction.Commit : GridViewEditAction.Cancel,
                EditedItem = e.Row.Item,
                Row = e.Row as GridViewRow
            };
            RowInEditMode = null;

            // The event tells of an ended edit, so it runs once the row has written its values.
            Dispatcher.BeginInvoke(new Action(() => RowEditEnded?.Invoke(this, args)));
        }

        private void MoveCurrent(int step)
        {
            int index = Items.IndexOf(CurrentItem ?? SelectedItem) + step;
            if (index >= 0 && index < Items.Count)
            {
                SelectedItem = Items[index];
                CurrentCell = new DataGridCellInfo(Items[index], CurrentCell.Column ?? Columns.FirstOrDefault());
                ScrollIntoView(Items[index]);
            }
        }

        private void OnGroupDescriptorsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Grouping is raised only after the collection has already changed, and its Cancel is
            // not read, so a handler cannot stop a grouping as it can in Telerik; the Move and
            // Sort actions are never raised.
            foreach (GroupDescriptorBase descriptor in e.NewItems?.Cast<GroupDescriptorBase>() ?? Enumerable.Empty<GroupDescriptorBase>())
            {
                Grouping?.Invoke(this, new GridViewGroupingEventArgs { Action = GroupingEventAction.Place, GroupDescriptor = descriptor, Index = e.NewStartingIndex });
            }

            foreach (GroupDescriptorBase descriptor in e.OldItems?.Cast<GroupDescriptorBase>() ?? Enumerable.Empty<GroupDescriptorBase>())
            {
                Grouping?.Invoke(this, new GridViewGroupingEventArgs { Action = GroupingEventAction.Remove, GroupDescriptor = descriptor, Index = e.OldStartingIndex });
            }

            ApplyGroupDescriptors();
        }

        private void ApplySortDescriptors()
        {
            Items.SortDescriptions.Clear();
            // Entries that are not SortDescriptor are skipped here, whereas Telerik also sorts by
            // its other descriptor kinds, such as ColumnSortDescriptor.
            foreach (SortDescriptor descriptor in SortDescriptors.OfType<SortDescriptor>())
            {
                Items.SortDescriptions.Add(new SortDescription(descriptor.Member, descriptor.SortDirection));
            }
        }

        private void ApplyFilterDescriptors()
        {
            Items.Filter = FilterDescriptors.Count == 0 ? (Predicate<object>)null : item => FilterDescriptors.All(f => f.SatisfiesFilter(item));
        }

        private void ApplyGroupDescriptors()
        {
            Items.GroupDescriptions.Clear();
            foreach (GroupDescriptorBase descriptor in GroupDescriptors)
            {
                Items.GroupDescriptions.Add(new DescriptorGroupDescription(descriptor));
            }
        }

        private static string BindingPathOf(DataGridColumn column)
        {
            return column is GridViewBoundColumnBase bound ? bound.DataMemberBinding?.Path?.Path
                : (column as DataGridBoundColumn)?.Binding is Binding binding ? binding.Path?.Path : null;
        }

        /// <summary>
        /// The value at a dotted property path of the item.
        /// </summary>
        internal static object ReadPath(object item, string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            foreach (string name in path.Split('.'))
            {
                item = item?.GetType().GetProperty(name)?.GetValue(item);
            }

            return item;
        }

        /// <summary>
        /// Hands a group descriptor to the items' view.
        /// </summary>
        private class DescriptorGroupDescription : GroupDescription
        {
            private readonly GroupDescriptorBase descriptor;

            public DescriptorGroupDescription(GroupDescriptorBase descriptor)
            {
                this.descriptor = descriptor;
            }

            public override object GroupNameFromItem(object item, int level, System.Globalization.CultureInfo culture) => descriptor.GetGroupKey(item);
        }
    }
}
