using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Controlling.ViewModels;
using ELNOVAN.UI.Controlling.ViewModels.BookingTemplates;
using Xunit;

namespace ELNOVAN.UI.Controlling.Tests
{
    /// <summary>
    /// The booking-template screen of the Controlling module: its XML export and its import (append or replace), run
    /// from the menu commands as the user runs them, and its unsaved edits when the module is left. Dialogs and services
    /// are the fakes of Fakes.cs.
    /// </summary>
    public class BookingTemplatesTests : IDisposable
    {
        /// <summary>
        /// These are the elements of one template in the export's layout, in that order. A file
        /// that lacks one of them does not import.
        /// </summary>
        private static readonly string[] Elements =
        {
            "Buchungstext", "Konto", "Gegenkonto", "Soll", "Haben", "Journal", "SteuerArt", "SteuerCode", "SteuerSatz",
            "SteuerBetrag", "Kostentraeger", "Regex", "ZahlungKontoNr", "ZahlungsverbindungId", "QrPaymentAddressId",
        };

        /// <summary>
        /// GetTempFileName creates an empty file, and Dispose deletes it. The fake returns this
        /// path from both the open and the save dialog, so the import reads what the export wrote.
        /// </summary>
        private readonly string file = Path.GetTempFileName();
        private readonly FakeDialogService dialogs = new FakeDialogService();
        private readonly BookingTemplatesViewModel screen;

