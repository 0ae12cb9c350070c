using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Betriebsdaten.Views.Menu
{
    /// <summary>
    /// Lets an inventory list start the drag that SideMenuView takes on an account of the side menu: the payload
    /// holds the selected entry as "DraggedData" and, as the dragged item, in "DropDetails".
    /// </summary>
    public static class InventoryDragSource
    {
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.RegisterAttached(
            "IsEnabled", typeof(bool), typeof(InventoryDragSource), new PropertyMetadata(false, OnIsEnabledChanged));

        public static bool GetIsEnabled(DependencyObject element) => (bool)element.GetValue(IsEnabledProperty);

        public static void SetIsEnabled(DependencyObject element, bool value) => element.SetValue(IsEnabledProperty, value);

        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = (DataGrid)d;
            grid.MouseMove -= OnMouseMove;
            if ((bool)e.NewValue)
            {
                grid.MouseMove += OnMouseMove;
            }
        }

        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            var grid = (DataGrid)sender;
            var entry = grid.SelectedItem as Inventar;
            if (e.LeftButton != MouseButtonState.Pressed || entry == null)
            {
                return;
            }

            var data = new DataObject();
            data.SetData("DraggedData", entry);
            data.SetData("DropDetails", new DropIndicationDetails { CurrentDraggedItem = entry });
            DragDrop.DoDragDrop(grid, data, DragDropEffects.Move);
        }
    }
}
