using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Management.Localization;
using System.Collections.Generic;
using System.Linq;

namespace ELNOVAN.UI.Management.Reports
{
    /// <summary>
    /// Class for report manager in apps usages report.
    /// </summary>
    public class AppsUsagesReportManager
    {
        /// <summary>
        /// Shared by all instances; filled on first read and kept for the process, so later changes
        /// to the usages table are seen only after the setter resets it.
        /// </summary>
        private static List<AppsUsage> appsUsages = null;
        /// <summary>
        /// Gets the list of apps usages from usages table.
        /// </summary>
        public static List<AppsUsage> AppsUsages
        {
            get
            {
                if (appsUsages == null)
                {
                    // Blocks on the async call so the property can stay synchronous; the list is
                    // loaded for the office of the current user and is never reloaded while it is
                    // non-null.
                    appsUsages = new CP.Management.Management().GetAppsUsagesAsync(SecurityUserCache.Current.OfficeID, SecurityUserCache.Current).GetAwaiter().GetResult();
                }
                return appsUsages;
            }
            internal set
            {
                appsUsages = value;
            }
        }

        /// <summary>
        /// Returns the list of apps usage, with at least one usage.
        /// </summary>
        /// <returns>The apps usages, filtered.</returns>
        public IEnumerable<AppsUsage> GetAppsUsageData()
        {
            // Leaves out the All and UsagesReport entries, and any row whose four app counts are
            // all zero.
            return
                AppsUsages.Where
                (
                    a => a.AppUsageIdentification != AppIdentification.All &&
                    a.AppUsageIdentification != AppIdentification.UsagesReport &&
                    (
                        a.CountAppBanking > 0 ||
                        a.CountAppBetriebsdaten > 0 ||
                        a.CountAppCash > 0 ||
                        a.CountAppTaltanor > 0
                    )
                )
                .ToList();
        }

        /// <summary>
        /// Returns the list of years that exists in the apps usages list.
        /// </summary>
        /// <returns>The availables years in usages apps list.</returns>
        public IEnumerable<int> GetAppsUsageYears()
        {
            // Years come from every usage row, including the entries filtered out of the report
            // data; the order is the order of first appearance.
            return AppsUsages.GroupBy(a => a.Jahr).Select(g => g.Key).ToList();
        }

        /// <summary>
        /// Returns the list of distinct offices in apps usages list.
        /// </summary>
        /// <returns>The distinct offices in apps usages list.</returns>
        public IEnumerable<OfficeData> GetAppsUsageOffices()
        {
            IEnumerable<ELNOVAN.Common.Management.Office> officesList = new CP.Management.Management().GetOfficesSelective(SecurityUserCache.Current);

            // Only offices that have report data count, so an office whose rows all have zero
            // counts is not listed.
            List<int> appsUsageOfficesList =
                GetAppsUsageData()
                    .GroupBy(a => a.OfficeNumber).Select(g => g.Key).ToList();

            List<OfficeData> appsUsageOfficeData = new List<OfficeData>();
            foreach (ELNOVAN.Common.Management.Office officeEntry in officesList)
            {
                // Find returns 0 when nothing matches, so an office number of 0 is never listed
                // even if it has usages.
                if(appsUsageOfficesList.Find(o=>o.ToString() == officeEntry.OfficeNumber.ToString()) > 0)
                    appsUsageOfficeData.Add(
                        new OfficeData()
                        {
                            OfficeNumber = officeEntry.OfficeNumber,
                            OfficeDescription = string.Format("{0} - {1}", officeEntry.OfficeNumber.ToString(), officeEntry.Description)
                        });
            }

            // Sorted by number so the office choice shows in a stable order whatever order the
            // offices were read in.
            return appsUsageOfficeData.OrderBy(o=>o.OfficeNumber).ToList();
        }

        /// <summary>
        /// Returns the true false data.
        /// <para>The default data uses the <see cref="ManagementLocalization.ReportBenutzerAnzeigen"/>
        /// and <see cref="ManagementLocalization.ReportBenutzerAusblenden"/> to create the <see cref="TrueFalseData"/> list.</para>
        /// </summary>
        /// <returns>The true false data.</returns>
        public IEnumerable<TrueFalseData> GetTrueFalseData()
        {
            return new List<TrueFalseData>()
            {
                new TrueFalseData()
                {
                    // Aktiv true pairs with the show-users text and false with the hide-users
                    // text.
                    Aktiv = true,
                    TrueFalse = ManagementLocalization.ReportBenutzerAnzeigen
                },
                new TrueFalseData()
                {
                    Aktiv = false,
                    TrueFalse = ManagementLocalization.ReportBenutzerAusblenden
                },
            };
        }
    }
}
