using System.Collections.Generic;
using System.Windows.Input;

namespace ELNOVAN.UI.Common.DialogService.SelectBusinessObjectDialog
{
    /// <summary>
    /// The view model of the entity dialog as its view reads it: the grid columns, the commands for
    /// an edited and a deleted row, and the reset of the selection on cancel.
    /// </summary>
    public interface IEditableEntityDialogViewModelBase
    {
        IEnumerable<SelectBusinessObjectDialogColumn> Columns { get; }
        ICommand SaveEntityCommand { get; }
        ICommand DeleteEntityCommand { get; }
        void ResetSelectedItem();
    }
}
