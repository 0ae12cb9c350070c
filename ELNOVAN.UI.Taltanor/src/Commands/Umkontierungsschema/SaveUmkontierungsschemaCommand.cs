/*
 * Saves the editable Umkontierungsschema entries through the server call and reports success or
 * failure in an alert, with the busy flag raised from BeforeExecute until the result arrives.
 */
using ELNOVAN.CP.Taltanor;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Taltanor.Localization;
using ELNOVAN.UI.Taltanor.ViewModels.Umkontierungsschema;
using System.ComponentModel;
using System.Linq;

namespace ELNOVAN.UI.Taltanor.Commands.Umkontierungsschema
{
    public class SaveUmkontierungsschemaCommand : BaseBackgroundWorkerCommand
    {
        private UmkontierungsschemaViewModel viewModel;

        public SaveUmkontierungsschemaCommand(UmkontierungsschemaViewModel viewModel)
        {
            this.viewModel = viewModel;
        }


        public override void BeforeExecute(object parameter)
        {
            base.BeforeExecute(parameter);
            this.viewModel.TaltanorViewModel.IsBusy = true;
        }

        public override bool CanExecute(object parameter)
        {
            // Enablement looks at the unchanged copy, not the editable list, so saving becomes
            // possible once a load has returned at least one entry.
            return this.viewModel != null && this.viewModel.UnchangedUmkontierungsschemaEntries.Any();
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            var convertedEntries = new ELNOVAN.CP.Taltanor.Taltanor();
            // ToList sends a snapshot of the editable collection as it stands when the worker
            // runs.
            eventArgs.Result = convertedEntries.SaveUmkontierungsschemaEntries(SecurityUserCache.Current, this.viewModel.UmkontierungsschemaEntries.ToList());
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            this.viewModel.TaltanorViewModel.IsBusy = false;
            // Only a bool true with no worker error counts as saved; anything else shows the
            // failure alert.
            if (e.Error == null && e.Result is bool && (bool)e.Result)
            {
                DialogService.Current.Alert(TaltanorLocalization.UmkontierungsschemaSavedSuccessfully, TaltanorLocalization.UmkontierungsschemaSavedSucessfullyTitle);
            }
            else
            {
                DialogService.Current.Alert(TaltanorLocalization.CouldNotSaveUmkontierungsschema, TaltanorLocalization.CouldNotSaveUmkontierungsschemaTitle);
            }
        }
    }
}
