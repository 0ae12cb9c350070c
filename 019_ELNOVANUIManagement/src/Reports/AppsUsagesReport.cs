using Telerik.Reporting;

namespace ELNOVAN.UI.Management.Reports
{
    /// <summary>
    /// Report of the apps usage per office and year: its data comes from AppsUsagesReportManager.GetAppsUsageData.
    /// </summary>
    public class AppsUsagesReport : Report
    {
        public AppsUsagesReport()
        {
            var dataSource = new ObjectDataSource { DataSource = typeof(AppsUsagesReportManager), DataMember = nameof(AppsUsagesReportManager.GetAppsUsageData) };
            DataSource = dataSource;
        }
    }
}
