/*
 * Loads per-office apps-usage items from the CP management layer for the current security user,
 * fills in derived counts on each item, and can narrow the list to one office.
 * GetManagementSummaryData calls that method without an office filter, totals the counts across
 * all offices, and builds a 365-day series of client counts ending at the key date. A default
 * 365-day series and two static helpers, one for demo-mandant checks and one for an October 31
 * cut-off, complete the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Diagrams.Core;
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Management.Reports
{
    public class ReportManager
    {
        public IEnumerable<TreuhandstelleAppsUsageDataItem> GetTreuhandstelleAppsUsageDataItems(DateTime keyDate, string officeIdString = null)
        {
            // Get AppsUsage for Offices
            var appsUsageDataItems = new ELNOVAN.CP.Management.Management().GetTreuhandstelleAppsUsageDataItems(SecurityUserCache.Current, keyDate);

            // Assign Mandant-Objects to HausbankID for Clx.NOVA Details
            foreach (var appsUsageDataItem in appsUsageDataItems)
            {
                // Assign Mandant-Objects to HausbankID for Clx.NOVA Details
                foreach (var hausbankWithContract in appsUsageDataItem.HausbankWithContracts)
                {
                    // Find yields null when none of the item's mandants has this MandantID, so
                    // Mandant can stay null.
                    hausbankWithContract.Mandant = appsUsageDataItem.Mandants.Find(m => m.MandantID == hausbankWithContract.MandantID);
                }
                appsUsageDataItem.DemoMandantCount = appsUsageDataItem.Mandants.Count(m => m.IsDemoMandant == true);
				// Any mandant whose demo flag is not true counts here, so this count and the demo
				// count together cover every mandant of the item.
				appsUsageDataItem.MandantCount = appsUsageDataItem.Mandants.Count(m => m.IsDemoMandant != true);
                appsUsageDataItem.LicenseCount = appsUsageDataItem.Users.Where(u => u.UserType == (int)UserType.Jallero).Count(u => u.RolesMember == (int)Role.Mandant && u.IsDemoUser != true);
				// Filters on the same user type, role and demo conditions as LicenseCount, so both
				// values come out equal; the Kmu pair below behaves the same way.
				appsUsageDataItem.ClientCount = appsUsageDataItem.Users.Where(u => u.UserType == (int)UserType.Jallero).Count(u => u.IsDemoUser != true && u.RolesMember == (int)Role.Mandant);
				appsUsageDataItem.LicenseCountKmu = appsUsageDataItem.Users.Where(u => u.UserType == (int)UserType.Kmu).Count(u => u.RolesMember == (int)Role.Mandant && u.IsDemoUser != true);
				appsUsageDataItem.ClientCountKmu = appsUsageDataItem.Users.Where(u => u.UserType == (int)UserType.Kmu).Count(u => u.IsDemoUser != true && u.RolesMember == (int)Role.Mandant);
				// Any user whose `RolesMember` is not `Role.Mandant` counts as administrative,
				// whatever the user type or demo flag.
				appsUsageDataItem.AdministrativeClientCount = appsUsageDataItem.Users.Count(u => u.RolesMember != (int)Role.Mandant);
                // One per hausbank-with-contract entry, not per distinct mandant.
                appsUsageDataItem.ClxNovaCount = appsUsageDataItem.HausbankWithContracts.Count;
            }

            if (!String.IsNullOrEmpty(officeIdString))
            {
                Guid officeId;
                // An id that is not a valid Guid returns every item unfiltered, while a valid id
                // with no match returns an empty list.
                if (!Guid.TryParse(officeIdString, out officeId)) 
                    return appsUsageDataItems;
                // Items without an Office are dropped whenever a valid office id is given.
                appsUsageDataItems = appsUsageDataItems.Where(i => (i.Office != null) && (i.Office.OfficeID == officeId)).ToList();
            }

            return appsUsageDataItems;
        }

        public ManagementSummaryData GetManagementSummaryData(DateTime keyDate)
        {
            var appsUsageData = GetTreuhandstelleAppsUsageDataItems(keyDate);
            if (appsUsageData == null) return null;

            var result = new ManagementSummaryData();
            result.Offices.Clear();
            // Reuses the sequence when it is already an array, so the sums below do not enumerate
            // it again.
            var appsUsageDataArray = appsUsageData as TreuhandstelleAppsUsageDataItem[] ?? appsUsageData.ToArray();
            appsUsageDataArray.ToList().ForEach(result.Offices.Add);
            result.DemoMandantCount = appsUsageDataArray.Sum(i => i.DemoMandantCount);
            result.MandantCount = appsUsageDataArray.Sum(i => i.MandantCount);
            result.LicenseCount = appsUsageDataArray.Sum(i => i.LicenseCount);
            result.ClientCount = appsUsageDataArray.Sum(i => i.ClientCount);
			result.AdministrativeClientCount = appsUsageDataArray.Sum(i => i.AdministrativeClientCount);
            result.ClxNovaCount = appsUsageDataArray.Sum(i => i.ClxNovaCount);

            var mandants = new List<Mandant>();
            Array.ForEach(appsUsageDataArray, i => mandants.AddRange(i.Mandants));

            // Aggregate Client-Counts for every Day to get Average usage in future
            var clientCountsByDate = new List<ManagementOverviewClientCountItem>();
            var date = keyDate;

            // Index 0 holds keyDate and each step goes back one day, so the last entry is keyDate
            // minus 364 days.
            for (int i = 0; i < 365; i++)
            {
                // The mandant, role and deletion checks use current data, so only CreateTS varies
                // with the date; a user created two days before keyDate counts in entries 0 to 2
                // only.
                clientCountsByDate.Add(
                    new ManagementOverviewClientCountItem
                    {
                        Date = date,
                        ClientCount = appsUsageDataArray.Sum(i1 => i1.Users.Count(u => (u.Mandants != null) && (u.Mandants.Any(m => (m.IsDemoMandant != true && m.DeleteTS == null)) && (u.RolesMember == (int)Role.Mandant) && (u.CreateTS <= date))))
                    });
                date = date.AddDays(-1);
            }

            result.ClientCountsByDate.Clear();
            clientCountsByDate.ForEach(result.ClientCountsByDate.Add);

            return result;
        }

        public List<ManagementOverviewClientCountItem> GetDefaultManagementOverviewClientCountItems()
        {
            var items = new List<ManagementOverviewClientCountItem>();
            var date = DateTime.Today;

            // ClientCount equals the day offset, 0 for today up to 364 for the oldest entry.
            for (int i = 0; i < 365; i++)
            {
                items.Add(new ManagementOverviewClientCountItem
                              {
                                  Date = date,
                                  ClientCount = i
                              });
                date = date.AddDays(-1);
            }

            return items;
        }

		public static bool HasOnlyDemoMandants(IList<Mandant> mandants)
		{
			// A null list gives false, but an empty list gives true because All holds vacuously.
			return mandants != null && mandants.All(m => m.IsDemoMandant == true);
		}

		public static DateTime GetLastUsageTime()
		{
			var today = DateTime.Now;
			// Uses local time; from October through December it returns October 31 of this year,
			// including dates in October before the 31st, and otherwise October 31 of the previous
			// year.
			return today.Month >= 10 ? new DateTime(today.Year, 10, 31) : new DateTime(today.Year - 1, 10, 31);
		}

    }
}
