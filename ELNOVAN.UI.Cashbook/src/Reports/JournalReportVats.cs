/*
 * Telerik report that lists journal entries grouped by account, filtered to the chosen accounts
 * and months; the constructor builds this layout.
 */
using System.Drawing.Printing;
using Telerik.Reporting;
using Telerik.Reporting.Drawing;

namespace ELNOVAN.UI.Cashbook.Reports
{
    public partial class JournalReportVats : Telerik.Reporting.Report
    {
        /// <summary>
        /// Builds the sections, data sources and parameters before the report is used.
        /// </summary>
        public JournalReportVats()
        {
            //
            // Required for telerik Reporting designer support
            //
            this.InitializeComponent();
        }
    }
}
