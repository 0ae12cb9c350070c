using Telerik.Reporting;

namespace ELNOVAN.UI.Management.Reports
{
    /// <summary>
    /// Report of the users per office: its data comes from UsersOverviewReportManager.GetUsersOverviewData.
    /// </summary>
    public class UsersOverviewReport : Report
    {
        public UsersOverviewReport()
        {
            var dataSource = new ObjectDataSource { DataSource = typeof(UsersOverviewReportManager), DataMember = nameof(UsersOverviewReportManager.GetUsersOverviewData) };
            DataSource = dataSource;
        }
    }
}
