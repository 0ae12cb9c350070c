using System.Windows.Controls;

namespace ELNOVAN.UI.Cashbook.Views.CostUnitInformation
{
    /// <summary>
    /// Cost-unit information from WinBiz: cost unit and nominal account to filter by, the bookings and the totals.
    /// </summary>
    public partial class CostUnitInformationView : UserControl
    {
        public CostUnitInformationView()
        {
            this.InitializeComponent();
        }
    }
}
