/*
 * Gives the payment bank-institute dialog the same three outcomes as a separate type.
 */
namespace ELNOVAN.UI.Banking.Model
{
    public enum PaymentBankInstituteDialogResult
    {
        Cancel,
        ManualTransmission,
        CrealogixTransmission
    }
}
