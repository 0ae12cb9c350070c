/*
 * Exposes only the house bank chosen for submission. It is fully qualified because, inside
 * ELNOVAN.UI.Banking.ViewModels, the bare name Hausbank would resolve to the ViewModels.Hausbank
 * namespace.
 */
namespace ELNOVAN.UI.Banking.ViewModels.SubmitPayments
{
    public interface ISubmitPaymentsViewModel
    {
        ELNOVAN.Common.Banking.Hausbank SelectedHausbank { get; }
    }
}
