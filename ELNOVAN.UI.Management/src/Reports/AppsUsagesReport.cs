/*
 * Builds the apps usage report in code: a main data source plus three visible parameters, each fed
 * by its own ObjectDataSource over AppsUsagesReportManager. Year and office are not passed to
 * GetAppsUsageData. They act as report filters on the rows it returns, and only rows matching both
 * chosen values are kept.
 */
using Telerik.Reporting;

namespace ELNOVAN.UI.Management.Reports
{
    /// <summary>
    /// Report of the apps usage per office and year: its data comes from AppsUsagesReportManager.GetAppsUsageData, the year,
    /// office and show-users choices from GetAppsUsageYears, GetAppsUsageOffices and GetTrueFalseData.
    /// </summary>
    public class AppsUsagesReport : Report
    {
        public AppsUsagesReport()
        {
            var dataSource = new ObjectDataSource { DataSource = typeof(AppsUsagesReportManager), DataMember = nameof(AppsUsagesReportManager.GetAppsUsageData) };
            DataSource = dataSource;
            // Year values come from the Item field of each row that GetAppsUsageYears returns, and
            // no display member is set, so the value itself is shown.
            ReportParameters.Add(new ReportParameter("Jahr", ReportParameterType.Integer, null) { Visible = true, AvailableValues = { DataSource = Source(nameof(AppsUsagesReportManager.GetAppsUsageYears)), ValueMember = "= Fields.Item" } });
            ReportParameters.Add(new ReportParameter("OfficeNumber", ReportParameterType.Integer, null) { Visible = true, AvailableValues = { DataSource = Source(nameof(AppsUsagesReportManager.GetAppsUsageOffices)), ValueMember = "= Fields.OfficeNumber", DisplayMember = "= Fields.OfficeDescription" } });
            // Defaults to true. Its choices bind Aktiv as the value and TrueFalse as the text, the
            // same names as the properties of TrueFalseData.
            ReportParameters.Add(new ReportParameter("BenutzerAnzeigen", ReportParameterType.Boolean, true) { Visible = true, AvailableValues = { DataSource = Source(nameof(AppsUsagesReportManager.GetTrueFalseData)), ValueMember = "= Fields.Aktiv", DisplayMember = "= Fields.TrueFalse" } });
            Filters.Add(new Filter("= Fields.Jahr", FilterOperator.Equal, "= Parameters.Jahr.Value"));
            Filters.Add(new Filter("= Fields.OfficeNumber", FilterOperator.Equal, "= Parameters.OfficeNumber.Value"));
        }

        /// <summary>
        /// Gives each parameter a separate source object naming one method of
        /// AppsUsagesReportManager.
        /// </summary>
        private static ObjectDataSource Source(string dataMember)
        {
            return new ObjectDataSource { DataSource = typeof(AppsUsagesReportManager), DataMember = dataMember };
        }
    }
}
