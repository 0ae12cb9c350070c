// Stand-in for the drag and drop of Telerik UI for WPF (Telerik.Windows.DragDrop, not served by any registry): the
// handlers are hooked to WPF's own drag and drop events.
using System.Windows;

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
        public RadRoutedEventArgs(RoutedEvent routedEvent, object source)
            : base(routedEvent, source)
        {
        }
    }
}

namespace Telerik.Windows.DragDrop
{
    public class DragEventArgs : RadRoutedEventArgs
    {
        private readonly System.Windows.DragEventArgs inner;

        public DragEventArgs(System.Windows.DragEventArgs inner)
            : base(inner.RoutedEvent, inner.OriginalSource)
        {
            this.inner = inner;
        }

        public object Data => inner.Data;

        public DragDropEffects AllowedEffects => inner.AllowedEffects;

        public DragDropEffects Effects
        {
            get => inner.Effects;
            set => inner.Effects = value;
        }

        public Point GetPosition(IInputElement relativeTo) => inner.GetPosition(relativeTo);
    }

    public delegate void DragEventHandler(object sender, DragEventArgs e);

    public static class DragDropManager
    {
        public static void AddDragOverHandler(DependencyObject element, DragEventHandler handler)
        {
            AddHandler(element, System.Windows.DragDrop.DragOverEvent, handler);
        }

        public static void AddDropHandler(DependencyObject element, DragEventHandler handler)
        {
            AddHandler(element, System.Windows.DragDrop.DropEvent, handler);
        }

        /// <summary>
        /// Handlers here also get events already marked handled, since true is passed to
        /// AddHandler, whereas Telerik's two-argument AddDragOverHandler and AddDropHandler leave
        /// handled events out.
        /// </summary>
        private static void AddHandler(DependencyObject element, RoutedEvent routedEvent, DragEventHandler handler)
        {
            ((UIElement)element).AddHandler(routedEvent, new System.Windows.DragEventHandler((sender, e) =>
            {
                var args = new DragEventArgs(e);
                handler(sender, args);
                e.Handled |= args.Handled;
            }), true);
        }
    }

    public static class DragDropPayloadManager
    {
        /// <summary>
        /// The data of the given format in the drag payload, or null.
        /// </summary>
        public static object GetDataFromObject(object draggedData, string format)
        {
            var data = draggedData as IDataObject;
            return data != null && data.GetDataPresent(format) ? data.GetData(format) : null;
        }
    }
}
