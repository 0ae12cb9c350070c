using System.Windows.Controls;

namespace ELNOVAN.UI.Cashbook.Views.Reporting
{
    /// <summary>
    /// Report screen: shows the report source its view model builds.
    /// </summary>
    public partial class JournalReportingView : UserControl
    {
        public JournalReportingView()
        {
            this.InitializeComponent();
        }
    }
}
