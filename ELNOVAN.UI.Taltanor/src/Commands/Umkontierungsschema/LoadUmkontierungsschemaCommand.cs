/*
 * Loads the Umkontierungsschema entries from the server into the view model. When restoreDefaults
 * is set, it first asks the user to confirm and then passes that flag to the server call. The
 * server returns the entries as a compressed string, which is unpacked into a list on the
 * background worker. ExecuteAsyncCompleted fills both the editable collection and the unchanged
 * copy, which the save and reset commands check before they can run.
 */
using ELNOVAN.CP.Taltanor;
using ELNOVAN.Common.Helper;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Taltanor.Localization;
using ELNOVAN.UI.Taltanor.ViewModels.Umkontierungsschema;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using ELNOVAN.Common.Taltanor;

namespace ELNOVAN.UI.Taltanor.Commands.Umkontierungsschema
{
    public class LoadUmkontierungsschemaCommand : BaseBackgroundWorkerCommand
    {
        private UmkontierungsschemaViewModel viewModel;
        /// <summary>
        /// Fixed for each instance, this flag decides whether a confirmation is asked, what the
        /// server call receives, and whether the restored message is shown.
        /// </summary>
        private bool restoreDefaults;

        public LoadUmkontierungsschemaCommand(UmkontierungsschemaViewModel viewModel, bool restoreDefaults = false)
        {
            this.viewModel = viewModel;
            this.restoreDefaults = restoreDefaults;
        }

        public override void BeforeExecute(object parameter)
        {
            base.BeforeExecute(parameter);

            if (this.restoreDefaults)
            {
                // Declining sets ShouldStop and returns before the busy flag is raised, so the
                // busy state is left as it was.
                this.ShouldStop = !DialogService.Current.Confirm(TaltanorLocalization.ConfirmLaindiRestoreOfficeDefaults, TaltanorLocalization.TaltanorRestoreOfficeDefaults, TaltanorLocalization.TaltanorRestoreOfficeDefaults, TaltanorLocalization.Cancel);

                if (this.ShouldStop)
                {
                    return;
                }
            }

            this.viewModel.TaltanorViewModel.IsBusy = true;
        }


        public override bool CanExecute(object parameter)
        {
            return this.viewModel != null;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            // The server hands back a single compressed string, which Zip.DecompressList turns
            // back into the list of entries stored as the work result.
            string archive = new ELNOVAN.CP.Taltanor.Taltanor().GetUmkontierungsschemaEntries(SecurityUserCache.Current, restoreDefaults);
            eventArgs.Result = Zip.DecompressList<UmkontierungsschemaEntry>(archive);
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // If the load failed or the result is not the expected list, both collections keep
            // their old entries.
            var umkontierungsschemaItems = e.Error == null ? e.Result as List<UmkontierungsschemaEntry> : null;
            if (umkontierungsschemaItems != null)
            {
                // Property-changed handlers are attached before the entries are added, and both
                // collections are filled from the same list, so the unchanged copy starts out
                // equal to the editable one.
                umkontierungsschemaItems.ForEach(entry =>
                {
                    entry.AttachPropertyChanged();
                });
                this.viewModel.UmkontierungsschemaEntries.Clear();
                umkontierungsschemaItems.ForEach(this.viewModel.UmkontierungsschemaEntries.Add);
                this.viewModel.UnchangedUmkontierungsschemaEntries.Clear();
                umkontierungsschemaItems.ForEach(this.viewModel.UnchangedUmkontierungsschemaEntries.Add);
                // The busy flag is cleared here when a list came back; on any other result the
                // else branch clears it.
                this.viewModel.TaltanorViewModel.IsBusy = false;

                // The confirmation message appears only for a restore, after both collections
                // already hold the new entries.
                if (this.restoreDefaults)
                {
                    DialogService.Current.Alert(TaltanorLocalization.UmkontierungsschemaRestored, TaltanorLocalization.UmkontierungsschemaRestoredTitle);
                }
            }
            else
            {
                this.viewModel.TaltanorViewModel.IsBusy = false;
            }
        }
    }
}
