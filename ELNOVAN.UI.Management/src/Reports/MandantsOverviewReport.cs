using Telerik.Reporting;

namespace ELNOVAN.UI.Management.Reports
{
    /// <summary>
    /// Report of the clients per office: its data comes from MandantsOverviewReportManager.GetMandantsData, the office in its
    /// header from GetOfficesOverviewData.
    /// </summary>
    public class MandantsOverviewReport : Report
    {
        public MandantsOverviewReport()
        {
            var dataSource = new ObjectDataSource { DataSource = typeof(MandantsOverviewReportManager), DataMember = nameof(MandantsOverviewReportManager.GetMandantsData) };
            DataSource = dataSource;
            var offices = new ObjectDataSource { DataSource = typeof(MandantsOverviewReportManager), DataMember = nameof(MandantsOverviewReportManager.GetOfficesOverviewData) };
            Items.Add(new PageHeaderSection { Name = "pageHeader", Items = { new Table { Name = "officeTable", DataSource = offices } } });
        }
    }
}
