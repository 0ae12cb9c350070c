/*
 * Runs the import command with the bundled defaults against a dialog service that records the view
 * model it is shown and answers false. It then checks that the dialog was opened to restore
 * defaults with no rebooking scheme item chosen.
 */
using System;
using System.Threading.Tasks;
using ELNOVAN.Common.Resources;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog;
using ELNOVAN.UI.Common.ViewModels;
using Xunit;

namespace ELNOVAN.UI.Common.Tests
{
    /// <summary>
    /// The user's side of the import dialog: it records what it is offered and cancels.
    /// </summary>
    public class OfferRecordingDialogService : WpfDialogService, IDialogService
    {
        public ImportExportDialogViewModel Offered;

        public new bool ShowImportExportTaltanorSettingsDialog(ImportExportDialogViewModel viewModel)
        {
            Offered = viewModel;
            return false;
        }
    }

    public class TaltanorDefaultsTests
    {
        [Fact]
        public async Task RestoringTheBundledEmptyDefaultsOffersNoRebookingScheme()
        {
            var dialogs = new OfferRecordingDialogService();
            // This is a static setting that the test never resets, so code run later in the
            // process still reaches this recorder.
            DialogService.DialogService.Current = dialogs;

            await new ImportCommand(new BusyContentViewModel(), Guid.NewGuid(), defaults: CommonResources.TaltanorDefaults).ExecuteAsync(null);

            Assert.Equal(ImportExportDialogPurpose.RestoreDefaults, dialogs.Offered.Purpose);
            Assert.Null(dialogs.Offered.UmkontierungsschemaItem);
        }
    }
}
