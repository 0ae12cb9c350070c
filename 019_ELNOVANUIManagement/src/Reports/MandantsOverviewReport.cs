using Telerik.Reporting;

namespace ELNOVAN.UI.Management.Reports
{
    /// <summary>
    /// Report of the clients per office: its data comes from MandantsOverviewReportManager.GetMandantsData.
    /// </summary>
    public class MandantsOverviewReport : Report
    {
        public MandantsOverviewReport()
        {
            var dataSource = new ObjectDataSource { DataSource = typeof(MandantsOverviewReportManager), DataMember = nameof(MandantsOverviewReportManager.GetMandantsData) };
            DataSource = dataSource;
        }
    }
}
