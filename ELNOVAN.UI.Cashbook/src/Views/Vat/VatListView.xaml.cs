using System.Windows.Controls;

namespace ELNOVAN.UI.Cashbook.Views.Vat
{
    /// <summary>
    /// VAT codes of the client, editable; the menu saves them.
    /// </summary>
    public partial class VatListView : UserControl
    {
        public VatListView()
        {
            this.InitializeComponent();
        }
    }
}
