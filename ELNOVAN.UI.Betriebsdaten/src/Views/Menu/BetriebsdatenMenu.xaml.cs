using System.Windows.Controls;

namespace ELNOVAN.UI.Betriebsdaten.Views.Menu
{
    /// <summary>
    /// Menu of the module: the side menu and the top menu of the current screen; BetriebsdatenModule sets the data context.
    /// </summary>
    public partial class BetriebsdatenMenu : UserControl
    {
        public BetriebsdatenMenu()
        {
            InitializeComponent();
        }
    }
}
