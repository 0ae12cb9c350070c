using System.Windows.Controls;

namespace ELNOVAN.UI.Betriebsdaten.Views.Divisors
{
    /// <summary>
    /// Hosted by BetriebsdatenView through BetriebsdatenViewToUserControlConverter; its data context is the main view model.
    /// </summary>
    public partial class DivisorOverviewView : UserControl
    {
        public DivisorOverviewView()
        {
            InitializeComponent();
        }
    }
}
