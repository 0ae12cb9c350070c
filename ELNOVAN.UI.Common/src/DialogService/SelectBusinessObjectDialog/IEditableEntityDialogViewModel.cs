using ELNOVAN.Common;

namespace ELNOVAN.UI.Common.DialogService.SelectBusinessObjectDialog
{
    /// <summary>
    /// The view model of the entity dialog as the dialog service reads it: the row chosen when the
    /// dialog closed.
    /// </summary>
    public interface IEditableEntityDialogViewModel<TBusinessObject> where TBusinessObject : BindableBase
    {
        TBusinessObject SelectedItem { get; set; }
    }
}
