/*
 * Reuses InternationalPaymentsViewModel unchanged; the constructor only passes the banking view
 * model on.
 */
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.IpiBeleg
{
    public class IpiBelegViewModel : InternationalPaymentsViewModel
    {
        public IpiBelegViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
        }
    }
}
