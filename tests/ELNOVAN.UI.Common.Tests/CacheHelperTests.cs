/*
 * Checks that CacheHelper loads booking templates into AccountsCache again after the cached lists
 * were cleared, instead of treating them as already loaded. FakeCashbook answers every call with
 * one new template. A single item in each list after the second round therefore shows that the
 * service was called again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.UI.Common.Cache;
using Xunit;

namespace ELNOVAN.UI.Common.Tests
{
    /// <summary>
    /// The application server: each client has one booking template, with and without a regex.
    /// </summary>
    public class FakeCashbook : CP.Cashbook.Cashbook, ICashbook
    {
        public new List<BuchungVorlage> GetBookingTemplates(Guid mandantID)
        {
            return new List<BuchungVorlage> { new BuchungVorlage() };
        }

        public new List<BuchungVorlage> GetBookingTemplatesWithRegex(Guid mandantID)
        {
            return new List<BuchungVorlage> { new BuchungVorlage() };
        }
    }

    public class CacheHelperTests
    {
        [Fact]
        public async Task EmptiedTemplateListsAreLoadedAgain()
        {
            // A current user is set before any load, giving a random client GUID and the year
            // 2024.
            SecurityUserCache.Current = new SecurityUser(new User(), Guid.NewGuid(), 2024);
            await CacheHelper.LoadAllActiveBookingTemplatesAsync();
            await CacheHelper.LoadAllActiveBookingTemplatesWithRegexAsync();

            // The shared static lists are emptied in place rather than replaced, so the helper
            // must notice an empty list and load it again.
            AccountsCache.AllBookingTemplates.Clear();
            AccountsCache.AllBookingTemplatesWithRegex.Clear();
            await CacheHelper.LoadAllActiveBookingTemplatesAsync();
            await CacheHelper.LoadAllActiveBookingTemplatesWithRegexAsync();

            // Exactly one item in each list: the reload filled them again.
            Assert.Single(AccountsCache.AllBookingTemplates);
            Assert.Single(AccountsCache.AllBookingTemplatesWithRegex);
        }
    }
}
