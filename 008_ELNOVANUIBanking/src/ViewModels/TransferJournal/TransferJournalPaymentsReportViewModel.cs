namespace ELNOVAN.UI.Banking.ViewModels.TransferJournal
{
    using ELNOVAN.UI.Banking.ViewModels.Common;
    using ELNOVAN.UI.Common.ViewModels;

    public class TransferJournalPaymentsReportViewModel : BankingViewModelBase
    {
        public TransferJournalPaymentsReportViewModel(BankingViewModel b) : base(b) { }
    }
}
