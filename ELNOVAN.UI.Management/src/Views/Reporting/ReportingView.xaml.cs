using System.Windows.Controls;

namespace ELNOVAN.UI.Management.Views.Reporting
{
    /// <summary>
    /// Shows the report source of a reporting view model.
    /// </summary>
    public partial class ReportingView : UserControl
    {
        public ReportingView()
        {
            this.InitializeComponent();
        }
    }
}
