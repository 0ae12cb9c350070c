using System.Windows.Controls;

namespace ELNOVAN.UI.Cashbook.Views
{
    /// <summary>
    /// Main view of the module: shows the view of the current CashbookViewType; CashbookModule sets the data context.
    /// </summary>
    public partial class CashbookView : UserControl
    {
        public CashbookView()
        {
            this.InitializeComponent();
        }
    }
}
