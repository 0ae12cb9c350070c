/*
 * Tests the cash book's view models, report manager and cost-unit service against static fakes
 * without opening a window. xUnit builds a new instance for each test, so the constructor runs
 * first every time and puts every shared static back into a known state. That state is a dialog
 * fake that hands out one temp file, a security user whose client starts its financial year in
 * July, an emptied accounts cache and empty fake lists. Dispose removes the file afterwards. Work
 * that commands start asynchronously is awaited by polling: AlertAsync waits for the alerts the
 * dialog fake records, and other tests wait on a screen's data or on the fake's saves. Module
 * builds the module view model without running its constructor, and Screen builds the
 * booking-template screen on top of it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.WinBiz;
using ELNOVAN.UI.Cashbook.Commands.FinanceAccountCashbook;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Cashbook.Reports;
using ELNOVAN.UI.Cashbook.Services.CostUnitInformation;
using ELNOVAN.UI.Cashbook.ViewModels;
using ELNOVAN.UI.Cashbook.ViewModels.BookingTemplates;
using ELNOVAN.UI.Cashbook.ViewModels.CostUnit;
using ELNOVAN.UI.Cashbook.ViewModels.CostUnitInformation;
using ELNOVAN.UI.Cashbook.ViewModels.Reporting;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.ViewModels;
using Xunit;

namespace ELNOVAN.UI.Cashbook.Tests
{
    /// <summary>
    /// The cash book's jobs that run without WPF: the opening balance of a new finance account, the journal report data,
    /// the report parameter lists, the cost-unit information and the booking-template XML export and import. Services
    /// are the fakes of Fakes.cs.
    /// </summary>
    public class CashbookTests : IDisposable
    {
        /// <summary>
        /// GetTempFileName creates an empty file and returns its path. The dialog fake hands this
        /// same path to both export and import, so an export is read back by the import that
        /// follows, and a test can write the file an import will read.
        /// </summary>
        private readonly string file = Path.GetTempFileName();
        private readonly FakeDialogService dialogs = new FakeDialogService();

        public CashbookTests()
        {
            dialogs.File = file;
            // The dialog fake becomes the global dialog service, which is how the screens' alerts
            // and file choices reach it.
            DialogService.Current = dialogs;
            // Financial year from July: in 2024 the accounting year runs from 1.7.2023.
            SecurityUserCache.Current = new SecurityUser(new User(), Guid.NewGuid(), 2024)
            {
                CurrentMandant = new Mandant { StartFinancialYear = new DateTime(2020, 7, 1), DurationMonthsFirstFinancialYear = 12 }
            };
            // The cache is reset together with the fake lists below, so a test cannot see accounts
            // from an earlier test.
            AccountsCache.ResetCache();
            FakeAccounting.NominalAccounts = new List<Sachkonto>();
            FakeCashbook.Entries = new List<Buchung>();
            FakeCashbook.FinancialAccounts = new List<Sachkonto>();
            FakeCashbook.Balances = new Dictionary<string, decimal>();
            FakeCashbook.Stored = new List<BuchungVorlage>();
            FakeCashbook.Saved = new List<BuchungVorlage>();
            FakeCashbook.Deleted = new List<BuchungVorlage>();
            // Null means nothing has been saved yet; the cost-unit test polls until it becomes
            // non-null.
            FakeCashbook.SavedCostUnits = null;
        }

        public void Dispose()
        {
            // Runs after each test, so every test gets a fresh temp file.
            File.Delete(file);
        }

        /// <summary>
        /// A negative balance goes to credit as a positive amount (-250 gives Haben 250) and a
        /// positive balance goes to debit (300 gives Soll 300). Zero fills neither side. The date
        /// is the first day of the accounting year that the constructor's client and business year
        /// give.
        /// </summary>
        [Theory]
        [InlineData(-250, null, 250)]
        [InlineData(300, 300, null)]
        [InlineData(0, null, null)]
        public void OpeningBalanceOfANewFinanceAccountIsBookedOnItsSideAtTheYearStart(int balance, int? soll, int? haben)
        {
            var entry = SelectNewFinanceAccountCommand.CreateAccountBalanceAccountEntry("1020", balance);

            Assert.True(entry.Saldobuchung);
            Assert.Equal("1020", entry.Konto);
            Assert.Equal(new DateTime(2023, 7, 1), entry.Buchungsdatum);
            Assert.Equal((decimal?)soll, entry.Soll);
            Assert.Equal((decimal?)haben, entry.Haben);
        }

        /// <summary>
        /// Trace: account 1000 opens at 100. The 30 debit on 4000 against 1000 is mirrored as a 30
        /// credit, giving 70, and the 5 credit is mirrored as a 5 debit, giving 75. Account 4000
        /// opens at 10, then 10 + 30 = 40, 40 - 5 = 35 and 35 + 7 = 42. So the running balance adds
        /// debit and subtracts credit. Opening rows have ID 0, and bookings are numbered 1 to 5
        /// across accounts in row order.
        /// </summary>
        [Fact]
        public void JournalShowsEachAccountFromItsOpeningBalanceWithBookingsAgainstFinanceAccountsMirrored()
        {
            FakeCashbook.FinancialAccounts = new List<Sachkonto> { new Sachkonto { SachkontoNr = "1000", Description = "Kasse" } };
            FakeAccounting.NominalAccounts = new List<Sachkonto> { new Sachkonto { SachkontoNr = "1000", Description = "Kasse" }, new Sachkonto { SachkontoNr = "4000", Description = "Futter" } };
            FakeCashbook.Balances = new Dictionary<string, decimal> { ["1000"] = 100m, ["4000"] = 10m };
            FakeCashbook.Entries = new List<Buchung>
            {
                new Buchung { Konto = "4000", Gegenkonto = "1000", Soll = 30m, Buchungsdatum = new DateTime(2023, 8, 1) },
                new Buchung { Konto = "4000", Gegenkonto = "1000", Haben = 5m, Buchungsdatum = new DateTime(2023, 9, 1) },
                new Buchung { Konto = "4000", Gegenkonto = "6000", Soll = 7m, Buchungsdatum = new DateTime(2023, 10, 1) },
            };

            var rows = new ReportManager().GetJournalData().ToList();

            // Per account: the carried-forward balance, then its bookings with the running balance; 1000 holds the
            // mirrored bookings (debit and credit swapped), the booking against 6000 (no finance account) is not mirrored.
            Assert.Equal(new[] { "1000", "1000", "1000", "4000", "4000", "4000", "4000" }, rows.Select(r => r.Buchung.Konto));
            Assert.Equal(new[] { 100m, 70m, 75m, 10m, 40m, 35m, 42m }, rows.Select(r => r.Saldo));
            Assert.Equal(new[] { 0, 1, 2, 0, 3, 4, 5 }, rows.Select(r => r.ID));
            Assert.Equal(CashbookLocalization.Saldovortrag, rows[0].Buchung.Buchungstext);
            Assert.Equal(new DateTime(2023, 7, 1), rows[0].Buchung.Buchungsdatum);
            Assert.Equal(30m, rows[1].Buchung.Haben);
            Assert.Equal("4000", rows[1].Buchung.Gegenkonto);
            Assert.Equal("Futter", rows[1].GegenkontoDescription);
        }

        [Fact]
        public void ReportParametersOfferTheTwelveMonthsAndActiveOrInactive()
        {
            var manager = new ReportManager();
            // The culture is set before the month data is read, because the month names are
            // expected in German.
            CultureInfo.CurrentCulture = new CultureInfo("de-CH");

            Assert.Equal(Enumerable.Range(1, 12), manager.GetMonthData().Select(m => m.Monat));
            Assert.Equal(new[] { "Januar", "Dezember" }, new[] { manager.GetMonthData().First().Monatname, manager.GetMonthData().Last().Monatname });
            Assert.Equal(new[] { (true, "Aktiviert"), (false, "Deaktiviert") }, manager.GetTrueFalseData().Select(t => (t.Aktiv, t.TrueFalse)));
        }

        [Fact]
        public void EachNominalAccountReportVariantShowsOnlyItsColumns()
        {
            // The text boxes are read through reflection with NonPublic and Instance, since the
            // designer does not expose them.
            bool Shows(Telerik.Reporting.Report report, string item) =>
                ((Telerik.Reporting.TextBox)typeof(NominalAccountsBasicsReportCostsVats).GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(report)).Style.Visible;

            var variants = new Telerik.Reporting.Report[] { new NominalAccountsBasicsReport(), new NominalAccountsBasicsReportCosts(), new NominalAccountsBasicsReportVats(), new NominalAccountsBasicsReportCostsVats() };

            // Variants that include costs show the cost-unit column, and variants that include VAT
            // show the tax-code column; the base variant shows neither.
            Assert.Equal(new[] { false, true, false, true }, variants.Select(r => Shows(r, "txtKostenkonto")));
            Assert.Equal(new[] { false, false, true, true }, variants.Select(r => Shows(r, "txtSteuercode")));
        }

        [Fact]
        public void EveryReportTheReportScreensNameBuildsWithTheTextsItsDesignerLeavesToItsResources()
        {
            // The report screens as CashbookViewModel creates them (its constructor needs WPF).
            CultureInfo.CurrentCulture = new CultureInfo("de-CH");
            var module = Module();
            var screens = new BaseViewModel[]
            {
                new ReportingViewModel(module, "JournalReport", true, true), new ReportingViewModel(module, "CostUnitReport", false, true),
                new ReportingViewModel(module, "VatJournalReport", true, false), new ReportingViewModel(module, "AccountsSummaryReport", true, true),
                new ReportingViewModel(module, "JournalReportWithSaldo", false, false), new NominalAccountBasicsReportingViewModel(module),
                new CostUnitBasicsReportingViewModel(module), new ReportingViewModel(module, "VatCodesBasicsReport", false, false),
                new ReportingViewModel(module, "BookingTemplatesBasicsReport", true, true),
            };
            var typeNames = new HashSet<string>();
            // Each of the four combinations of showing cost units and using a VAT method is
            // applied to the client. Every screen is then activated, so it picks its report for
            // that combination, and deactivated again. The set keeps each distinct report type
            // once.
            foreach (var (costs, vats) in new[] { (false, VatMethod.None), (true, VatMethod.None), (false, VatMethod.Effective), (true, VatMethod.Effective) })
            {
                SecurityUserCache.Current.CurrentMandant.ShowCostUnit = costs;
                SecurityUserCache.Current.CurrentMandant.VatMethod = vats;
                foreach (var screen in screens)
                {
                    screen.Activated();
                    typeNames.Add(((Telerik.Reporting.TypeReportSource)screen.GetType().GetProperty("JournalReportSource").GetValue(screen)).TypeName);
                    screen.Deactivated();
                }
            }

            var emptyBoxes = new HashSet<string>();
            foreach (var typeName in typeNames)
            {
                // GetType with throwOnError true makes a report name that does not resolve fail
                // the test instead of being skipped.
                var report = Activator.CreateInstance(Type.GetType(typeName, true));
                // DeclaredOnly reads each class level once while walking up the hierarchy, which
                // also reaches private fields of designer base classes. The walk stops at the
                // Telerik Report base so its own fields are left out.
                for (var type = report.GetType(); type != typeof(Telerik.Reporting.Report); type = type.BaseType)
                {
                    emptyBoxes.UnionWith(type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .Select(f => f.GetValue(report)).OfType<Telerik.Reporting.TextBox>().Where(b => b.Value == null).Select(b => b.Name));
                }
            }

            // 23 variants of 9 screens; only upper header cells that the designer gives no text, in code or in resources, stay empty.
            Assert.Equal(23, typeNames.Count);
            Assert.Equal(new[] { "lblBuchungstext1", "lblGegenkonto1", "lblKostenkonto1", "lblSachkonto1" }, emptyBoxes.OrderBy(n => n));
        }

        [Fact]
        public async Task ExportedBookingTemplatesImportAgainWithTheirValues()
        {
            // Every field of the template is set except Haben, which checks that an unset amount
            // survives the round trip as null.
            var template = new BuchungVorlage
            {
                Buchungstext = "Miete", Konto = "1000", Gegenkonto = "6000", Soll = 120.5m, Journal = "J1", SteuerArt = 1,
                SteuerCode = "V77", SteuerSatz = 7.7m, SteuerBetrag = 8.62m, Kostenträger = "K1",
            };
            FakeCashbook.Stored = new List<BuchungVorlage> { template, new BuchungVorlage { Buchungstext = "Bar" } };
            var screen = Screen();

            screen.ExportCommand.Execute(null);
            // Each alert marks the end of a command, so the import starts only after the export
            // has written the file.
            await AlertAsync(1);
            screen.ImportAndAppendCommand.Execute(null);
            await AlertAsync(2);

            Assert.Equal(new[] { CashbookLocalization.ExportSuccessfullyFinishedTitle, CashbookLocalization.ImportSuccessfulTitle }, dialogs.AlertTitles);
            // The import offers the file type the export wrote.
            Assert.Single(dialogs.Filters.Distinct());
            // Appending leaves the existing templates in place; only Import-and-delete removes
            // them.
            Assert.Empty(FakeCashbook.Deleted);
            var imported = FakeCashbook.Saved[0];
            Assert.Equal(
                new object[] { "Miete", "1000", "6000", 120.5m, null, "J1", 1, "V77", 7.7m, 8.62m, "K1" },
                new object[] { imported.Buchungstext, imported.Konto, imported.Gegenkonto, imported.Soll, imported.Haben, imported.Journal, imported.SteuerArt, imported.SteuerCode, imported.SteuerSatz, imported.SteuerBetrag, imported.Kostenträger });
            Assert.Equal("Bar", FakeCashbook.Saved[1].Buchungstext);
            // The second template has only a text, so its amounts stay empty after import.
            Assert.Null(FakeCashbook.Saved[1].Soll);
        }

        [Fact]
        public void ChoosingAVatCodeForATemplateSetsItsKindRateAndAmount()
        {
            var screen = Screen();
            screen.CurrentBookingTemplate = new BuchungVorlage { Soll = 100m };

            screen.SelectedVat = new Mehrwertsteuer { Code = "V77", Art = 1, Satz = 7.7m };

            var template = screen.CurrentBookingTemplate;
            // Amount = 100 × 7.7 / 100 = 7.7, taken from the debit because the template has no
            // credit.
            Assert.Equal(new object[] { 1, "V77", 7.7m, 7.7m }, new object[] { template.SteuerArt, template.SteuerCode, template.SteuerSatz, template.SteuerBetrag });
        }

        [Fact]
        public void AChosenVatAmountFollowsTheTemplatesDebitOrCredit()
        {
            var screen = Screen();
            screen.CurrentBookingTemplate = new BuchungVorlage { Soll = 100m };
            screen.SelectedVat = new Mehrwertsteuer { Code = "V77", Art = 1, Satz = 7.7m };

            // The VAT code stays selected while the amounts change. The tax amount is recomputed
            // from the new side: 200 × 7.7 / 100 = 15.4.
            screen.CurrentBookingTemplate.Soll = null;
            screen.CurrentBookingTemplate.Haben = 200m;

            Assert.Equal(15.4m, screen.CurrentBookingTemplate.SteuerBetrag);
        }

        [Fact]
        public async Task ImportAndDeleteRemovesTheListedTemplatesFirst()
        {
            FakeCashbook.Stored = new List<BuchungVorlage> { new BuchungVorlage { Buchungstext = "A" } };
            // Every element is present but most are empty. Soll holds text that is not a number,
            // and it is imported as null rather than failing the file.
            File.WriteAllText(file, "<Buchungsvorlagen><Buchungsvorlage><Buchungstext>Neu</Buchungstext><Konto /><Gegenkonto /><Soll>abc</Soll><Haben />"
                + "<Journal /><SteuerArt /><SteuerCode /><SteuerSatz /><SteuerBetrag /><Kostentraeger /></Buchungsvorlage></Buchungsvorlagen>");
            var screen = Screen();

            screen.ImportAndDeleteCommand.Execute(null);
            await AlertAsync(1);

            // The listed template was deleted and the file's one template saved.
            Assert.Equal("A", FakeCashbook.Deleted.Single().Buchungstext);
            Assert.Equal("Neu", FakeCashbook.Saved.Single().Buchungstext);
            Assert.Null(FakeCashbook.Saved.Single().Soll);
        }

        [Fact]
        public async Task ImportAndDeleteOfAMalformedFileKeepsTheListedTemplates()
        {
            FakeCashbook.Stored = new List<BuchungVorlage> { new BuchungVorlage { Buchungstext = "A" } };
            // The XML is cut off, so it cannot be parsed.
            File.WriteAllText(file, "<Buchungsvorlagen><Buchungsvorlage>");
            var screen = Screen();

            screen.ImportAndDeleteCommand.Execute(null);
            await AlertAsync(1);

            Assert.Equal(CashbookLocalization.ImportNotSuccessfulTitle, dialogs.AlertTitles.Single());
            // Nothing was deleted, which shows the delete runs only after the file has been read
            // successfully.
            Assert.Empty(FakeCashbook.Deleted);
            Assert.Empty(FakeCashbook.Saved);
        }

        [Fact]
        public async Task AFileWithoutAnElementImportsNothingAndSaysSo()
        {
            // Unlike the empty elements in the import-and-delete test, here the elements are
            // missing altogether, which makes the whole import fail.
            File.WriteAllText(file, "<Buchungsvorlagen><Buchungsvorlage><Buchungstext>Neu</Buchungstext></Buchungsvorlage></Buchungsvorlagen>");
            var screen = Screen();

            screen.ImportAndAppendCommand.Execute(null);
            await AlertAsync(1);

            Assert.Equal(CashbookLocalization.ImportNotSuccessfulTitle, dialogs.AlertTitles.Single());
            Assert.Empty(FakeCashbook.Saved);
        }

        [Fact]
        public async Task SwitchingATopCostUnitSwitchesItsSubUnitsOnConfirmationAndTheSaveSendsTheChanged()
        {
            // 120 is the only number that begins with 12, so it is the unit expected to follow 12;
            // 13 must stay unchanged.
            FakeAccounting.CostUnits = new List<Kostenkonto>
            {
                new Kostenkonto { KostenkontoNr = "12", Aktiv = true },
                new Kostenkonto { KostenkontoNr = "120", Aktiv = true },
                new Kostenkonto { KostenkontoNr = "13", Aktiv = true },
            };
            var module = Module();
            var screen = new CostUnitListViewModel(module);
            screen.Activated();
            // Polls for at most 400 × 50 ms = 20 s until loading has finished. The loop ends
            // without failing, and a timeout shows up in the assertions below.
            for (var i = 0; i < 400 && (screen.IsBusy || screen.AllCostUnits.Count == 0); i++)
            {
                await Task.Delay(50);
            }

            // Setting Aktiv to false on 12 goes through the confirmation via the dialog fake,
            // which must confirm for 120 to follow.
            screen.AllCostUnits[0].Aktiv = false;
            // Activation built a single menu entry, the save, which is run here.
            module.Menu.Single().Command.Execute(null);
            for (var i = 0; i < 400 && FakeCashbook.SavedCostUnits == null; i++)
            {
                await Task.Delay(50);
            }

            Assert.Equal(new[] { false, false, true }, screen.AllCostUnits.Select(c => c.Aktiv));
            // Only the two changed units are sent; 13 is left out.
            Assert.Equal(new[] { "12", "120" }, FakeCashbook.SavedCostUnits.Select(c => c.KostenkontoNr));
        }

        [Fact]
        public async Task CostUnitInformationComparesTheLedgerOfTheCostUnitAccountsWithTheCostUnits()
        {
            var service = new WinBizCostUnitInformationService();
            // The service's private data field is filled directly, so the service works on these
            // entries without reading an accounting database.
            typeof(WinBizCostUnitInformationService).GetField("winBizData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(service, new WinBizDataPoolEntity
            {
                CostUnits = new List<WinBizCostUnit> { new WinBizCostUnit { AccountNumber = "K1" }, new WinBizCostUnit { AccountNumber = "K2" } },
                NominalAccounts = new[] { "1000", "2000", "3000", "4000" }.Select(n => new WinBizNominalAccount { AccountNumber = n }).ToList(),
                JournalEntries = new List<WinBizJournalEntry>
                {
                    new WinBizJournalEntry { DebitAccount = "4000", CreditAccount = "1000", Amount = 100m, CostJournal = new WinBizCostJournal { CostUnitAccountNr = "K1", AmountDebit = 100m } },
                    new WinBizJournalEntry { DebitAccount = "1000", CreditAccount = "3000", Amount = 200m, CostJournal = new WinBizCostJournal { CostUnitAccountNr = "K2", AmountCredit = 200m } },
                    new WinBizJournalEntry { DebitAccount = "4000", CreditAccount = "1000", Amount = 50m },
                    new WinBizJournalEntry { DebitAccount = "1000", CreditAccount = "2000", Amount = 500m },
                },
            });
            var module = Module();
            // An entry is added beforehand so the test can show that activating the screen empties
            // the menu.
            module.Menu.Add(new MenuViewModel("Save", null));
            var screen = new CostUnitInformationViewModel(module);
            // The wrapper says the data can be read. Without it the screen would ask the service,
            // whose check does not look at the injected data.
            typeof(CostUnitInformationViewModel).GetField("costUnitInformationService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, new ReadableService(service));

            screen.Activated();
            for (var i = 0; i < 400 && screen.NominalAccounts.Count == 0; i++)
            {
                await Task.Delay(50);
            }

            // The unsplit 50 on 4000 shows as the difference; the balance-sheet booking 1000/2000 stays out.
            Assert.Empty(module.Menu);
            Assert.Equal(new[] { null, "3000", "4000" }, screen.NominalAccounts.Select(n => n.SachkontoNr));
            // Profit: 3000 has 200 credit and 4000 has 100 + 50 debit, so 200 - 150 = 50. Cost
            // units: K2 has 200 credit and K1 has 100 debit, so 100. Difference: 100 - 50 = 50.
            // The 500 booking between 1000 and 2000 touches no profit account and does not count.
            Assert.Equal((50m, 100m, 50m), (screen.ProfitFinancialAccounts, screen.BalanceCostUnits, screen.Difference));
            // Index 2 is 4000, after the leading empty entry and 3000.
            screen.NominalAccount = screen.NominalAccounts[2];
            // Only the split booking on 4000 is listed, with its counter-account 1000 as Konto;
            // the unsplit 50 carries no cost unit.
            Assert.Equal(new[] { ("1000", "K1") }, screen.AccountingDataList.Select(a => (a.Konto, a.Kostenträger)));
        }

        [Fact]
        public async Task ChangingTheCostUnitAfterANominalAccountOffersAndShowsAllOfTheNewCostUnit()
        {
            var service = new WinBizCostUnitInformationService();
            typeof(WinBizCostUnitInformationService).GetField("winBizData", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(service, new WinBizDataPoolEntity
            {
                CostUnits = new List<WinBizCostUnit> { new WinBizCostUnit { AccountNumber = "K1" }, new WinBizCostUnit { AccountNumber = "K2" } },
                NominalAccounts = new[] { "3000", "4000" }.Select(n => new WinBizNominalAccount { AccountNumber = n }).ToList(),
                JournalEntries = new[] { ("4000", "K1"), ("4000", "K2"), ("3000", "K2") }.Select(e => new WinBizJournalEntry
                    { DebitAccount = e.Item1, CreditAccount = "1000", Amount = 10m, CostJournal = new WinBizCostJournal { CostUnitAccountNr = e.Item2, AmountDebit = 10m } }).ToList(),
            });
            var screen = new CostUnitInformationViewModel(Module());
            typeof(CostUnitInformationViewModel).GetField("costUnitInformationService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(screen, new ReadableService(service));
            // Activation is awaited directly here instead of polled, so the lists are loaded
            // before selections are made.
            await screen.ActivateAsync();

            screen.NominalAccount = screen.NominalAccounts[2];
            // Choosing a cost unit after an account lists that cost unit's bookings on every
            // account. The K2 bookings on 4000 and 3000 both appear, even though 4000 was chosen.
            screen.CostUnit = screen.CostUnits[2];

            // The account list still offers every account after the cost unit changes.
            Assert.Equal(new[] { null, "3000", "4000" }, screen.NominalAccounts.Select(n => n.SachkontoNr));
            Assert.Equal(new[] { "4000", "3000" }, screen.AccountingDataList.Select(a => a.Gegenkonto));
        }

        /// <summary>
        /// The WinBiz service with its data read: the check for the WinBiz database answers yes.
        /// </summary>
        private class ReadableService : ICostUnitInformationService
        {
            private readonly WinBizCostUnitInformationService service;

            public ReadableService(WinBizCostUnitInformationService service) => this.service = service;

            /// <summary>
            /// Always true; every other member passes straight through to the wrapped service.
            /// </summary>
            public Task<bool> CanReadFromAccountingSoftwareAsync() => Task.FromResult(true);

            public Task<List<Kostenkonto>> GetCostUnitsAsync() => service.GetCostUnitsAsync();

            public Task<List<Sachkonto>> GetNominalAccountsAsync() => service.GetNominalAccountsAsync();

            public Task<List<WinBizBuchung>> GetAccountingDataAsync() => service.GetAccountingDataAsync();

            public Task<decimal> GetDebitFinancialAccountingAsync(List<WinBizBuchung> winBizAccounts) => service.GetDebitFinancialAccountingAsync(winBizAccounts);

            public Task<decimal> GetCreditFinancialAccountingAsync(List<WinBizBuchung> winBizAccounts) => service.GetCreditFinancialAccountingAsync(winBizAccounts);

            public Task<decimal> GetBalanceCostUnitsAsync() => service.GetBalanceCostUnitsAsync();
        }

        /// <summary>
        /// The booking-template screen with the templates listed, as OpenBookingTemplatesCommand leaves it, and its menu
        /// built by activation.
        /// </summary>
        private static BookingTemplatesViewModel Screen()
        {
            var screen = new BookingTemplatesViewModel(Module());
            // Stored templates are copied into the screen's list before activation, as it would
            // hold them when opened. Export and Import-and-delete work on this list.
            FakeCashbook.Stored.ForEach(screen.BookingTemplates.Add);
            screen.Activated();
            return screen;
        }

        /// <summary>
        /// The module view model with its menu. Its constructor also builds the booking-entry screen, whose grid is a WPF
        /// type Mono cannot load; the screens get the module view model without it.
        /// </summary>
        private static CashbookViewModel Module()
        {
            // GetUninitializedObject creates the instance without running any constructor, so all
            // its fields keep their defaults. Only the private menu field is filled, so screens
            // built on it must touch nothing but the menu.
            var module = (CashbookViewModel)FormatterServices.GetUninitializedObject(typeof(CashbookViewModel));
            typeof(CashbookViewModel).GetField("menu", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(module, new ObservableCollection<MenuViewModel>());
            return module;
        }

        private async Task AlertAsync(int count)
        {
            // Polls for at most 400 × 50 ms = 20 s. The check is at least count, so an extra alert
            // does not fail here; the tests compare the exact titles themselves.
            for (var i = 0; i < 400 && dialogs.AlertTitles.Count < count; i++)
            {
                await Task.Delay(50);
            }

            Assert.True(dialogs.AlertTitles.Count >= count);
        }
    }
}
