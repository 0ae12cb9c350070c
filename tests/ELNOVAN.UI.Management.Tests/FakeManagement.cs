using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;

namespace ELNOVAN.UI.Management.Tests
{
    /// <summary>
    /// The host side of the tests: App.config maps IManagement to it. It re-implements the interface over the facade
    /// and answers the operations the report data reads from what the test put in, recording the user query.
    /// </summary>
    public class FakeManagement : CP.Management.Management, IManagement
    {
        public static List<TreuhandstelleAppsUsageDataItem> AppsUsageDataItems = new List<TreuhandstelleAppsUsageDataItem>();
        public static List<AppsUsage> AppsUsages = new List<AppsUsage>();
        public static List<Office> Offices = new List<Office>();
        public static (bool OnlyDeleted, Role? Role, bool OnlySameMandant) LastUserQuery;

        public new List<TreuhandstelleAppsUsageDataItem> GetTreuhandstelleAppsUsageDataItems(SecurityUser securityUser, DateTime keyDate)
        {
            return AppsUsageDataItems;
        }

        public new Task<List<AppsUsage>> GetAppsUsagesAsync(Guid officeId, SecurityUser securityUser)
        {
            return Task.FromResult(AppsUsages);
        }

        public new List<Office> GetOfficesSelective(SecurityUser securityUser)
        {
            return Offices;
        }

        public new List<User> GetUsers(SecurityUser securityUser, bool onlyDeleted, Role? role = null, bool showOnlySameMandant = false)
        {
            LastUserQuery = (onlyDeleted, role, showOnlySameMandant);
            return new List<User>();
        }
    }
}
