namespace ELNOVAN.UI.Banking.ViewModels.AccountingData
{
    using ELNOVAN.UI.Banking.ViewModels.Common;
    using ELNOVAN.UI.Common.ViewModels;

    public class AccountingDataViewModel : BankingViewModelBase
    {
        public AccountingDataViewModel(BankingViewModel b) : base(b) { }
    }
}
