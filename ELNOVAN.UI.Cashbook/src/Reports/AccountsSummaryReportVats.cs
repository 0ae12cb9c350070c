/*
 * Telerik report whose layout, filters and data sources are set up by InitializeComponent.
 */
namespace ELNOVAN.UI.Cashbook.Reports
{
    public partial class AccountsSummaryReportVats : Telerik.Reporting.Report
    {
        public AccountsSummaryReportVats()
        {
            // Creates the report items and data sources that the fields hold.
            InitializeComponent();
        }
    }
}
