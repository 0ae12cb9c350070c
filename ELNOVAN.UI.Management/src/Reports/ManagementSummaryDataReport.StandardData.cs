/*
 * Holds the figures for a management summary report: six integer counts, plus two lists of items
 * for offices and for client counts by date.
 */
using System.Collections.Generic;
using ELNOVAN.Common.Management;

namespace ELNOVAN.UI.Management.Reports
{
    public class ManagementSummaryData
    {
        public int MandantCount { get; set; }
        public int DemoMandantCount { get; set; }
        public int LicenseCount { get; set; }
        public int ClientCount { get; set; }
        public int AdministrativeClientCount { get; set; }
        public int ClxNovaCount { get; set; }

        /// <summary>
        /// Both lists are get-only and start empty, so they are never null and callers fill them in
        /// place instead of replacing them.
        /// </summary>
        public List<TreuhandstelleAppsUsageDataItem> Offices { get; } = new List<TreuhandstelleAppsUsageDataItem>();
        public List<ManagementOverviewClientCountItem> ClientCountsByDate { get; } = new List<ManagementOverviewClientCountItem>();
    }
}
