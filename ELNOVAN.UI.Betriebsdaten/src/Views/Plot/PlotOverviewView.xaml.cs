using System.Windows.Controls;

namespace ELNOVAN.UI.Betriebsdaten.Views.Plot
{
    /// <summary>
    /// Hosted by BetriebsdatenView through BetriebsdatenViewToUserControlConverter; its data context is the main view model.
    /// </summary>
    public partial class PlotOverviewView : UserControl
    {
        public PlotOverviewView()
        {
            InitializeComponent();
        }
    }
}
