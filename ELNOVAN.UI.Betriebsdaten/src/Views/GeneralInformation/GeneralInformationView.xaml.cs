using System.Windows.Controls;

namespace ELNOVAN.UI.Betriebsdaten.Views.GeneralInformation
{
    /// <summary>
    /// Hosted by BetriebsdatenView through BetriebsdatenViewToUserControlConverter; its data context is the main view model.
    /// </summary>
    public partial class GeneralInformationView : UserControl
    {
        public GeneralInformationView()
        {
            InitializeComponent();
        }
    }
}
