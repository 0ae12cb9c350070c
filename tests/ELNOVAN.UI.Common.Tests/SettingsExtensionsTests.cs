/*
 * Checks the extension methods that turn client and user settings, held as key and text value,
 * into typed values. A shared list holds one key for two years and one key with no year. The tests
 * cover the entry of a given year, the first entry when no year is given, the type's default for
 * an absent year, and parsing an enum. User settings fall back to the caller's default, and an
 * unreadable guid gives Guid.Empty.
 */
using System;
using System.Collections.Generic;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Extensions;
using Xunit;

namespace ELNOVAN.UI.Common.Tests
{
    public class SettingsExtensionsTests
    {
        /// <summary>
        /// No test changes this list, so the tests can share it; the 2023 entry comes first.
        /// </summary>
        private static readonly List<MandantSetting> MandantSettings = new List<MandantSetting>
        {
            new MandantSetting { Key = "WinBiz9ImportOrder", Value = "10", Jahr = 2023 },
            new MandantSetting { Key = "WinBiz9ImportOrder", Value = "42", Jahr = 2024 },
            new MandantSetting { Key = "VatMethod", Value = "Saldo" },
        };

        [Fact]
        public void ClientSettingOfAYearIsReadFromThatYear()
        {
            Assert.Equal(42, MandantSettings.GetMandantSetting<int>("WinBiz9ImportOrder", 2024));
        }

        [Theory]
        [InlineData(null, 10)]
        [InlineData(2022, 0)]
        public void WithoutYearTheFirstEntryCountsAndAMissingYearGivesTheDefault(int? year, int expected)
        {
            // With a null year the 2023 entry, first in the list, gives 10; year 2022 matches no
            // entry, so default(int), 0, comes back.
            Assert.Equal(expected, MandantSettings.GetMandantSetting<int>("WinBiz9ImportOrder", year));
        }

        [Fact]
        public void ClientSettingIsReadAsEnum()
        {
            Assert.Equal(VatMethod.Saldo, MandantSettings.GetMandantSettingAsEnum<VatMethod>("VatMethod"));
        }

        [Fact]
        public void UserSettingFallsBackToTheGivenDefaultOnlyWhenMissing()
        {
            var userSettings = new List<UserSetting> { new UserSetting { Key = "CurrentYear", Value = "2024" } };

            Assert.Equal(2024, userSettings.GetUserSetting("CurrentYear", 2000));
            Assert.Equal(2000, userSettings.GetUserSetting("Missing", 2000));
            Assert.Equal(2000, ((List<UserSetting>)null).GetUserSetting("CurrentYear", 2000));
        }

        [Theory]
        [InlineData("not a guid")]
        [InlineData(null)]
        public void UnreadableGuidSettingGivesEmptyGuid(string value)
        {
            var userSettings = new List<UserSetting> { new UserSetting { Key = "CurrentMandant", Value = value } };

            Assert.Equal(Guid.Empty, userSettings.GetUserSettingAsGuid("CurrentMandant"));
        }
    }
}
