using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.Offices
{
    /// <summary>
    /// The list of offices.
    /// </summary>
    public partial class OfficesOverviewListView : UserControl
    {
        public OfficesOverviewListView()
        {
            this.InitializeComponent();
        }
    }
}
