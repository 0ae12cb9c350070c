/*
 * Loads the XAML markup of the transfer journal payments report view.
 */
namespace ELNOVAN.UI.Banking.Views.TransferJournal
{
    using System.Windows.Controls;

    public partial class TransferJournalPaymentsReportView
    {
        public TransferJournalPaymentsReportView()
        {
            this.InitializeComponent();
        }
    }
}
