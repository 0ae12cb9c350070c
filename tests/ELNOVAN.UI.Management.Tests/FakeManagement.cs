/*
 * Each test talks to this fake only through its static fields. A test fills the lists before it
 * builds a view model. The hidden operations hand those lists back or give fixed values, and the
 * save and query operations copy their arguments into fields that the test then checks. Every
 * field is static, so a value left by one test is still there for the next one unless it is reset.
 * Because the members use new, a call made through the base class type still reaches the base
 * code, while calls made through IManagement reach these members. FakeAccounting does the same for
 * a single accounting count.
 */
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
    /// and answers the operations the tests reach from what the test put in, recording the user query. An operation
    /// it does not answer would reach the facade again, and so itself.
    /// </summary>
    public class FakeManagement : CP.Management.Management, IManagement
    {
        public static List<TreuhandstelleAppsUsageDataItem> AppsUsageDataItems = new List<TreuhandstelleAppsUsageDataItem>();
        public static List<AppsUsage> AppsUsages = new List<AppsUsage>();
        public static List<Office> Offices = new List<Office>();
        /// <summary>
        /// Only the latest GetUsers call is kept, because each call overwrites the tuple. Before
        /// the first call it holds default values.
        /// </summary>
        public static (bool OnlyDeleted, Role? Role, bool OnlySameMandant) LastUserQuery;
        /// <summary>
        /// Written by GetMandants. Tests compare it with a tuple literal, so the order of the
        /// elements must match the order in the assertion.
        /// </summary>
        public static (bool OnlyDeleted, string SearchPattern, int PageSize, int PageIndex, Role? Role) LastMandantQuery;
        public static List<UserAlarm> UserAlarms = new List<UserAlarm>();
        public static List<TransitoryPostingsTemplate> Templates = new List<TransitoryPostingsTemplate>();
        public static Office SavedOffice;
        public static Mandant SavedMandant;
        /// <summary>
        /// Holds the very list reference the caller passed in, so later changes to that list show
        /// through here.
        /// </summary>
        public static List<MandantSetting> SavedMandantSettings;
        public static User SavedUser;
        /// <summary>
        /// Unlike the other saved values, this list grows with AddRange on every save and is never
        /// cleared here, so entries from earlier tests stay in it. Assertions on it therefore use
        /// Contains and never exact equality.
        /// </summary>
        public static List<UserSetting> SavedUserSettings = new List<UserSetting>();
        /// <summary>
        /// While this is non-null, GetUsersByUserGroup throws it instead of returning the member. A
        /// test that sets it has to put null back.
        /// </summary>
        public static Exception UserGroupMembersError;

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

        public new Task<List<UserAlarm>> GetUserAlarmsAsync(SecurityUser securityUser, bool onlyActiveAlarms = true)
        {
            // With the default of true the answer is always an empty list. UserAlarms is returned
            // only when the caller also asks for alarms that are not active.
            return Task.FromResult(onlyActiveAlarms ? new List<UserAlarm>() : UserAlarms);
        }

        public new Task<List<TransitoryPostingsTemplate>> GetAllTransitoryPostingTemplatesAsync(SecurityUser securityUser)
        {
            return Task.FromResult(Templates);
        }

        public new int GetMandantPageIndex(SecurityUser securityUser, bool onlyDeleted, string searchPattern, int pageSize, int pageIndex, Role? filterRole = null, User filterUser = null, bool showUnassociatedUsers = false, bool showOnlyAssignedToMe = false)
        {
            // A fixed page index. The mandant list test expects 2 both as the page shown and as
            // the page remembered for next time.
            return 2;
        }

        public new List<Mandant> GetMandants(SecurityUser securityUser, bool onlyDeleted, string searchPattern, int pageSize, int pageIndex, Role? filterRole = null, User filterUser = null, bool showUnassociatedUsers = false, bool showOnlyAssignedToMe = false)
        {
            LastMandantQuery = (onlyDeleted, searchPattern, pageSize, pageIndex, filterRole);
            // Two empty mandants whatever the filter, so the list size the test checks is 2, while
            // the total count comes separately from GetMandantCount as 25.
            return new List<Mandant> { new Mandant(), new Mandant() };
        }

        public new int GetMandantCount(SecurityUser securityUser, bool onlyDeleted, string searchPattern, Role? filterRole = null, User filterUser = null, bool showUnassociatedUsers = false, bool showOnlyAssignedToMe = false)
        {
            return 25;
        }

        public new Task<MandantSetting> GetMandantSettingAsync(SecurityUser securityUser, string key, int? year)
        {
            // No setting is found for any key or year.
            return Task.FromResult<MandantSetting>(null);
        }

        public new Task<BookingBankingDataResult> HasBookingBankingDataAsync(SecurityUser securityUser, Guid mandantId)
        {
            return Task.FromResult(new BookingBankingDataResult());
        }

        public new Task<InventarDataResult> HasInventarDataAsync(SecurityUser securityUser)
        {
            return Task.FromResult(new InventarDataResult());
        }

        public new List<User> GetUsersByMandant(SecurityUser securityUser, Mandant mandant)
        {
            return new List<User>();
        }

        public new List<UserGroup> GetBelongingUserGroupsByMandant(SecurityUser securityUser, Mandant mandant)
        {
            return new List<UserGroup>();
        }

        public new Task<bool> IsNewMandantNumberAsync(SecurityUser securityUser, int mandantNumber)
        {
            return Task.FromResult(true);
        }

        public new Task<Mandant> SaveMandantAsync(Mandant mandant, SecurityUser securityUser)
        {
            SavedMandant = mandant;
            // The ID is set after the reference is recorded. SavedMandant is the same object, so
            // it also carries the new ID, and the settings saved afterwards can be matched against
            // it.
            mandant.MandantID = Guid.NewGuid();
            return Task.FromResult(mandant);
        }

        public new Task<bool> SaveMandantSettingsAsync(List<MandantSetting> mandantSettings, SecurityUser securityUser)
        {
            SavedMandantSettings = mandantSettings;
            return Task.FromResult(true);
        }

        public new Office SaveOffice(Office office, SecurityUser securityUser)
        {
            SavedOffice = office;
            // Returns the argument unchanged. Unlike SaveMandantAsync and SaveUser, no ID is
            // assigned.
            return office;
        }

        public new User SaveUser(User user, SecurityUser securityUser)
        {
            SavedUser = user;
            // Same as SaveMandantAsync: SavedUser sees this new ID, and the user settings saved
            // next are expected to carry it.
            user.UserID = Guid.NewGuid();
            return user;
        }

        public new bool SaveUserSettings(List<UserSetting> userSettings, SecurityUser securityUser)
        {
            SavedUserSettings.AddRange(userSettings);
            return true;
        }

        public new List<UserSetting> GetUserSettings(Guid userId)
        {
            return new List<UserSetting>();
        }

        public new Office GetOffice(Guid officeId, SecurityUser securityUser)
        {
            // Echoes the requested ID in a new Office, so a caller that loads the office of a
            // mandant gets an office whose OfficeID matches that mandant's OfficeID.
            return new Office { OfficeID = officeId };
        }

        public new List<UserGroup> GetUserGroups(SecurityUser securityUser)
        {
            return new List<UserGroup>();
        }

        public new bool RemoveUserGroup(SecurityUser securityUser, UserGroup userGroup)
        {
            // Deleting any group fails. The delete test expects this to end in an alert and to
            // leave the busy state.
            throw new TimeoutException();
        }

        public new List<User> GetUsersByUserGroup(SecurityUser securityUser, UserGroup userGroup)
        {
            if (UserGroupMembersError != null)
            {
                throw UserGroupMembersError;
            }
            // A single member named "member", which the user group selection test reads back.
            return new List<User> { new User { UserName = "member" } };
        }

        public new List<Mandant> GetMandantsByUserGroup(SecurityUser securityUser, UserGroup userGroup)
        {
            // One mandant, so the group's mandant list holds exactly one entry.
            return new List<Mandant> { new Mandant() };
        }

        public new List<User> GetUsers(SecurityUser securityUser, bool onlyDeleted, Role? role = null, bool showOnlySameMandant = false)
        {
            LastUserQuery = (onlyDeleted, role, showOnlySameMandant);
            return new List<User>();
        }
    }

    /// <summary>
    /// Only CountNominalAccounts is hidden. Every other IAccounting member maps to the base class
    /// implementation.
    /// </summary>
    public class FakeAccounting : CP.Accounting.Accounting, IAccounting
    {
        public new long CountNominalAccounts(Guid mandantID, bool loadOnlyActiveAccounts = true)
        {
            // Fixed count, which the mandant confirm test expects to find as the session's
            // AccountCount.
            return 42;
        }
    }
}
