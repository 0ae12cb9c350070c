/*
 * Pairs a date with a client count for a management overview.
 */
using System;

namespace ELNOVAN.UI.Management.Reports
{
    public class ManagementOverviewClientCountItem
    {
        public DateTime Date { get; set; }
        public int ClientCount { get; set; }
    }
}
