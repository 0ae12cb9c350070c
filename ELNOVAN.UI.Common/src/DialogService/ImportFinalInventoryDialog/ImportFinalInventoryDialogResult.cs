using System.Collections.Generic;
using ELNOVAN.Common.Betriebsdaten.Model.ImportFinalInventory;

namespace ELNOVAN.UI.Common.DialogService.ImportFinalInventoryDialog
{
    /// <summary>
    /// Whether the import of last year's final inventory was confirmed, and the parts chosen.
    /// </summary>
    public class ImportFinalInventoryDialogResult
    {
        public ImportFinalInventoryDialogResult(bool successful, List<ImportFinalInventoryItem> selectedItems)
        {
            Successful = successful;
            SelectedItems = selectedItems;
        }

        public bool Successful { get; private set; }

        public List<ImportFinalInventoryItem> SelectedItems { get; private set; }
    }
}
