/*
 * Loads the XAML markup of the account statement transfer journal view.
 */
namespace ELNOVAN.UI.Banking.Views.KontoauszugTransferJournal
{
    using System.Windows.Controls;

    public partial class KontoauszugTransferJournalView
    {
        public KontoauszugTransferJournalView()
        {
            this.InitializeComponent();
        }
    }
}
