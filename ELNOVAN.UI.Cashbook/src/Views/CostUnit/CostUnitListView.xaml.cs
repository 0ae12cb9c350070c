using System.Windows.Controls;

namespace ELNOVAN.UI.Cashbook.Views.CostUnit
{
    /// <summary>
    /// Cost units of the client, editable; the menu saves them.
    /// </summary>
    public partial class CostUnitListView : UserControl
    {
        public CostUnitListView()
        {
            this.InitializeComponent();
        }
    }
}
