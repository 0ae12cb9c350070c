using System.Windows.Controls;

namespace ELNOVAN.UI.Betriebsdaten.Views.AnimalInventory
{
    /// <summary>
    /// Hosted by BetriebsdatenView through BetriebsdatenViewToUserControlConverter; its data context is the main view model.
    /// </summary>
    public partial class AnimalInventoryCreateView : UserControl
    {
        public AnimalInventoryCreateView()
        {
            InitializeComponent();
        }
    }
}
