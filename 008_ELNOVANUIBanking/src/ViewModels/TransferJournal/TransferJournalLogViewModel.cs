namespace ELNOVAN.UI.Banking.ViewModels.TransferJournal
{
    using ELNOVAN.UI.Banking.ViewModels.Common;
    using ELNOVAN.UI.Common.ViewModels;

    public class TransferJournalLogViewModel : BankingViewModelBase
    {
        public TransferJournalLogViewModel(BankingViewModel b) : base(b) { }
    }
}
