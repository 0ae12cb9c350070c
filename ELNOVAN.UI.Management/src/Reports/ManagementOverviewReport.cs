using System;
using Telerik.Reporting;

namespace ELNOVAN.UI.Management.Reports
{
    /// <summary>
    /// Report of the management summary at the key date (today unless the KeyDate parameter says otherwise): its data comes from ReportManager.GetManagementSummaryData.
    /// </summary>
    public class ManagementOverviewReport : Report
    {
        public ManagementOverviewReport()
        {
            ReportParameters.Add(new ReportParameter("KeyDate", ReportParameterType.DateTime, DateTime.Today));
            var dataSource = new ObjectDataSource { DataSource = typeof(ReportManager), DataMember = nameof(ReportManager.GetManagementSummaryData) };
            dataSource.Parameters.Add(new ObjectDataSourceParameter("keyDate", typeof(DateTime), "= Parameters.KeyDate.Value"));
            DataSource = dataSource;
        }
    }
}
