namespace ELNOVAN.UI.Common.DialogService.ConfirmNewFinanceAccountDialog
{
    /// <summary>
    /// Whether the new finance account was confirmed, and the opening balance entered for it.
    /// </summary>
    public class ConfirmNewFinanceAccountDialogResult
    {
        public ConfirmNewFinanceAccountDialogResult(bool hasOkPressed, decimal? saldo)
        {
            HasOkPressed = hasOkPressed;
            Saldo = saldo;
        }

        public bool HasOkPressed { get; private set; }

        public decimal? Saldo { get; private set; }
    }
}
