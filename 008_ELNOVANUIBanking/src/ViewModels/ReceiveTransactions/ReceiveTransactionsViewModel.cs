namespace ELNOVAN.UI.Banking.ViewModels.ReceiveTransactions
{
    using ELNOVAN.UI.Banking.ViewModels.Common;
    using ELNOVAN.UI.Common.ViewModels;

    public class ReceiveTransactionsViewModel : BankingViewModelBase
    {
        public ReceiveTransactionsViewModel(BankingViewModel b) : base(b) { }
    }
}
