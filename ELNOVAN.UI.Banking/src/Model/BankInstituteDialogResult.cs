/*
 * Outcome of the bank-institute dialog: either cancelled or one of two transmission routes, with
 * Cancel as the default value 0.
 */
namespace ELNOVAN.UI.Banking.Model
{
    public enum BankInstituteDialogResult
    {
        Cancel,
        ManualTransmission,
        CrealogixTransmission
    }
}
