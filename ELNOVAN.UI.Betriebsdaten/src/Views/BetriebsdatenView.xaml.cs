using System.Windows.Controls;

namespace ELNOVAN.UI.Betriebsdaten.Views
{
    /// <summary>
    /// Main view of the module: shows the view of the current BetriebsdatenViewType; BetriebsdatenModule sets the data context.
    /// </summary>
    public partial class BetriebsdatenView : UserControl
    {
        public BetriebsdatenView()
        {
            InitializeComponent();
        }
    }
}
