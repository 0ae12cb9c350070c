/*
 * Checks what the management report managers compute from the data held by FakeManagement and the
 * managers' static fields. This covers the yearly overview with per-day client counts, the
 * per-office invoice data and its office filter, the app usage rows, years and offices, the user
 * query for each list filter, and the all-demo check. xUnit creates a new instance for every test,
 * so the constructor rebuilds the two offices before each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Management.Model;
using ELNOVAN.UI.Management.Reports;
using ELNOVAN.UI.Management.ViewModels.Users;
using Xunit;

namespace ELNOVAN.UI.Management.Tests
{
    /// <summary>
    /// The data the management reports show, read through the facade from the configured service (FakeManagement).
    /// The report caches are static, so the tests that set them run one after the other.
    /// </summary>
    [Collection("report data")]
    public class ReportTests
    {
        /// <summary>
        /// The key date is fixed, but the offices get new ids on each run, so tests compare against
        /// these fields rather than literal guids.
        /// </summary>
        private static readonly DateTime KeyDate = new DateTime(2024, 12, 31);
        private static readonly Office OfficeA = new Office { OfficeID = Guid.NewGuid(), OfficeNumber = 1 };
        private static readonly Office OfficeB = new Office { OfficeID = Guid.NewGuid(), OfficeNumber = 2 };

        /// <summary>
        /// Office A has three clients, one of them a demo, plus a client user created ten days
        /// before the key date, a role-2 user and one bank contract. Office B has the shared client
        /// again and two client users created on the key date, one of them for a demo client.
        /// </summary>
        public ReportTests()
        {
            var mandant = new Mandant { MandantID = Guid.NewGuid(), IsDemoMandant = false };
            FakeManagement.AppsUsageDataItems = new List<TreuhandstelleAppsUsageDataItem>
            {
                new TreuhandstelleAppsUsageDataItem
                {
                    Office = OfficeA,
                    Mandants = new List<Mandant> { mandant, new Mandant { IsDemoMandant = false }, new Mandant { IsDemoMandant = true } },
                    Users = new List<User>
                    {
                        Client(KeyDate.AddDays(-10), mandant),
                        new User { RolesMember = 2, UserType = 0 }
                    },
                    HausbankWithContracts = new List<Hausbank> { new Hausbank { MandantID = mandant.MandantID } }
                },
                new TreuhandstelleAppsUsageDataItem
                {
                    Office = OfficeB,
                    Mandants = new List<Mandant> { mandant },
                    Users = new List<User> { Client(KeyDate, mandant), Client(KeyDate, new Mandant { IsDemoMandant = true }) },
                    HausbankWithContracts = new List<Hausbank>()
                }
            };
        }

        [Fact]
        public void ManagementOverview_SumsTheOfficesAndCountsTheClientsOfEachDay()
        {
            var data = new ReportManager().GetManagementSummaryData(KeyDate);

            Assert.Equal(2, data.Offices.Count);
            // Expects three non-demo clients (two in A, one in B) and one demo, then three client
            // users (one in A, two in B) and one role-2 user.
            Assert.Equal(3, data.MandantCount);
            Assert.Equal(1, data.DemoMandantCount);
            Assert.Equal(3, data.ClientCount);
            Assert.Equal(1, data.AdministrativeClientCount);
            Assert.Equal(1, data.ClxNovaCount);
            Assert.Equal(365, data.ClientCountsByDate.Count);
            // Index i stands for the key date minus i days, the last one 364 days back. Day 0
            // counts A's client and B's non-demo one, giving 2; day 10 only A's, giving 1; day 11
            // none.
            Assert.Equal(KeyDate.AddDays(-364), data.ClientCountsByDate.Last().Date);
            // A client counts from its creation day on, and only with a client that is no demo.
            Assert.Equal(new[] { 2, 1, 0 }, new[] { 0, 10, 11 }.Select(i => data.ClientCountsByDate[i].ClientCount));
        }

        [Fact]
        public void InvoiceReport_CountsEachOfficeAndJoinsTheContractsToTheirClients()
        {
            var officeA = new ReportManager().GetTreuhandstelleAppsUsageDataItems(KeyDate).First();

            Assert.Equal(2, officeA.MandantCount);
            Assert.Equal(1, officeA.DemoMandantCount);
            Assert.Equal(1, officeA.LicenseCount);
            // The contract holds only a MandantID and gets the office's client object with that
            // id.
            Assert.Same(officeA.Mandants[0], officeA.HausbankWithContracts[0].Mandant);
        }

        [Theory]
        [InlineData("B", 1)]
        [InlineData("no guid", 2)]
        [InlineData("other", 0)]
        [InlineData(null, 2)]
        public void InvoiceReport_OfficeParameterLimitsTheOffices(string office, int expectedCount)
        {
            // "B" maps to office B's id and "other" to a fresh guid that no office has; "no guid"
            // and null pass as they are. A guid limits the list to its office, so the fresh one
            // gives none, while unreadable text or null gives both offices.
            string officeId = office == "B" ? OfficeB.OfficeID.ToString() : office == "other" ? Guid.NewGuid().ToString() : office;

            var items = new ReportManager().GetTreuhandstelleAppsUsageDataItems(KeyDate, officeId).ToList();

            Assert.Equal(expectedCount, items.Count);
            Assert.True(office != "B" || items[0].Office == OfficeB);
        }

        [Fact]
        public void AppsUsageReport_ListsUsedAppsWithTheirYearsAndOffices()
        {
            // Set straight into the manager's static field. The All and UsagesReport rows, and
            // office 3's row with no counts, are not expected in the usage data.
            AppsUsagesReportManager.AppsUsages = new List<AppsUsage>
            {
                new AppsUsage { AppUsageIdentification = AppIdentification.All, Jahr = 2022, OfficeNumber = 1, CountAppCash = 5 },
                new AppsUsage { AppUsageIdentification = AppIdentification.UsagesReport, Jahr = 2022, OfficeNumber = 1, CountAppCash = 5 },
                new AppsUsage { AppUsageIdentification = AppIdentification.AppCash, Jahr = 2023, OfficeNumber = 3 },
                new AppsUsage { AppUsageIdentification = AppIdentification.AppCash, Jahr = 2023, OfficeNumber = 1, CountAppCash = 2 },
                new AppsUsage { AppUsageIdentification = AppIdentification.AppBanking, Jahr = 2024, OfficeNumber = 2, CountAppBanking = 1 }
            };
            FakeManagement.Offices = new List<Office>
            {
                new Office { OfficeNumber = 3, Description = "C" },
                new Office { OfficeNumber = 2, Description = "B" },
                new Office { OfficeNumber = 1, Description = "A" }
            };
            // Offices are given in reverse number order, yet the expected list is sorted and
            // labelled number, dash, description, with office 3 left out. The years still include
            // 2022, whose rows are left out of the data.
            var manager = new AppsUsagesReportManager();

            Assert.Equal(new[] { 1, 2 }, manager.GetAppsUsageData().Select(a => a.OfficeNumber));
            Assert.Equal(new[] { 2022, 2023, 2024 }, manager.GetAppsUsageYears());
            Assert.Equal(new[] { "1 - A", "2 - B" }, manager.GetAppsUsageOffices().Select(o => o.OfficeDescription));
        }

        [Theory]
        [InlineData(UserFilterType.All, null, false)]
        [InlineData(UserFilterType.OnlySameMandant, null, true)]
        [InlineData(UserFilterType.RoleSimpleUser, Role.SimpleUser, false)]
        [InlineData(UserFilterType.RoleMandant, Role.Mandant, false)]
        [InlineData(UserFilterType.RoleProfiUser, Role.ProfiUser, false)]
        public void UsersReport_AsksForTheUsersOfTheListsFilter(UserFilterType filterType, Role? expectedRole, bool expectedSameMandant)
        {
            // The report reads the filter from the list view model placed in a static field; the
            // cached overview is cleared so that this call asks FakeManagement again.
            var list = new UsersOverviewListViewModel(null) { SelectedUserFilter = new UserFilterModel("filter", filterType) };
            UsersOverviewReportManager.UsersOverviewListViewModel = list;
            UsersOverviewReportManager.UsersOverview = null;

            new UsersOverviewReportManager().GetUsersOverviewData();

            // The active list asks for the users that are not deleted.
            Assert.Equal((false, expectedRole, expectedSameMandant), FakeManagement.LastUserQuery);
        }

        [Theory]
        [InlineData(null, false)]
        [InlineData(new bool[0], true)]
        [InlineData(new[] { true, false }, false)]
        [InlineData(new[] { true, true }, true)]
        public void HasOnlyDemoMandants(bool[] demoFlags, bool expected)
        {
            // A null array gives a null list, which counts as not only demo; an empty list counts
            // as only demo.
            var mandants = demoFlags?.Select(d => new Mandant { IsDemoMandant = d }).ToList();

            Assert.Equal(expected, ReportManager.HasOnlyDemoMandants(mandants));
        }

        private static User Client(DateTime createdOn, Mandant mandant)
        {
            // Role 1 and user type 0 make the user count as a client, and its one client is what
            // the per-day count checks for being a demo.
            return new User { RolesMember = 1, UserType = 0, CreateTS = createdOn, Mandants = new List<Mandant> { mandant } };
        }
    }
}
