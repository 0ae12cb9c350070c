namespace ELNOVAN.UI.Common.DialogService.ConfirmOrCancelDialog
{
    /// <summary>
    /// The button that closed the dialog: yes (Confirm), no (NotConfirmed) or cancel; closing the
    /// window without a button counts as Cancel. Confirmed and Save are the yes button under the
    /// names some callers use, Close the no button.
    /// </summary>
    public enum ConfirmOrCancelDialogResult
    {
        Confirm,
        NotConfirmed,
        Cancel,
        Confirmed = Confirm,
        Save = Confirm,
        Close = NotConfirmed,
    }
}
