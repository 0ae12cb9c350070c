/*
 * Holds what the DaldaRia import dialog returns: whether it was confirmed and which items were
 * chosen, both fixed by the constructor.
 */
using System.Collections.Generic;
using ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia;

namespace ELNOVAN.UI.Common.DialogService.ImportFromDaldaRiaDialog
{
    /// <summary>
    /// Whether the DaldaRia import was confirmed, and the parts chosen.
    /// </summary>
    public class ImportFromDaldaRiaDialogResult
    {
        public ImportFromDaldaRiaDialogResult(bool successful, List<ImportFromDaldaRiaItem> selectedItems)
        {
            Successful = successful;
            // The list is kept as passed, with no copy and no null check.
            SelectedItems = selectedItems;
        }

        public bool Successful { get; private set; }

        public List<ImportFromDaldaRiaItem> SelectedItems { get; private set; }
    }
}
