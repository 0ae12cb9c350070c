using Telerik.Reporting;

namespace ELNOVAN.UI.Management.Reports
{
    /// <summary>
    /// Report of the offices: its data comes from OfficesOverviewReportManager.GetOfficesOverviewData.
    /// </summary>
    public class OfficesOverviewReport : Report
    {
        public OfficesOverviewReport()
        {
            var dataSource = new ObjectDataSource { DataSource = typeof(OfficesOverviewReportManager), DataMember = nameof(OfficesOverviewReportManager.GetOfficesOverviewData) };
            DataSource = dataSource;
        }
    }
}
