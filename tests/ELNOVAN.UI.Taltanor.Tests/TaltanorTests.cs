/*
 * Drives the Taltanor module's view model the way the shell does. Each test selects a side menu
 * item to open a screen and then runs that screen's commands against temporary files and the
 * fakes. xUnit builds a new instance for each test, so every test gets its own GUID-named temp
 * folder, a fresh FakeDialogService set as DialogService.Current, a new user with an empty mandant
 * and a new module. Dispose deletes the folder afterwards. Background-worker commands are run
 * through Run, which blocks until CommandFinished is raised. Async commands are cast to
 * BaseAsyncCommand and awaited.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Input;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.Taltanor;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Taltanor.ViewModels;
using Unity;
using Xunit;

namespace ELNOVAN.UI.Taltanor.Tests
{
    /// <summary>
    /// The Taltanor module as the shell starts it: the module's view model (built as TaltanorModule builds it; the
    /// module class itself names WPF types Mono lacks), its side menu opening a screen, and the screen's commands.
    /// Dialogs and the Taltanor service are the fakes of Fakes.cs.
    /// </summary>
    public class TaltanorTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so parallel or leftover folders
        /// never collide.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "taltanor-" + Guid.NewGuid().ToString("N"));
        private readonly FakeDialogService dialogs = new FakeDialogService();
        private readonly TaltanorViewModel module;

        public TaltanorTests()
        {
            Directory.CreateDirectory(dir);
            DialogService.Current = dialogs;
            SecurityUserCache.Current = new SecurityUser(new User(), Guid.NewGuid(), 2024) { CurrentMandant = new Mandant() };
            var container = new UnityContainer();
            container.RegisterInstance<IBusyContentViewModel>(new FakeBusyContent());
            module = new TaltanorViewModel(container);
        }

        public void Dispose()
        {
            // The recursive delete also removes the zips and any files a test wrote.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ChoosingFilesListsCsvFilesAndZipEntriesAndMarksTheInvoices()
        {
            // The header is the first comma-separated field of the first line, and a data row
            // follows after "\n".
            var csv = Write("a.csv", "[WIN3000],1\nrow");
            var zip = Path.Combine(dir, "b.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                WriteEntry(archive, "x.csv", "[BISON],2\nrow");
                WriteEntry(archive, "y.txt", "no invoice");
            }
            var other = Write("c.txt", "hello,world");

            var screen = OpenImportScreen();
            dialogs.FilesToOpen = new List<string> { csv, zip, other };
            Run(screen.SelectTaltanorFileCommand);

            // The zip itself is not listed; its entries take its place, in archive order, between
            // a.csv and c.txt.
            Assert.Equal(new[] { "a.csv", "x.csv", "y.txt", "c.txt" }, screen.ImportFiles.Select(f => f.FakturaFile));
            // Only a.csv and x.csv start with a header field, so only they count as invoices.
            Assert.Equal(new[] { true, true, false, false }, screen.ImportFiles.Select(f => f.IsValidFaktura));
            Assert.Equal(new[] { false, true, true, false }, screen.ImportFiles.Select(f => f.IsZip));
            // Zipped or not, an invoice is handed to the import whole, header line included.
            Assert.Equal(new[] { "[WIN3000],1\nrow", "[BISON],2\nrow", "", "" }, screen.ImportFiles.Select(f => f.FakturaContent));
            // An entry remembers the zip it came from, which the import uses to rewrite that
            // archive.
            Assert.Equal(zip, screen.ImportFiles[1].FakturaOriginPathFile);
            // Every listed file starts out selected, which is why importing is allowed straight
            // away.
            Assert.Equal(screen.ImportFiles, screen.SelectedImportFiles);
            Assert.True(screen.CanImportTaltanorFiles);
            // The shown path joins the chosen paths with "; ", in dialog order.
            Assert.Equal(csv + "; " + zip + "; " + other, screen.Path);
        }

        [Fact]
        public async System.Threading.Tasks.Task ImportingSendsTheInvoicesAndRemovesTheImportedFilesAndZipEntries()
        {
            var csv = Write("a.csv", "[WIN3000],1\nrow");
            var zip = Path.Combine(dir, "b.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                WriteEntry(archive, "x.csv", "[BISON],2\nrow");
                WriteEntry(archive, "y.txt", "no invoice");
            }
            var screen = OpenImportScreen();
            dialogs.FilesToOpen = new List<string> { csv, zip };
            Run(screen.SelectTaltanorFileCommand);
            // The fake import returns whatever ImportResult holds, so the result must be set
            // before the command runs.
            FakeTaltanor.ImportResult = new TaltanorImportGlobalResult(new List<TaltanorImportFakturaResult>
            {
                new TaltanorImportFakturaResult(new List<TaltanorImportError>(), 0, "F1", DateTime.Today, true),
                new TaltanorImportFakturaResult(new List<TaltanorImportError>(), 1, "F2", DateTime.Today, true),
            });

            await ((BaseAsyncCommand)screen.ImportTaltanorFileCommand).ExecuteAsync(null);

            // Only the two invoice contents are sent; y.txt is not part of the import.
            Assert.Equal(new[] { "[WIN3000],1\nrow", "[BISON],2\nrow" }, FakeTaltanor.Imported);
            // An imported loose file is deleted from disk.
            Assert.False(File.Exists(csv));
            using (var archive = ZipFile.OpenRead(zip))
            {
                // The archive is rewritten, keeping only the entry that was not imported.
                Assert.Equal("y.txt", archive.Entries.Single().FullName);
            }
            Assert.Empty(screen.ImportFiles);
            // Exactly one alert, with the success title.
            Assert.Equal(Localization.TaltanorLocalization.ImportTaltanorFilesSuccessfulTitle, dialogs.AlertTitles.Single());
        }

        [Fact]
        public async System.Threading.Tasks.Task AnImportWhoseZipCannotBeRewrittenStillDropsTheImportedInvoicesFromTheList()
        {
            var zip = Path.Combine(dir, "b.zip");
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                WriteEntry(archive, "x.csv", "[BISON],2\nrow");
            }
            var screen = OpenImportScreen();
            dialogs.FilesToOpen = new List<string> { zip };
            Run(screen.SelectTaltanorFileCommand);
            FakeTaltanor.ImportResult = new TaltanorImportGlobalResult(new List<TaltanorImportFakturaResult>
            {
                new TaltanorImportFakturaResult(new List<TaltanorImportError>(), 0, "F2", DateTime.Today, true),
            });

            // Another program still has the zip open, so its imported entry cannot be removed.
            using (File.Open(zip, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                // The FileShare.Read handle blocks writes, so the zip cannot be rewritten during
                // the import.
                await ((BaseAsyncCommand)screen.ImportTaltanorFileCommand).ExecuteAsync(null);
            }

            // The list is cleared even though the archive on disk kept its entry.
            Assert.Empty(screen.ImportFiles);
            Assert.False(screen.CanImportTaltanorFiles);
        }

        /// <summary>
        /// Traced cases: "[WIN3000]" or "[BISON]" as the first field counts, with or without
        /// surrounding quotes. The header as the second field, after an empty first line, or in an
        /// empty file does not count.
        /// </summary>
        [Theory]
        [InlineData("[WIN3000],x,y\nrow", true)]
        [InlineData("[BISON]", true)]
        [InlineData("\"[BISON]\",x", true)]
        [InlineData("x,[WIN3000]", false)]
        [InlineData("\n[WIN3000]", false)]
        [InlineData("", false)]
        public void AFileIsAnInvoiceOnlyWhenItsFirstFieldIsTheHeader(string content, bool isInvoice)
        {
            var file = Write("f.csv", content);

            var screen = OpenImportScreen();
            dialogs.FilesToOpen = new List<string> { file };
            Run(screen.SelectTaltanorFileCommand);

            Assert.Equal(isInvoice, screen.ImportFiles.Single().IsValidFaktura);
            // With a single file, import is possible only when that file is an invoice.
            Assert.Equal(isInvoice, screen.CanImportTaltanorFiles);
        }

        [Fact]
        public void CancellingTheFileDialogKeepsTheList()
        {
            var screen = OpenImportScreen();
            dialogs.FilesToOpen = new List<string> { Write("a.csv", "[WIN3000]") };
            Run(screen.SelectTaltanorFileCommand);

            // A null answer is the cancelled dialog.
            dialogs.FilesToOpen = null;
            Run(screen.SelectTaltanorFileCommand);

            Assert.Single(screen.ImportFiles);
            // The previous list survives the cancel, but the selection flag and path text are
            // reset.
            Assert.False(screen.IsFileSelected);
            Assert.Equal(string.Empty, screen.Path);
        }

        [Fact]
        public void ChoosingAFileThatCannotBeReadKeepsTheListAndEndsTheBusyState()
        {
            var screen = OpenImportScreen();
            dialogs.FilesToOpen = new List<string> { Write("a.csv", "[WIN3000]") };
            Run(screen.SelectTaltanorFileCommand);

            // This path is never written, so reading it fails.
            dialogs.FilesToOpen = new List<string> { Path.Combine(dir, "gone.csv") };
            Run(screen.SelectTaltanorFileCommand);

            Assert.Single(screen.ImportFiles);
            Assert.False(module.IsBusy);
        }

        /// <summary>
        /// Traced over the four entries (article, counter, changed): filter 1 keeps the
        /// counter-above-zero entries 2 and 4, filter 2 keeps the changed entries 3 and 4, and
        /// filter 3 keeps 2, 3 and 4, which meet either rule.
        /// </summary>
        [Theory]
        [InlineData(0, new[] { 1, 2, 3, 4 })]
        [InlineData(1, new[] { 2, 4 })]
        [InlineData(2, new[] { 3, 4 })]
        [InlineData(3, new[] { 2, 3, 4 })]
        public void TheSchemeShowsTheEntriesOfTheChosenDisplayFilter(int filter, int[] articles)
        {
            FakeTaltanor.Entries = new List<UmkontierungsschemaEntry>
            {
                Entry(1, 0, false),
                Entry(2, 3, false),
                Entry(3, 0, true),
                Entry(4, 1, true),
            };

            var scheme = module.UmkontierungsschemaViewModel;
            using (var loaded = new ManualResetEventSlim())
            {
                ((BaseBackgroundWorkerCommand)scheme.LoadUmkontierungsschemaCommand).CommandFinished += (s, e) => loaded.Set();
                module.SideMenuViewModel.SideMenuItems[1].IsSelected = true;
                // The wait is capped at 20 seconds so a load that never finishes fails the test
                // instead of hanging.
                Assert.True(loaded.Wait(TimeSpan.FromSeconds(20)));
            }

            Assert.Equal(TaltanorViewType.Umkontierungsschema, module.TaltanorViewType);
            Assert.Equal(new[] { 1, 2, 3, 4 }, scheme.UmkontierungsschemaEntries.Select(e => e.TaltanorArtikelNummer));

            scheme.SelectedDisplayFilter = scheme.AllDisplayFilters[filter];

            Assert.Equal(articles, scheme.UmkontierungsschemaEntries.Select(e => e.TaltanorArtikelNummer));
            // Filtering changes only the shown entries; the unchanged list keeps all four.
            Assert.Equal(4, scheme.UnchangedUmkontierungsschemaEntries.Count);
        }

        [Fact]
        public void AFailedSchemeLoadEndsTheBusyState()
        {
            // Null makes FakeTaltanor throw, so the load ends in its error path.
            FakeTaltanor.Entries = null;

            var scheme = module.UmkontierungsschemaViewModel;
            using (var loaded = new ManualResetEventSlim())
            {
                ((BaseBackgroundWorkerCommand)scheme.LoadUmkontierungsschemaCommand).CommandFinished += (s, e) => loaded.Set();
                module.SideMenuViewModel.SideMenuItems[1].IsSelected = true;
                Assert.True(loaded.Wait(TimeSpan.FromSeconds(20)));
            }

            Assert.False(module.IsBusy);
            Assert.Empty(scheme.UmkontierungsschemaEntries);
        }

        [Fact]
        public async System.Threading.Tasks.Task AnAbsentAccountSettingLeavesTheOtherAccountsLoaded()
        {
            // Only the discount cost account setting is present; the finance account setting is
            // absent.
            FakeTaltanor.Settings = new List<MandantSetting> { new MandantSetting { Key = ELNOVAN.Common.Localization.MandantSettingStrings.TaltanorRabattKostenkonto, Value = "4900" } };
            var screen = module.EinstellungenViewModel;

            await ((BaseAsyncCommand)screen.LoadMwstZuordnungListCommand).ExecuteAsync(null);

            // The missing setting leaves Finanzkonto null without stopping the other accounts from
            // loading.
            Assert.Null(screen.Finanzkonto);
            Assert.Equal("4900", screen.KostenkontoRabatt);
        }

        private ViewModels.ImportTaltanorFile.ImportTaltanorFileViewModel OpenImportScreen()
        {
            // Side menu item 0 opens the import screen, and item 1 opens the scheme.
            module.SideMenuViewModel.SideMenuItems[0].IsSelected = true;
            Assert.Equal(TaltanorViewType.ImportTaltanorFile, module.TaltanorViewType);
            return module.ImportTaltanorFileViewModel;
        }

        private static UmkontierungsschemaEntry Entry(int article, int counter, bool changed)
        {
            // Only the article, counter and changed flag vary; every other field is fixed.
            return new UmkontierungsschemaEntry(article, "de", "fr", "4000", null, "3000", null, counter, changed, "de");
        }

        private string Write(string name, string content)
        {
            var path = Path.Combine(dir, name);
            // Loose files and zip entries are written with the same default encoding, so their
            // contents compare alike.
            File.WriteAllText(path, content, Encoding.Default);
            return path;
        }

        private static void WriteEntry(ZipArchive archive, string name, string content)
        {
            // Disposing the writer closes the entry stream before the archive itself is disposed.
            using (var writer = new StreamWriter(archive.CreateEntry(name).Open(), Encoding.Default))
            {
                writer.Write(content);
            }
        }

        /// <summary>
        /// Runs a background-worker command as a button would and waits until it has finished.
        /// </summary>
        private static void Run(ICommand command)
        {
            var worker = (BaseBackgroundWorkerCommand)command;
            using (var finished = new ManualResetEventSlim())
            {
                EventHandler handler = (s, e) => finished.Set();
                // The handler is attached before Execute so that a command finishing at once is
                // not missed.
                worker.CommandFinished += handler;
                command.Execute(null);
                Assert.True(finished.Wait(TimeSpan.FromSeconds(20)));
                // Detaching the handler keeps a later finish from setting the event after it has
                // been disposed.
                worker.CommandFinished -= handler;
            }
        }
    }
}
