using System.Windows.Controls;

namespace ELNOVAN.UI.Betriebsdaten.Views.StockInventory
{
    /// <summary>
    /// Hosted by BetriebsdatenView through BetriebsdatenViewToUserControlConverter; its data context is the main view model.
    /// </summary>
    public partial class StockInventoryOverviewView : UserControl
    {
        public StockInventoryOverviewView()
        {
            InitializeComponent();
        }
    }
}
