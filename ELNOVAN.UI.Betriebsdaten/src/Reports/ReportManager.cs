/*
 * Supplies the animal inventory report's ObjectDataSource by loading Inventar entries for the
 * current security user and year with the fixed argument "1217", blocking on the async call.
 */
namespace ELNOVAN.UI.Betriebsdaten.Reports
{
    using System.Collections.Generic;
    using ELNOVAN.Common.Betriebsdaten;
    using ELNOVAN.UI.Common.Cache;

    public class ReportManager
    {
        public List<Inventar> GetAnimalInventoryReportData()
        {
            var betriebsdaten = new CP.Betriebsdaten.Betriebsdaten();
            return betriebsdaten.GetInventarAsync(SecurityUserCache.Current, "1217", SecurityUserCache.Current.CurrentYear, false).GetAwaiter().GetResult();
        }
    }
}