        public BookingTemplatesTests()
        {
            DialogService.Current = dialogs;
            dialogs.File = file;
            // The session user is static, so each test sets a new one, here with finance
            // administration and a client.
            SecurityUserCache.Current = new SecurityUser(new User { RolesMember = (int)Role.FinanceAdministration }, Guid.NewGuid(), 2024) { CurrentMandant = new Mandant() };
            // The fake's lists are static and shared by all tests, so each test starts with them
            // empty.
            FakeCashbook.Stored = new List<BuchungVorlage>();
            FakeCashbook.Saved = new List<BuchungVorlage>();
            FakeCashbook.Deleted = new List<BuchungVorlage>();

            // ControllingViewModel's constructor also builds the collective-corrections screen, whose grid field is a
            // WPF type Mono cannot load; the module view model is made without it, holding its menu as the
            // constructor would.
            var module = (ControllingViewModel)FormatterServices.GetUninitializedObject(typeof(ControllingViewModel));
            // GetUninitializedObject runs no constructor or field initializer, so the menu field
            // would stay null. It is set by name, so renaming the field breaks these tests.
            typeof(ControllingViewModel).GetField("menu", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(module, new ObservableCollection<MenuViewModel>());
            screen = new BookingTemplatesViewModel(module);
        }

        public void Dispose()
        {
            File.Delete(file);
        }

        [Fact]
        public async Task ExportedTemplatesImportAgainWithTheirValues()
        {
            var full = new BuchungVorlage
            {
                Buchungstext = "Miete", Konto = "1000", Gegenkonto = "6000", Soll = 120.5m, Haben = 0m, Journal = "J1",
                SteuerArt = 1, SteuerCode = "V77", SteuerSatz = 7.7m, SteuerBetrag = 8.62m, Kostenträger = "K1",
                Regex = "^Miete", ZahlungKontoNr = "CH93", ZahlungsverbindungId = Guid.NewGuid(), QrPaymentAddressId = Guid.NewGuid(),
            };
            var sparse = new BuchungVorlage { Buchungstext = "Bar" };
            FakeCashbook.Stored = new List<BuchungVorlage> { full, sparse };
            // Activation loads in the background, so the test waits for it before running
            // commands.
            await ActivateAsync();

            // The commands run in the background. Each one ends with an alert, so waiting for the
            // n-th alert waits for the n-th command.
            screen.ExportCommand.Execute(null);
            await AlertAsync(1);
            screen.ImportAndAppendCommand.Execute(null);
            await AlertAsync(2);

            Assert.Equal(new[] { CommonLocalization.ExportSuccessfullyFinishedTitle, CommonLocalization.ImportSuccessfulTitle }, dialogs.AlertTitles);
            // The import offers the file type the export wrote.
            Assert.Single(dialogs.Filters.Distinct());
            Assert.Empty(FakeCashbook.Deleted);
            // Appending deletes nothing and saves both templates in file order.
            Assert.Equal(2, FakeCashbook.Saved.Count);
            AssertSameValues(full, FakeCashbook.Saved[0]);
            // An empty value comes back empty: no number, no id.
            Assert.Equal("Bar", FakeCashbook.Saved[1].Buchungstext);
            Assert.Null(FakeCashbook.Saved[1].Soll);
            Assert.Null(FakeCashbook.Saved[1].SteuerArt);
            Assert.Null(FakeCashbook.Saved[1].ZahlungsverbindungId);
        }

        [Fact]
        public async Task ImportAndDeleteRemovesTheListedTemplatesFirst()
        {
            FakeCashbook.Stored = new List<BuchungVorlage> { new BuchungVorlage { Buchungstext = "A" }, new BuchungVorlage { Buchungstext = "B" } };
            WriteFile(new Dictionary<string, string> { ["Buchungstext"] = "Neu" });
            await ActivateAsync();

            screen.ImportAndDeleteCommand.Execute(null);
            await AlertAsync(1);

            // Replacing deletes every listed template and saves only the one from the file.
            Assert.Equal(new[] { "A", "B" }, FakeCashbook.Deleted.Select(t => t.Buchungstext));
            Assert.Equal("Neu", FakeCashbook.Saved.Single().Buchungstext);
        }

        [Fact]
        public async Task ImportAndDeleteOfAMalformedFileKeepsTheListedTemplates()
        {
            FakeCashbook.Stored = new List<BuchungVorlage> { new BuchungVorlage { Buchungstext = "A" } };
            // The XML is unclosed and does not parse. The failed import must delete nothing, or
            // the listed templates would be lost.
            File.WriteAllText(file, "<Buchungsvorlagen><Buchungsvorlage>");
            await ActivateAsync();

            screen.ImportAndDeleteCommand.Execute(null);
            await AlertAsync(1);

            Assert.Equal(CommonLocalization.ImportNotSuccessfulTitle, dialogs.AlertTitles.Single());
            Assert.Empty(FakeCashbook.Deleted);
            Assert.Empty(FakeCashbook.Saved);
        }

        [Fact]
        public async Task AFileWithoutAnElementImportsNothingAndSaysSo()
        {
            // The file holds one template with every element empty and no Regex element.
            WriteFile(new Dictionary<string, string>(), leaveOut: "Regex");
            await ActivateAsync();

            screen.ImportAndAppendCommand.Execute(null);
            await AlertAsync(1);

            Assert.Equal(CommonLocalization.ImportNotSuccessfulTitle, dialogs.AlertTitles.Single());
            Assert.Empty(FakeCashbook.Saved);
        }

        [Fact]
        public async Task LeavingTheModuleAsksAboutUnsavedTemplateEdits()
        {
            var template = new BuchungVorlage { Buchungstext = "A" };
            FakeCashbook.Stored = new List<BuchungVorlage> { template };
            var module = screen.ControllingViewModel;
            // The module was made uninitialized, so it knows the screen and its view type only
            // through these fields set here.
            typeof(ControllingViewModel).GetField("bookingTemplatesViewModel", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(module, screen);
            typeof(ControllingViewModel).GetField("viewType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(module, ControllingViewType.BookingTemplates);
            await ActivateAsync();
            // Selecting the template and then changing it leaves an unsaved edit for the module to
            // ask about.
            screen.CurrentBookingTemplate = template;
            template.Buchungstext = "B";

            module.Deactivated();

            // The fake answers Cancel: the edit is undone.
            Assert.Equal(1, dialogs.Questions);
            Assert.Equal("A", template.Buchungstext);
        }

        private static void AssertSameValues(BuchungVorlage expected, BuchungVorlage actual)
        {
            Assert.Equal(expected.Buchungstext, actual.Buchungstext);
            Assert.Equal(expected.Konto, actual.Konto);
            Assert.Equal(expected.Gegenkonto, actual.Gegenkonto);
            Assert.Equal(expected.Soll, actual.Soll);
            Assert.Equal(expected.Haben, actual.Haben);
            Assert.Equal(expected.Journal, actual.Journal);
            Assert.Equal(expected.SteuerArt, actual.SteuerArt);
            Assert.Equal(expected.SteuerCode, actual.SteuerCode);
            Assert.Equal(expected.SteuerSatz, actual.SteuerSatz);
            Assert.Equal(expected.SteuerBetrag, actual.SteuerBetrag);
            Assert.Equal(expected.Kostenträger, actual.Kostenträger);
            Assert.Equal(expected.Regex, actual.Regex);
            Assert.Equal(expected.ZahlungKontoNr, actual.ZahlungKontoNr);
            Assert.Equal(expected.ZahlungsverbindungId, actual.ZahlungsverbindungId);
            Assert.Equal(expected.QrPaymentAddressId, actual.QrPaymentAddressId);
        }

        /// <summary>
        /// Writes one template in the export's layout: every element, empty unless given, the one named by leaveOut
        /// left out.
        /// </summary>
        private void WriteFile(Dictionary<string, string> values, string leaveOut = null)
        {
            // Elements without a given value are written empty. The leaveOut element is not
            // written at all.
            var elements = Elements.Where(e => e != leaveOut).Select(e => $"<{e}>{(values.TryGetValue(e, out var v) ? v : string.Empty)}</{e}>");
            File.WriteAllText(file, "<Buchungsvorlagen><Buchungsvorlage>" + string.Concat(elements) + "</Buchungsvorlage></Buchungsvorlagen>");
        }

        /// <summary>
        /// Opens the screen as the module does; activation loads the lists and builds the menu.
        /// </summary>
        private async Task ActivateAsync()
        {
            screen.Activated();
            // Loading ends when the five account entry kinds are in, so that count marks the
            // screen as ready.
            await Until(() => screen.AccountEntryKinds.Count == 5);
        }

        private async Task AlertAsync(int count)
        {
            await Until(() => dialogs.AlertTitles.Count >= count);
        }

        private static async Task Until(Func<bool> condition)
        {
            // It polls up to 400 × 50 ms, about 20 s. The final assert turns a timeout into a
            // failure rather than a test that goes on with half-loaded state.
            for (var i = 0; i < 400 && !condition(); i++)
            {
                await Task.Delay(50);
            }

            Assert.True(condition());
        }
    }
}
