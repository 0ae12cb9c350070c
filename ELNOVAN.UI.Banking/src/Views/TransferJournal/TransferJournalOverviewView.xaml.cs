/*
 * Loads the XAML markup of the transfer journal overview.
 */
namespace ELNOVAN.UI.Banking.Views.TransferJournal
{
    using System.Windows.Controls;

    public partial class TransferJournalOverviewView
    {
        public TransferJournalOverviewView()
        {
            this.InitializeComponent();
        }
    }
}
