/*
 * Steps of the payment submission flow, from selecting payments to the result, with None as the
 * default.
 */
namespace ELNOVAN.UI.Banking.ViewModels.SubmitPayments
{
    public enum SubmitPaymentsViewType
    {
        None,
        SelectPayments,
        PaymentsReport,
        TransmitToFinancialInstitute,
        SubmittedPaymentsResult
    }
}
