/*
 * Loads the XAML markup of the transfer journal view.
 */
namespace ELNOVAN.UI.Banking.Views.TransferJournal
{
    using System.Windows.Controls;

    public partial class TransferJournalView
    {
        public TransferJournalView()
        {
            this.InitializeComponent();
        }
    }
}
