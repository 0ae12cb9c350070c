/*
 * Loads the XAML markup of the transfer journal log view.
 */
namespace ELNOVAN.UI.Banking.Views.TransferJournal
{
    using System.Windows.Controls;

    public partial class TransferJournalLogView
    {
        public TransferJournalLogView()
        {
            this.InitializeComponent();
        }
    }
}
