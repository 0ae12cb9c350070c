using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.Mandants
{
    /// <summary>
    /// The client list, active or deactivated, with search, role and user filter and paging.
    /// </summary>
    public partial class MandantOverviewListView : UserControl
    {
        public MandantOverviewListView()
        {
            this.InitializeComponent();
        }
    }
}
