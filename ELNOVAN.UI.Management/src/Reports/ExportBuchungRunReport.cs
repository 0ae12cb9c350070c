using Telerik.Reporting;

namespace ELNOVAN.UI.Management.Reports
{
    /// <summary>
    /// Report of the one WinBiz export run with the file it was written to: its data comes from ExportBuchungRunReportManager.GetData,
    /// the table of its booked accounts from GetAllAccountEntries.
    /// </summary>
    public class ExportBuchungRunReport : Report
    {
        public ExportBuchungRunReport()
        {
            ReportParameters.Add(new ReportParameter("ExportBuchungRunId", ReportParameterType.String, null));
            ReportParameters.Add(new ReportParameter("FileName", ReportParameterType.String, null));
            var dataSource = new ObjectDataSource { DataSource = typeof(ExportBuchungRunReportManager), DataMember = nameof(ExportBuchungRunReportManager.GetData) };
            dataSource.Parameters.Add(new ObjectDataSourceParameter("exportBuchungRunId", typeof(string), "= Parameters.ExportBuchungRunId.Value"));
            dataSource.Parameters.Add(new ObjectDataSourceParameter("fileName", typeof(string), "= Parameters.FileName.Value"));
            DataSource = dataSource;
            var accountEntries = new ObjectDataSource { DataSource = typeof(ExportBuchungRunReportManager), DataMember = nameof(ExportBuchungRunReportManager.GetAllAccountEntries) };
            accountEntries.Parameters.Add(new ObjectDataSourceParameter("exportBuchungRunId", typeof(string), "= Parameters.ExportBuchungRunId.Value"));
            Items.Add(new DetailSection { Name = "detail", Items = { new Table { Name = "accountEntriesTable", DataSource = accountEntries } } });
        }
    }
}
