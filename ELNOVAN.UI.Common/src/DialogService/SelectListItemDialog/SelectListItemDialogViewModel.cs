/*
 * Binding state for the list-selection dialog: the rows, the current selection, the title, the
 * message, an item format string and a column header. Every setter goes through the base class's
 * Set helper with a lambda naming the property.
 */
using ELNOVAN.Common;
using System.Collections.Generic;

namespace ELNOVAN.UI.Common.DialogService.SelectListItemDialog
{
    public class SelectListItemDialogViewModel<TItemType> : BindableBase
        where TItemType : struct
    {
        private List<TItemType> itemsSource;
        /// <summary>
        /// Nullable because the item type is a struct, so null can stand for no selection.
        /// </summary>
        private TItemType? selectedItem;
        private string dialogTitle;
        private string dialogMessage;
        private string itemFormatString;
        private string dataColumnHeader;

        /// <summary>
        /// Only assigning a new list goes through Set; adding to or removing from the current list
        /// calls no setter.
        /// </summary>
        public List<TItemType> ItemsSource
        {
            get { return this.itemsSource; }
            set { this.Set(() => this.ItemsSource, ref this.itemsSource, value); }
        }

        public TItemType? SelectedItem
        {
            get { return this.selectedItem; }
            set { this.Set(() => this.SelectedItem, ref this.selectedItem, value); }
        }

        public string DialogTitle
        {
            get { return this.dialogTitle; }
            set { this.Set(() => this.DialogTitle, ref this.dialogTitle, value); }
        }

        public string DialogMessage
        {
            get { return this.dialogMessage; }
            set { this.Set(() => this.DialogMessage, ref this.dialogMessage, value); }
        }

        public string ItemFormatString
        {
            get { return this.itemFormatString; }
            set { this.Set(() => this.ItemFormatString, ref this.itemFormatString, value); }
        }

        public string DataColumnHeader
        {
            get { return this.dataColumnHeader; }
            set { this.Set(() => this.DataColumnHeader, ref this.dataColumnHeader, value); }
        }
    }
}
