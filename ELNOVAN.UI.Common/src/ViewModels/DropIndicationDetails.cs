/*
 * Bindable holder for the state of a drag and drop: the item being dragged, the item under the
 * pointer and the drop position relative to it. These three raise change notification through Set.
 * DropIndex is a plain auto-property, so bindings are not told when it changes.
 */
using ELNOVAN.Common;
using Telerik.Windows.Controls;


namespace ELNOVAN.UI.Common.ViewModels
{
    public class DropIndicationDetails : BindableBase
    {
        private object currentDraggedItem;

        private DropPosition currentDropPosition;

        private object currentDraggedOverItem;

        public object CurrentDraggedOverItem
        {
            get
            {
                return this.currentDraggedOverItem;
            }

            set
            {
                Set(() => CurrentDraggedOverItem, ref currentDraggedOverItem, value);
            }
        }

        /// <summary>
        /// No notification is raised here, so any UI showing this value must be refreshed by other
        /// means.
        /// </summary>
        public int DropIndex { get; set; }

        public DropPosition CurrentDropPosition
        {
            get
            {
                return this.currentDropPosition;
            }

            set
            {
                Set(() => CurrentDropPosition, ref currentDropPosition, value);
            }
        }

        public object CurrentDraggedItem
        {
            get
            {
                return this.currentDraggedItem;
            }

            set
            {
                Set(() => CurrentDraggedItem, ref currentDraggedItem, value);
            }
        }
    }
}
