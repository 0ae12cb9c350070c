/*
 * Lets inventory entries be moved to another account by dragging them onto nodes of the side menu
 * tree. The constructor attaches two Telerik drag-drop handlers to the tree. The drag-over handler
 * picks the effect to show. The drop handler finds the target node again, assigns its account
 * number to the dragged Inventar and saves the entry through the Betriebsdaten service. If the
 * save throws, the entry's changes and the node's inventory type are restored and an alert shows
 * the error message.
 */
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.Model;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.ViewModels;
using DragEventArgs = Telerik.Windows.DragDrop.DragEventArgs;

namespace ELNOVAN.UI.Betriebsdaten.Views.Menu
{
    public partial class SideMenuView : UserControl
    {
        public SideMenuView()
        {
            InitializeComponent();

            DragDropManager.AddDragOverHandler(treeView, this.OnItemDragOver);
            DragDropManager.AddDropHandler(treeView, this.OnDrop);
        }

        private void OnItemDragOver(object sender, DragEventArgs e)
        {
            // The hit element sits inside the tree's visuals; walking up to its RadTreeViewItem
            // finds the node under the pointer.
            RadTreeViewItem targetItem = (e.OriginalSource as FrameworkElement).ParentOfType<RadTreeViewItem>();

            if (targetItem != null && targetItem.DataContext is InventorySideMenuItem)
            {
                InventorySideMenuItem targetItemData = targetItem.DataContext as InventorySideMenuItem;

                DropIndicationDetails dropDetails = DragDropPayloadManager.GetDataFromObject(e.Data, "DropDetails") as DropIndicationDetails;
                // Only Inventar payloads are checked against the node; any other dragged item over
                // an inventory node still gets Move.
                if (dropDetails != null && dropDetails.CurrentDraggedItem is Inventar)
                {
                    // Nodes without a Sachkonto skip the check and accept the entry.
                    if (targetItemData.Sachkonto != null)
                    {
                        Inventar invEntry = dropDetails.CurrentDraggedItem as Inventar;
                        // Refused when the entry already belongs to this account or when its
                        // InventarKlasse differs from the node's. For example, an entry on account
                        // 4200 dragged over the 4200 node gets None.
                        if (invEntry.Konto == targetItemData.Sachkonto.KontoNr || invEntry.InventarKlasse != targetItemData.InventarKlasse)
                        {
                            e.Effects = DragDropEffects.None;
                            e.Handled = true;
                            return;
                        }
                    }
                }

                e.Effects = DragDropEffects.Move;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }

            e.Handled = true;
        }

        private async void OnDrop(object sender, DragEventArgs e)
        {
            if (DragDropPayloadManager.GetDataFromObject(e.Data, "DraggedData") == null)
            {
                return;
            }

            // A None effect means the drop was refused, so nothing is moved.
            if (e.Effects == DragDropEffects.None)
            {
                return;
            }

            RadTreeViewItem targetItem = (e.OriginalSource as FrameworkElement).ParentOfType<RadTreeViewItem>();

            // Same node lookup as in drag-over; drops outside an inventory node are ignored.
            if (targetItem == null || !(targetItem.DataContext is InventorySideMenuItem))
            {
                return;
            }

            InventorySideMenuItem targetItemData = targetItem.DataContext as InventorySideMenuItem;

            DropIndicationDetails dropDetails = DragDropPayloadManager.GetDataFromObject(e.Data, "DropDetails") as DropIndicationDetails;
            if (dropDetails != null)
            {
                Inventar invEntry = dropDetails.CurrentDraggedItem as Inventar;

                // The account and class check is not repeated here; the code relies on the None
                // effect set during drag-over.
                if (targetItemData.Sachkonto != null && invEntry != null)
                {
                    // Kept so the node can be set back if the save fails.
                    var previousInventoryType = targetItemData.InventoryType;
                    targetItemData.InventoryType = InventoryType.WithEntries;
                    // UndoAllChanges runs here before Konto is changed and again in the catch
                    // block, bracketing the account change that the save sends.
                    invEntry.UndoAllChanges();
                    invEntry.Konto = targetItemData.Sachkonto.KontoNr;
                    // Async void handler: a failed save is caught here, the move is undone and
                    // the user is told.
                    try
                    {
                        // A new service object is created for each drop, and the current user from
                        // SecurityUserCache is passed along with the entry.
                        await new ELNOVAN.CP.Betriebsdaten.Betriebsdaten().SaveInventarEntryAsync(SecurityUserCache.Current, invEntry);
                    }
                    catch (System.Exception ex)
                    {
                        invEntry.UndoAllChanges();
                        targetItemData.InventoryType = previousInventoryType;
                        DialogService.Current.Alert(string.Format(BetriebsdatenLocalization.CouldNotSaveInventoryEntry, ex.Message), BetriebsdatenLocalization.CouldNotSaveInventoryEntryTitle);
                    }
                }
            }
        }
    }
}
