using System;
using Telerik.Reporting;

namespace ELNOVAN.UI.Management.Reports
{
    /// <summary>
    /// Report of the apps usage per office at the key date, for the invoice; the OfficeId parameter limits it to one office: its data comes from ReportManager.GetTreuhandstelleAppsUsageDataItems.
    /// </summary>
    public class TreuhandstelleAppsUsageInvoiceReport : Report
    {
        public TreuhandstelleAppsUsageInvoiceReport()
        {
            ReportParameters.Add(new ReportParameter("KeyDate", ReportParameterType.DateTime, DateTime.Today));
            ReportParameters.Add(new ReportParameter("OfficeId", ReportParameterType.String, null));
            var dataSource = new ObjectDataSource { DataSource = typeof(ReportManager), DataMember = nameof(ReportManager.GetTreuhandstelleAppsUsageDataItems) };
            dataSource.Parameters.Add(new ObjectDataSourceParameter("keyDate", typeof(DateTime), "= Parameters.KeyDate.Value"));
            dataSource.Parameters.Add(new ObjectDataSourceParameter("officeIdString", typeof(string), "= Parameters.OfficeId.Value"));
            DataSource = dataSource;
        }
    }
}
