/*
 * Seeds a new, database-free context with ELNOVANDbInitialData and checks what gets stored:
 * offices, one admin per office, each user's licence settings, the currencies and the running
 * assembly version. SeedContext puts TestDbSet lists in place of five sets and makes SaveChanges
 * do nothing, so Seed's additions stay in memory where they can be counted. Seeded builds a fresh
 * context for each test, so no test sees rows added by another. The version test does not call
 * Seed; it fills AppVersion with an old row first and then calls UpdateVersion.
 */
using System.Linq;
using System.Reflection;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using Xunit;

namespace ELNOVAN.DAL.Tests
{
    public class InitialDataTests
    {
        /// <summary>
        /// The context of a new database, its sets held in memory; saving writes nothing.
        /// </summary>
        private class SeedContext : ELNOVANDbContext
        {
            public SeedContext()
            {
                // Seed adds its rows to these five sets, and here they are plain lists, so a test
                // can count and query them after seeding.
                AppVersion = new TestDbSet<AppVersion>();
                Offices = new TestDbSet<Office>();
                Users = new TestDbSet<User>();
                UserSettings = new TestDbSet<UserSetting>();
                Waehrungs = new TestDbSet<Waehrung>();
            }

            /// <summary>
            /// Returning 0 means none of Seed's saves reach a database; the added rows exist only
            /// in the TestDbSet lists.
            /// </summary>
            public override int SaveChanges() => 0;
        }

        /// <summary>
        /// Builds a new context on every call, so each test starts from a freshly seeded set of
        /// rows.
        /// </summary>
        private static SeedContext Seeded()
        {
            var context = new SeedContext();
            ELNOVANDbInitialData.Seed(context);
            return context;
        }

        [Fact]
        public void Seed_gives_each_office_one_admin_and_stores_version_and_currencies()
        {
            SeedContext context = Seeded();

            // There are 40 users against 39 offices; the loop below finds exactly one admin per
            // office, so one more user is seeded besides them.
            Assert.Equal(39, context.Offices.Count());
            Assert.Equal(40, context.Users.Count());
            foreach (Office office in context.Offices)
            {
                // Assert.Single fails on zero matches and also on two, so an office with a missing
                // admin or a doubled admin fails the test. The cast lets the stored int be
                // compared with the Role enum.
                User admin = Assert.Single(context.Users, u => u.OfficeID == office.OfficeID && u.RolesMember == (int)Role.Admin);
                // For example, an office numbered 101 must have an admin named Admin101 whose
                // KundenNr is "101".
                Assert.Equal("Admin" + office.OfficeNumber, admin.UserName);
                Assert.Equal(office.OfficeNumber.ToString(), admin.KundenNr);
            }
            Assert.Equal("Lindau", context.Users.Single(u => u.UserName == "Admin999").Ort);
            // Assert.Equal compares sequences element by element, so CHF must be stored before
            // EUR.
            Assert.Equal(new[] { "CHF", "EUR" }, context.Waehrungs.Select(w => w.WaehrungsCode));
            // The expected value is read from the DAL assembly when the test runs, so it follows
            // the build's version instead of being fixed in the test.
            Assert.Equal(typeof(ELNOVANDbContext).Assembly.GetName().Version.ToString(), context.AppVersion.Single().Version);
        }

        [Theory]
        [InlineData("TestSuperAdmin", true)]
        [InlineData("Admin999", true)]
        [InlineData("Admin101", false)]
        public void Licences_go_in_full_to_super_admin_and_test_office_else_data_management_and_reports(string userName, bool allLicences)
        {
            SeedContext context = Seeded();
            User user = context.Users.Single(u => u.UserName == userName);

            // Keys are sorted so that the comparison ignores the order in which Seed added the
            // settings.
            var keys = context.UserSettings.Where(s => s.UserID == user.UserID).Select(s => s.Key).OrderBy(k => k).ToList();

            // A user with full licences gets one setting per UserLicenseType name; any other user
            // gets only DataManagement and Reports.
            var expected = allLicences
                ? System.Enum.GetNames(typeof(UserLicenseType))
                : new[] { UserLicenseType.DataManagement.ToString(), UserLicenseType.Reports.ToString() };
            // Both sides are sorted with the same default comparer, so a missing, extra or doubled
            // key makes the comparison fail.
            Assert.Equal(expected.Distinct().OrderBy(k => k), keys);
            // Checks every stored setting, not only this user's: every seeded licence value must
            // be the string "True".
            Assert.All(context.UserSettings, s => Assert.Equal("True", s.Value));
        }

        [Fact]
        public void Stored_version_is_updated_to_the_running_one()
        {
            // Starts from an empty context holding only an old version row. UpdateVersion must
            // rewrite that row, and Single also fails if a second row is added instead.
            var context = new SeedContext();
            context.AppVersion.Add(new AppVersion { Version = "0.9" });

            ELNOVANDbInitialData.UpdateVersion(context);

            Assert.Equal(typeof(ELNOVANDbContext).Assembly.GetName().Version.ToString(), context.AppVersion.Single().Version);
        }
    }
}
