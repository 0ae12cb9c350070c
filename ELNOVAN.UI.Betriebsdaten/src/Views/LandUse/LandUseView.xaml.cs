using System.Windows.Controls;

namespace ELNOVAN.UI.Betriebsdaten.Views.LandUse
{
    /// <summary>
    /// Hosted by BetriebsdatenView through BetriebsdatenViewToUserControlConverter; its data context is the main view model.
    /// </summary>
    public partial class LandUseView : UserControl
    {
        public LandUseView()
        {
            InitializeComponent();
        }
    }
}
