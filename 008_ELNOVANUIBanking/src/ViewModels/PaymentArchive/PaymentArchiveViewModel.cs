namespace ELNOVAN.UI.Banking.ViewModels.PaymentArchive
{
    using ELNOVAN.UI.Banking.ViewModels.Common;
    using ELNOVAN.UI.Common.ViewModels;

    public class PaymentArchiveViewModel : BankingViewModelBase
    {
        public PaymentArchiveViewModel(BankingViewModel b) : base(b) { }
    }
}
