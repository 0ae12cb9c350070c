using Telerik.Reporting;

namespace ELNOVAN.UI.Management.Reports
{
    /// <summary>
    /// Report of the users per office: its data comes from UsersOverviewReportManager.GetUsersOverviewData, the office in its
    /// header from GetOfficesOverviewData.
    /// </summary>
    public class UsersOverviewReport : Report
    {
        public UsersOverviewReport()
        {
            var dataSource = new ObjectDataSource { DataSource = typeof(UsersOverviewReportManager), DataMember = nameof(UsersOverviewReportManager.GetUsersOverviewData) };
            DataSource = dataSource;
            var offices = new ObjectDataSource { DataSource = typeof(UsersOverviewReportManager), DataMember = nameof(UsersOverviewReportManager.GetOfficesOverviewData) };
            Items.Add(new PageHeaderSection { Name = "pageHeader", Items = { new Table { Name = "officeTable", DataSource = offices } } });
        }
    }
}
