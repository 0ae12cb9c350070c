using System.Windows.Controls;

namespace ELNOVAN.UI.Betriebsdaten.Views.Reporting
{
    /// <summary>
    /// Hosted by BetriebsdatenView through BetriebsdatenViewToUserControlConverter; its data context is the main view model.
    /// </summary>
    public partial class PrintInventoryShowDataView : UserControl
    {
        public PrintInventoryShowDataView()
        {
            InitializeComponent();
        }
    }
}
