/*
 * Sub-views of the transfer journal (overview, payments report and log), with None as the default.
 */
namespace ELNOVAN.UI.Banking.ViewModels.TransferJournal
{
    public enum TransferJournalViewType
    {
        None,
        TransferJournalOverview,
        TransferJournalPaymentsReport,
        TransferJournalLog
    }
}
