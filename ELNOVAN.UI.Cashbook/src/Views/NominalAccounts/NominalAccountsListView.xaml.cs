using System.Windows.Controls;

namespace ELNOVAN.UI.Cashbook.Views.NominalAccounts
{
    /// <summary>
    /// Nominal accounts of the client, editable; the menu saves them.
    /// </summary>
    public partial class NominalAccountsListView : UserControl
    {
        public NominalAccountsListView()
        {
            this.InitializeComponent();
        }
    }
}
