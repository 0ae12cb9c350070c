/*
 * Loads the exported booking runs for the current user from the management service. If there are
 * none, it shows an alert naming the current accounting period. Otherwise it lets the user pick
 * one run in a selection dialog and asks for confirmation showing that run's date. It then hands
 * the view model and the date to ExportSerieRemoveAccountEntriesCommand. Cancelling either dialog
 * ends the command without changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Mandants;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
    public class SelectExportSerieDateToRemoveAccountEntriesCommand : BaseAsyncCommand
    {
        #region Fields

        private MandantOverviewListViewModelBase viewModel;

        #endregion
        
        #region Constructors

        public SelectExportSerieDateToRemoveAccountEntriesCommand(MandantOverviewListViewModelBase viewModel)
        {
            this.viewModel = viewModel;
        }

        #endregion
        
        #region Functions

        public override bool CanExecute(object parameter)
        {
            // The view model is required because it is passed on to the removal command.
            return viewModel != null;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            List<ExportBuchungRun> exportedBuchungRuns =
                await new CP.Management.Management().GetBuchungsExportDatesAsync(SecurityUserCache.Current);

            // A null list and an empty list are treated the same: both end the command after the
            // alert.
            if (exportedBuchungRuns == null || exportedBuchungRuns.Count == 0)
            {
                DialogService.Current.Alert(
                    string.Format(ManagementLocalization.ExportDatesNoData,
                        SecurityUserCache.Current.CurrentAccountingDateBegin,
                        SecurityUserCache.Current.CurrentAccountingDateEnd),
                    ManagementLocalization.ExportedAccountEntriesDelete);
                return;
            }

            ObservableCollection<ExportBuchungRun> exportBuchungRuns = new ObservableCollection<ExportBuchungRun>();
            // The runs are copied into an ObservableCollection, the form the selection view model
            // takes.
            exportedBuchungRuns.ForEach(exportBuchungRun => exportBuchungRuns.Add(exportBuchungRun));

            
            SelectExportRunViewModel createTransmissionViewModel = new SelectExportRunViewModel(exportBuchungRuns, ManagementLocalization.ExportedAccountEntriesDelete);
            ExportBuchungRun selectedExportBuchungRun =
                DialogService.Current.ShowSelectEntityDialog(createTransmissionViewModel);
            
            // A null selection means the dialog was closed without choosing a run.
            if (selectedExportBuchungRun == null)
            {
                return;
            }
            
            DateTime selectedDate = selectedExportBuchungRun.ExportBuchungDate;

            if (DialogService.Current.Confirm(
                string.Format(ManagementLocalization.ExportedAccountEntriesDeleteConfirm, selectedDate),
                ManagementLocalization.ExportedAccountEntriesDelete, ManagementLocalization.DeleteLower,
                ManagementLocalization.CancelLower))
            {
                // The date and view model go in through the constructor, so Execute gets no
                // parameter.
                ExportSerieRemoveAccountEntriesCommand command =
                    new ExportSerieRemoveAccountEntriesCommand(viewModel, selectedDate);
                command.Execute(null);
            }
        }

        #endregion
    }
}
