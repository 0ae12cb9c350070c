/*
 * Supplies the data for an offices overview report from a static list of all offices, which is
 * fetched on first read and shared by every instance until the internal setter replaces it.
 */
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Cache;
using System.Collections.Generic;

namespace ELNOVAN.UI.Management.Reports
{
    public class OfficesOverviewReportManager
    {
        #region Private Fields

        private static List<Office> officesOverview;

        #endregion Private Fields

        #region Public Properties

        public static List<Office> OfficesOverview
        {
            get {
                if (officesOverview == null) {
                    // If GetOffices returns null, nothing is cached and the next read queries
                    // again.
                    officesOverview = new CP.Management.Management().GetOffices();
                }

                return officesOverview;
            }

            internal set {
                officesOverview = value;
            }
        }

        #endregion Public Properties

        #region Public Methods

        public IEnumerable<Office> GetOfficesOverviewData()
        {
            return OfficesOverview;
        }

        #endregion Public Methods
    }
}
