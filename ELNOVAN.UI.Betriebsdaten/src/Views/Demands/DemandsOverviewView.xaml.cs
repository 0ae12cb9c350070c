using System.Windows.Controls;

namespace ELNOVAN.UI.Betriebsdaten.Views.Demands
{
    /// <summary>
    /// Hosted by BetriebsdatenView through BetriebsdatenViewToUserControlConverter; its data context is the main view model.
    /// </summary>
    public partial class DemandsOverviewView : UserControl
    {
        public DemandsOverviewView()
        {
            InitializeComponent();
        }
    }
}
