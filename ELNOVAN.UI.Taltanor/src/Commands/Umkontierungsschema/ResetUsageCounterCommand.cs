/*
 * After the user confirms, sets the usage counter Zaehler of every loaded Umkontierungsschema
 * entry to 0 and saves the entries through the server call. The list sent is
 * UnchangedUmkontierungsschemaEntries, not the editable UmkontierungsschemaEntries that
 * SaveUmkontierungsschemaCommand sends. The outcome is reported in an alert, and the busy flag
 * covers the time between confirmation and result.
 */
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Taltanor.Localization;
using System.ComponentModel;
using System.Linq;
using ELNOVAN.UI.Taltanor.ViewModels.Umkontierungsschema;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.Common.Taltanor;
using Microsoft.Practices.ObjectBuilder2;

namespace ELNOVAN.UI.Taltanor.Commands.Umkontierungsschema
{
    public class ResetUsageCounterCommand : BaseBackgroundWorkerCommand
    {
        private UmkontierungsschemaViewModel viewModel;

        public ResetUsageCounterCommand(UmkontierungsschemaViewModel viewModel)
        {
            this.viewModel = viewModel;
        }


        public override void BeforeExecute(object parameter)
        {
            base.BeforeExecute(parameter);
            // Declining returns before the busy flag is raised, so there is nothing to clear.
            this.ShouldStop = !DialogService.Current.Confirm(TaltanorLocalization.UmkontierungsschemaUsageCounterResetConfirm, TaltanorLocalization.UmkontierungsschemaUsageCounterReset, TaltanorLocalization.UmkontierungsschemaUsageCounterReset, TaltanorLocalization.Cancel);
            if (this.ShouldStop)
            {
                return;
            }
            this.viewModel.TaltanorViewModel.IsBusy = true;
        }

        public override bool CanExecute(object parameter)
        {
            // Enabled only after a load has put at least one entry into the unchanged copy.
            return this.viewModel != null && this.viewModel.UnchangedUmkontierungsschemaEntries.Any();
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            var convertedEntries = new ELNOVAN.CP.Taltanor.Taltanor();

            // The counters are zeroed before the list is copied with ToList and sent to the
            // server.
            this.viewModel.UnchangedUmkontierungsschemaEntries.ForEach(e => e.Zaehler = 0);
            eventArgs.Result = convertedEntries.SaveUmkontierungsschemaEntries(SecurityUserCache.Current, this.viewModel.UnchangedUmkontierungsschemaEntries.ToList());
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            this.viewModel.TaltanorViewModel.IsBusy = false;
            // Success needs no worker error and a result of true; a false or non-bool result shows
            // the could-not-reset alert.
            if (e.Error == null && e.Result is bool && (bool)e.Result)
            {
                DialogService.Current.Alert(TaltanorLocalization.UmkontierungsschemaResetUsageCounterSuccessfully, TaltanorLocalization.UmkontierungsschemaResetUsageCounterSuccessfullyTitle);
            }
            else
            {
                DialogService.Current.Alert(TaltanorLocalization.CouldNotResetUsageCounter, TaltanorLocalization.CouldNotResetUsageCounterTitle);
            }
        }
    }
}
