/*
 * The outcome of the list-selection dialog: whether OK was pressed, and the chosen value, or null
 * if none was chosen. The properties cannot be set from outside.
 */
namespace ELNOVAN.UI.Common.DialogService.SelectListItemDialog
{
    public class SelectListItemDialogResult<TItemType> 
        where TItemType : struct
    {
        public SelectListItemDialogResult(bool hasConfirmed, TItemType? selectedItem = null)
        {
            this.HasOkPressed = hasConfirmed;
            this.SelectedItem = selectedItem;
        }

        public bool HasOkPressed { get; private set; }

        public TItemType? SelectedItem { get; private set; }
    }
}
