/*
 * Gives save logic a settable payment, the previous view type and the read-only and
 * entering-account flags. It also exposes RaisePropertyChanged so that callers can notify bindings
 * of the changes they make.
 */
using ELNOVAN.Common.Banking;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen
{
    public interface ISavePaymentViewModel
    {
        Zahlung Zahlung { get; set; }
        BankingViewModel BankingViewModel { get; }
        BankingViewType LastViewType { get; }
        bool IsReadOnly { get; }
        bool IsEnteringAccount { get; }
        void RaisePropertyChanged(string propertyName);
    }
}
