namespace ELNOVAN.UI.Banking.ViewModels.TransferJournal
{
    using ELNOVAN.UI.Banking.ViewModels.Common;
    using ELNOVAN.UI.Common.ViewModels;

    public class TransferJournalOverviewViewModel : BankingViewModelBase
    {
        public TransferJournalOverviewViewModel(BankingViewModel b) : base(b) { }
    }
}
