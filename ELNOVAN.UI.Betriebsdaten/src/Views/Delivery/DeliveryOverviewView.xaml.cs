using System.Windows.Controls;

namespace ELNOVAN.UI.Betriebsdaten.Views.Delivery
{
    /// <summary>
    /// Hosted by BetriebsdatenView through BetriebsdatenViewToUserControlConverter; its data context is the main view model.
    /// </summary>
    public partial class DeliveryOverviewView : UserControl
    {
        public DeliveryOverviewView()
        {
            InitializeComponent();
        }
    }
}
