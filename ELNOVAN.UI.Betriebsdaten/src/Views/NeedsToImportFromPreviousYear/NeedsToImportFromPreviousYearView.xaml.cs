using System.Windows.Controls;

namespace ELNOVAN.UI.Betriebsdaten.Views.NeedsToImportFromPreviousYear
{
    /// <summary>
    /// Hosted by BetriebsdatenView through BetriebsdatenViewToUserControlConverter; its data context is the main view model.
    /// </summary>
    public partial class NeedsToImportFromPreviousYearView : UserControl
    {
        public NeedsToImportFromPreviousYearView()
        {
            InitializeComponent();
        }
    }
}
