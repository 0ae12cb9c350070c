/*
 * Exercises the banking view models and helpers without a UI: report lines, statement imports,
 * payment archive filters, the transfer log verdict, account matching, the default house bank, QR
 * payment saving and leaving the payment submission. xUnit makes a fresh instance per test. Its
 * constructor resets the static fakes, the dialog service and the user cache, and Dispose deletes
 * the temporary folder that statement files are written to. Screens are built on one module object
 * made without running its constructor. Several tests check the module's IsBusy flag afterwards to
 * prove that a failing job releases the screen. Results are read from the fakes' recorded calls
 * and from the alerts the dialog service collected.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.Pain002;
using ELNOVAN.Common.Banking.PaymentArchive;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.Banking.QrPayments;
using ELNOVAN.Common.Interfaces;
using ELNOVAN.UI.Banking.Commands.BookTransaction;
using ELNOVAN.UI.Banking.Commands.Common;
using ELNOVAN.UI.Banking.Commands.Hausbank;
using ELNOVAN.UI.Banking.Commands.Zahlungen;
using ELNOVAN.UI.Banking.Extensions;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.Model;
using ELNOVAN.UI.Banking.Reports;
using ELNOVAN.UI.Banking.ViewModels;
using ELNOVAN.UI.Banking.ViewModels.TransferJournal;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using Xunit;

namespace ELNOVAN.UI.Banking.Tests
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    /// <summary>
    /// The banking screens' jobs that need no WPF. The module's view model also holds the booking screens, whose
    /// base names WPF types Mono lacks, so the screens get it unconstructed (only its busy flag is used here, and the menu
    /// that one case gives it).
    /// Dialogs and the banking service are the fakes of Fakes.cs.
    /// </summary>
    public class BankingTests : IDisposable
    {
        /// <summary>
        /// The account used in statements and as the selected bank; some tests give the same number
        /// spaced in groups of four.
        /// </summary>
        private const string Iban = "CH9300762011623852957";
        /// <summary>
        /// Head of a status report for original message P-7. The transfer log cases put only a
        /// group status between this head and the tail.
        /// </summary>
        private const string Pain002Head = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Document xmlns=\"http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd\"><CstmrPmtStsRpt>" +
            "<GrpHdr><MsgId>MSG-1</MsgId><CreDtTm>2024-01-03T10:00:00</CreDtTm><InitgPty><Nm>Testbank</Nm></InitgPty></GrpHdr><OrgnlGrpInfAndSts><OrgnlMsgId>P-7</OrgnlMsgId><OrgnlMsgNmId>pain.001</OrgnlMsgNmId>";
        private const string Pain002Tail = "</OrgnlGrpInfAndSts></CstmrPmtStsRpt></Document>";
        /// <summary>
        /// A folder unique to this instance, removed again by Dispose.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "banking-" + Guid.NewGuid().ToString("N"));
        private readonly FakeDialogService dialogs = new FakeDialogService();
        /// <summary>
        /// The unconstructed module shared by every screen a test builds.
        /// </summary>
        private readonly BankingViewModel module;

        public BankingTests()
        {
            Directory.CreateDirectory(dir);
            // The dialog service and the user cache are static, so each test sets them again
            // before its screens read them.
            DialogService.Current = dialogs;
            SecurityUserCache.Current = new SecurityUser(new User(), Guid.NewGuid(), 2024) { CurrentMandant = new Mandant() };
            // The fakes keep their data in static members, and clearing them here stops one test's
            // records from leaking into the next.
            FakeBanking.Imported.Clear();
            FakeBanking.Hausbanks = new List<Hausbank>();
            FakeBanking.Lines.Clear();
            FakeBanking.Saved.Clear();
            FakeBanking.FilterError = null;
            FakeAccounting.Error = null;
            FakeManagement.Saved.Clear();
            // Made without running any constructor, so its fields stay null. A test that needs one
            // of them, such as the menu, sets it by reflection.
            module = (BankingViewModel)FormatterServices.GetUninitializedObject(typeof(BankingViewModel));
        }

        public void Dispose()
        {
            // The recursive delete also removes the statement file written by OpenStatements.
            Directory.Delete(dir, true);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ThePaymentsReportMovesAPastValutaToTheNextBankWorkingDayOnlyWhenAsked(bool changeExecutionDate)
        {
            // Three days back always lies in the past and thirty days ahead in the future,
            // whatever day the test runs.
            var past = DateTime.Today.AddDays(-3);
            var future = DateTime.Today.AddDays(30);
            // ReportManager reads its option and its payments from static members, which are set
            // here before a new instance is made.
            ReportManager.ChangeExecutionDate = changeExecutionDate;
            ReportManager.Payments = new List<IPayment> { Payment(past, 10m, "CHF"), Payment(future, 20m, "CHF") };

            var lines = new ReportManager().GetPaymets().ToList();

            // Only the past date is moved, to the next bank working day after now, and the line
            // flags the change; the future date is kept as it is.
            Assert.Equal(changeExecutionDate ? DateTime.Now.GetNextBankwerktag().ToShortDateString() : past.ToShortDateString(), lines[0].Valuta);
            Assert.Equal(changeExecutionDate, lines[0].IsValutaChangedToNextBankWorkingDay);
            Assert.Equal(future.ToShortDateString(), lines[1].Valuta);
            Assert.False(lines[1].IsValutaChangedToNextBankWorkingDay);
            // The beneficiary is joined from the name, postcode and place of the payment
            // connection.
            Assert.Equal("Muster AG, 8000 Zürich", lines[1].Begünstigter);
        }

        [Fact]
        public void ThePaymentsReportTotalsEachCurrencyWithItsCount()
        {
            ReportManager.Payments = new List<IPayment>
            {
                Payment(DateTime.Today, 10m, "EUR"), Payment(DateTime.Today, 20m, "CHF"), Payment(DateTime.Today, 5m, "EUR")
            };

            var groups = new ReportManager().GetPaymetsGroups().ToList();

            // Groups come in order of first appearance, so EUR comes before CHF. EUR sums 10 + 5 =
            // 15 over two payments, and the count is carried as text in KontoInfo.
            Assert.Equal(new[] { "EUR", "CHF" }, groups.Select(g => g.Währungscode));
            Assert.Equal(new[] { 15m, 20m }, groups.Select(g => g.Betrag));
            Assert.Equal(new[] { "2", "1" }, groups.Select(g => g.KontoInfo));
        }

        [Theory]
        [InlineData("CH93 0076 2011 6238 5295 7", true)]
        [InlineData("CH56 0483 5012 3456 7800 9", false)]
        public async Task AnMt940StatementIsImportedOnlyForTheSelectedAccount(string selectedAccount, bool imported)
        {
            // A minimal statement whose :25: field holds the account. One case selects that
            // account spaced in groups of four, which must still match; the other selects a
            // different account, which must not.
            var mt940 = "{1:F01POFICHBEAXXX}{2:O940}{4:\r\n:20:STARTUMS\r\n:25:" + Iban + "\r\n:28C:00007/001\r\n" +
                        ":60F:C240101CHF1000,00\r\n:61:2401020102C250,50NTRFNONREF\r\n:86:Gutschrift Muster AG\r\n" +
                        ":62F:C240103CHF1250,50\r\n-}";
            var statements = OpenStatements(mt940);

            await statements.ImportMt940Async(selectedAccount);

            // A matching import hands the file text unchanged to the banking service. A mismatch
            // imports nothing and raises the wrong-house-bank alert.
            Assert.Equal(imported ? new[] { mt940 } : new string[0], FakeBanking.Imported);
            Assert.Equal(imported ? 0 : 1, dialogs.Alerts.Count(a => a.StartsWith("WrongHausbankToImport")));
            // The busy flag must be off again after either outcome.
            Assert.False(module.IsBusy);
        }

        [Fact]
        public async Task AnMt940StatementWithANonNumericBankCodeReleasesTheScreenAndTellsTheUser()
        {
            // The :25: field carries a value that is not an IBAN, which must end in exactly one
            // alert and no import.
            var statements = OpenStatements("{1:F01POFICHBEAXXX}{2:O940}{4:\r\n:20:STARTUMS\r\n:25:POST/123456\r\n:28C:00007/001\r\n" +
                                            ":60F:C240101CHF1000,00\r\n:61:2401020102C250,50NTRFNONREF\r\n:86:Gutschrift Muster AG\r\n" +
                                            ":62F:C240103CHF1250,50\r\n-}");

            await statements.ImportMt940Async(Iban);

            Assert.Empty(FakeBanking.Imported);
            Assert.Single(dialogs.Alerts);
            Assert.False(module.IsBusy);
        }

        [Theory]
        [InlineData(Iban, "<Ntry><Amt Ccy=\"CHF\">250.50</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts><BookgDt><Dt>2024-01-02</Dt></BookgDt><ValDt><Dt>2024-01-02</Dt></ValDt></Ntry>", null)]
        [InlineData("CH5604835012345678009", "<Ntry><Amt Ccy=\"CHF\">250.50</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts><BookgDt><Dt>2024-01-02</Dt></BookgDt><ValDt><Dt>2024-01-02</Dt></ValDt></Ntry>", "WrongHausbankToImport")]
        [InlineData(Iban, "", "NoEntriesToImport")]
        public async Task ACamt053StatementIsImportedOnlyForAHouseBankAndWithEntries(string hausbankIban, string entries, string alert)
        {
            // The house bank list decides: only a house bank holding the statement's IBAN may
            // import.
            FakeBanking.Hausbanks = new List<Hausbank> { new Hausbank { BankKonto = hausbankIban } };
            var camt = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:camt.053.001.04\"><BkToCstmrStmt>" +
                       "<GrpHdr><MsgId>M1</MsgId><CreDtTm>2024-01-03T10:00:00</CreDtTm></GrpHdr><Stmt><Id>S1</Id><Acct><Id><IBAN>" + Iban +
                       "</IBAN></Id></Acct>" + entries + "</Stmt></BkToCstmrStmt></Document>";
            var statements = OpenStatements(camt);

            await statements.ImportCamt053Async(hausbankIban);

            // A foreign house bank and a statement without entries both leave the import list
            // empty.
            Assert.Equal(alert == null ? new[] { camt } : new string[0], FakeBanking.Imported);
            // When no alert is expected, the prefix falls back to "-", which no alert starts with,
            // so the expected count is zero.
            Assert.Equal(alert == null ? 0 : 1, dialogs.Alerts.Count(a => a.StartsWith(alert ?? "-")));
        }

        [Theory]
        [InlineData("de-CH", "Schweiz")]
        [InlineData("fr-CH", "Suisse")]
        [InlineData("it-CH", "Svizzera")]
        [InlineData("en", null)]
        public void TheCountryListNamesEachCountryInTheUsersLanguage(string language, string name)
        {
            // The display name follows the user's language, and for the English case no name is
            // expected.
            SecurityUserCache.Current.Language = language;

            var countries = CountryDataRoot.GetAllCountries();

            Assert.Equal(name, countries.Single(c => c.CountryCode == "CH").DisplayName);
            // Other countries stay in the list whatever the language.
            Assert.Contains(countries, c => c.CountryCode == "LI");
        }

        [Theory]
        [InlineData(PaymentArchiveFilterType.Stack, typeof(PaymentStackFilter))]
        [InlineData(PaymentArchiveFilterType.Interval, typeof(DateRangeFilter))]
        [InlineData(PaymentArchiveFilterType.BookingState, typeof(BookEntriesFilter))]
        public async Task ThePaymentArchiveListsThePaymentsOfTheSelectedFilter(PaymentArchiveFilterType filterType, Type filter)
        {
            // Every selection is filled in, so whichever filter is chosen finds its inputs.
            var archive = new ELNOVAN.UI.Banking.ViewModels.PaymentArchive.PaymentArchiveViewModel(module);
            var stapel = new Stapel { StapelId = Guid.NewGuid(), WaehrungsCode = "CHF" };
            FakeBanking.Payments = new List<IPayment> { Payment(DateTime.Today, 1m, "CHF") };
            archive.SelectedStapel = stapel;
            archive.SelectedMaxItem = 20;
            archive.SelectedDateTimeFrom = new DateTime(2024, 1, 1);
            archive.SelectedDateTimeTo = new DateTime(2024, 12, 31);
            // The last booking state in the list must arrive in the filter as UpdatedBookingData.
            archive.SelectedBookingEntryState = archive.BookingEntryStateList.Last();
            archive.SelectedFilter = archive.FilterList.Single(f => f.FilterType == filterType);

            // Builds the filter for the selected type, hands it to the banking service and shows
            // the payments that come back.
            await archive.ExecuteInitFilterAsync();

            Assert.IsType(filter, FakeBanking.LastFilter);
            Assert.Equal(FakeBanking.Payments, archive.ZahlungList);
            // Each filter must carry only its own values: stack id, currency and maximum count;
            // the date range; or the booking state.
            switch (FakeBanking.LastFilter)
            {
                case PaymentStackFilter s:
                    Assert.Equal((stapel.StapelId, "CHF", (int?)20), (s.StapelId, s.WaehrungsCode, s.MaxItems));
                    break;
                case DateRangeFilter d:
                    Assert.Equal((archive.SelectedDateTimeFrom, archive.SelectedDateTimeTo), (d.From, d.To));
                    break;
                case BookEntriesFilter b:
                    Assert.Equal(BookingEntryState.UpdatedBookingData, b.State);
                    break;
            }
        }

        [Fact]
        public async Task TheStackFilterWithoutAStackListsNothing()
        {
            var archive = new ELNOVAN.UI.Banking.ViewModels.PaymentArchive.PaymentArchiveViewModel(module);
            // Cleared so that any query made now would show up.
            FakeBanking.LastFilter = null;
            archive.SelectedFilter = archive.FilterList.Single(f => f.FilterType == PaymentArchiveFilterType.Stack);

            // Without a selected stack, no query is sent and the list stays empty.
            await archive.ExecuteInitFilterAsync();

            Assert.Null(FakeBanking.LastFilter);
            Assert.Empty(archive.ZahlungList);
        }

        [Fact]
        public async Task AFailedArchiveQueryReleasesTheScreen()
        {
            var archive = new ELNOVAN.UI.Banking.ViewModels.PaymentArchive.PaymentArchiveViewModel(module);
            archive.SelectedFilter = archive.FilterList.Single(f => f.FilterType == PaymentArchiveFilterType.Interval);
            // The fake throws this from its filter query.
            FakeBanking.FilterError = new TimeoutException("server unreachable");

            // The error reaches the caller, yet the busy flag set for the query must still be
            // cleared.
            await Assert.ThrowsAsync<TimeoutException>(() => archive.ExecuteInitFilterAsync());

            Assert.False(module.IsBusy);
        }

        [Fact]
        public void AFailedFilterSaveIsReportedAsFailedInsteadOfCrashing()
        {
            var archive = new ELNOVAN.UI.Banking.ViewModels.PaymentArchive.PaymentArchiveViewModel(module);
            // Completion arguments as a background worker hands them over after its job threw.
            var failed = new System.ComponentModel.RunWorkerCompletedEventArgs(null, new TimeoutException("server unreachable"), false);

            // The completion handler turns the error into the single FilterSaveFailed alert
            // instead of rethrowing it.
            new ELNOVAN.UI.Banking.Commands.PaymentArchive.SaveFilterCommand(archive).ExecuteAsyncCompleted(null, failed);

            Assert.Equal(new[] { BankingLocalization.FilterSaveFailed }, dialogs.Alerts);
        }

        [Theory]
        [InlineData(null, TransferJournalLogViewType.KeineAntwort, true)]
        [InlineData("BEGIN_HEADER\nPOSTFINANCE\nEND_HEADER\nBEGIN_ERROR_NUMB\n0\nEND_ERROR_NUMB\n", TransferJournalLogViewType.Konsolidiert, true)]
        [InlineData("BEGIN_HEADER\nPOSTFINANCE\nEND_HEADER\nBEGIN_ERROR_NUMB\n17\nEND_ERROR_NUMB\n", TransferJournalLogViewType.NotValidProcessingErrorsAndOrders, false)]
        [InlineData(Pain002Head + "<GrpSts>ACCP</GrpSts>" + Pain002Tail, TransferJournalLogViewType.ValidOrders, true)]
        [InlineData(Pain002Head + "<GrpSts>RJCT</GrpSts>" + Pain002Tail, TransferJournalLogViewType.NotValidProcessingErrorsAndOrders, false)]
        public async Task TheTransferLogShowsTheBanksVerdict(string response, TransferJournalLogViewType verdict, bool success)
        {
            var log = new TransferJournalLogViewModel(module);
            var hausbank = new Hausbank { BankInstitut = "Testbank", BankPLZ = "8000", BankOrt = "Zürich" };
            // A null response stands for no log file at all.
            var file = response == null ? null : new StapelLogFile { FileContents = System.Text.Encoding.UTF8.GetBytes(response) };

            // Fills the log screen from the file's bytes and the house bank's address fields.
            await ResponseLogFileHelper.PrepareLogAsync(log, file, hausbank);

            // No file gives KeineAntwort and counts as success, and so does error number 0 as
            // Konsolidiert. A rejected group status or a non-zero error number is a failure.
            Assert.Equal(verdict, log.LogViewType);
            Assert.Equal(success, log.IsSuccess);
            // The content is shown as decoded text, and it is empty when there is no file.
            Assert.Equal(response ?? string.Empty, log.LogFileContent);
            Assert.Equal("Testbank, 8000 Zürich", log.HausbankAddress);
            Assert.True(log.IsHeaderSelected);
        }

        [Fact]
        public async Task AccountMatchingListsTheBookingsOfTheHouseBanksLedgerAccountAndProposesUnlinkedOnes()
        {
            // One statement line is already linked to a ledger booking by its id; the other line
            // is open and has no booking.
            var linkedLine = new ELNOVAN.Common.Banking.Kontoauszug { KontoauszugID = Guid.NewGuid(), TransactionDate = new DateTime(2024, 1, 2), Gutschrift = 250.50m };
            var openLine = new ELNOVAN.Common.Banking.Kontoauszug { KontoauszugID = Guid.NewGuid(), TransactionDate = new DateTime(2024, 1, 3), Belastung = 80m };
            var linked = new Buchung { KontoauszugID = linkedLine.KontoauszugID, Buchungsdatum = linkedLine.TransactionDate, Soll = 250.50m };
            // This booking has the open line's date and the same amount as its debit, so it is the
            // proposal. The booking of 81 differs only in amount and must not be proposed.
            var proposal = new Buchung { Buchungsdatum = openLine.TransactionDate, Haben = 80m };
            var other = new Buchung { Buchungsdatum = openLine.TransactionDate, Haben = 81m };
            // A pending booking already linked to the first line.
            var pending = new ZahlungBuchung { KontoauszugID = linkedLine.KontoauszugID, Buchungsdatum = linkedLine.TransactionDate };
            // The house bank is stored spaced in groups of four, yet it must match the selected
            // bank's unspaced number and supply its ledger account 1020.
            FakeBanking.Hausbanks = new List<Hausbank> { new Hausbank { BankKonto = "CH93 0076 2011 6238 5295 7", Sachkonto = "1020" } };
            FakeBanking.Lines.AddRange(new[] { linkedLine, openLine });
            FakeBanking.Pending = new List<ZahlungBuchung> { pending };
            FakeCashbook.Ledger = new List<Buchung> { linked, proposal, other };
            // The ledger account list offers 1020 among others, so the screen can select it.
            AccountsCache.AllActiveNominalAccounts = new List<Sachkonto> { new Sachkonto { SachkontoNr = "1000" }, new Sachkonto { SachkontoNr = "1020" } };
            var matching = new ELNOVAN.UI.Banking.ViewModels.Kontoabgleich.KontoabgleichViewModel(module) { SelectedKontoabgleichBank = new KontoabgleichBank { KontoNr = Iban } };

            await matching.Init();

            Assert.Equal("1020", matching.SelectedSachkonto.SachkontoNr);
            // Both the ledger bookings and the pending bookings are fetched for account 1020.
            Assert.Equal(("1020", "1020"), (FakeCashbook.SachkontoNr, FakeBanking.PendingKontoNr));
            // Ledger bookings come first, then pending ones.
            Assert.Equal(new IBooking[] { linked, proposal, other, pending }, matching.AccountingEntries);
            // A line's references are the bookings that carry its id, ledger and pending alike. An
            // unlinked line instead gets the booking that matches it on date and amount.
            Assert.Equal(new IBooking[] { linked, pending }, linkedLine.ReferencedBookingList);
            Assert.Equal(new IBooking[] { proposal }, openLine.ReferencedBookingList);
            // With a pending booking listed, the definitive booking command is enabled.
            Assert.True(matching.DefinitelyBookCommand.CanExecute(null));
        }

        [Fact]
        public async Task APendingBookingWhoseDefinitiveSaveFailsIsKept()
        {
            var pending = new ZahlungBuchung { Buchungsdatum = new DateTime(2024, 1, 3), Haben = 80m };
            var matching = new ELNOVAN.UI.Banking.ViewModels.Kontoabgleich.KontoabgleichViewModel(module);
            matching.AccountingEntries.Add(pending);
            // The fake accounting service reports this error on save.
            FakeAccounting.Error = "Konto fehlt";

            await ((DefinitelyBookCommand)matching.DefinitelyBookCommand).ExecuteAsync(null);

            // The failed save stores nothing, leaves the pending booking undeleted and tells the
            // user once.
            Assert.Empty(FakeBanking.Saved);
            Assert.Null(pending.DeleteTS);
            Assert.Single(dialogs.Alerts);
            Assert.False(module.IsBusy);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task SavingAnUnmarkedHouseBankClearsTheDefaultOnlyWhenItHeldIt(bool heldDefault)
        {
            var hausbank = new Hausbank { HausbankID = Guid.NewGuid() };
            // The stored default is either this house bank's id or some other id.
            var stored = heldDefault ? hausbank.HausbankID : Guid.NewGuid();
            FakeManagement.Settings = new List<MandantSetting> { new MandantSetting { Key = ELNOVAN.Common.Localization.MandantSettingStrings.DefaultHausbank, Value = stored.ToString() } };

            await new SetDefaultHausbankCommand(module).ExecuteAsync(hausbank);

            // The setting is saved with a null value only when it held this house bank; otherwise
            // nothing is saved.
            Assert.Equal(heldDefault ? new string[] { null } : new string[0], FakeManagement.Saved.Select(s => s.Value));
        }

        [Fact]
        public async Task SavingAQrPaymentThatFailsValidationReleasesTheScreen()
        {
            // Only the receiver's IBAN is filled in, which is too little for the save to validate.
            var qr = new ELNOVAN.UI.Banking.ViewModels.Zahlungen.QrEinzahlungsschein.QrEinzahlungsscheinViewModel(module)
            {
                QrPayment = new QrPayment { PaymentReceiverAddress = new QrPaymentAddress { Iban = Iban } }
            };

            // The validation failure must show one alert and release the busy flag.
            await ((SaveQrPaymentCommand)qr.SaveAndEnterAccountingDataCommand).ExecuteAsync(null);

            Assert.False(module.IsBusy);
            Assert.Single(dialogs.Alerts);
        }

        [Fact]
        public void LeavingThePaymentSubmissionAlsoLeavesItsStepOnShow()
        {
            // The module's constructor never ran, so the private menu field is filled by
            // reflection before the submission screen uses it.
            typeof(BankingViewModel).GetField("menu", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(module, new ObservableCollection<ELNOVAN.UI.Common.ViewModels.MenuViewModel>());
            var submit = new ELNOVAN.UI.Banking.ViewModels.SubmitPayments.SubmitPaymentsViewModel(module);
            // Stops activation from loading payments, so the list holds only the one payment added
            // below.
            submit.SelectPaymentsViewModel.LoadDataWhenActivated = false;
            submit.Activated();
            submit.SelectPaymentsViewModel.ZahlungList.Add(Payment(DateTime.Today, 10m, "CHF"));

            // Leaving the submission must also leave the step on show, which empties its payment
            // list.
            submit.Deactivated();

            Assert.Empty(submit.SelectPaymentsViewModel.ZahlungList);
        }

        private ELNOVAN.UI.Banking.ViewModels.Kontoauszug.KontoauszugViewModel OpenStatements(string content)
        {
            // The statement is written to a file in this test's folder, and the fake dialog offers
            // it as the file the user picks.
            var file = Path.Combine(dir, "statement.txt");
            File.WriteAllText(file, content);
            dialogs.FilesToOpen = new List<string> { file };
            var statements = new ELNOVAN.UI.Banking.ViewModels.Kontoauszug.KontoauszugViewModel(module);
            // The screen's bank is set to the IBAN, while the import call's own argument names the
            // account chosen for the import.
            statements.KontoabgleichBank = new KontoabgleichBank { KontoNr = Iban };
            return statements;
        }

        private static Zahlung Payment(DateTime executionDate, decimal amount, string currency)
        {
            // A payment with just the fields that the report and archive tests read.
            return new Zahlung
            {
                Ausführungsdatum = executionDate,
                Betrag = amount,
                WaehrungsCode = currency,
                Zahlungsverbindung = new Zahlungsverbindung { ZugunstenVonName = "Muster AG", ZugunstenVonPLZ = "8000", ZugunstenVonOrt = "Zürich" }
            };
        }
    }
}
