/*
 * Outcome of a yes/no dialog; None is the enum's default value.
 */
namespace ELNOVAN.UI.Common.DialogService.ConfirmOrDenyDialog
{
    public enum ConfirmOrDenyDialogResult
    {
        None,
        Yes,
        No,
    }
}
