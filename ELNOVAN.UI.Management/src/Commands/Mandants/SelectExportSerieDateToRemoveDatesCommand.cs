/*
 * Lets the user pick one booking export run of the current session and starts removing export
 * dates from that run. ExecuteAsync loads the runs and shows an alert and stops when there are
 * none. Otherwise it offers the runs in a selection dialog and hands the chosen run's
 * ExportBuchungDate to ExportSerieRemoveDatesCommand, executed with a null parameter.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using ELNOVAN.UI.Common.DialogService;
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Management.Localization;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
    public class SelectExportSerieDateToRemoveDatesCommand : BaseAsyncCommand
    {
        /// <summary>
        /// The list view model passed on to ExportSerieRemoveDatesCommand. The local named
        /// viewModel in ExecuteAsync is the dialog's own view model.
        /// </summary>
        MandantOverviewListViewModelBase viewModel = null;
        public SelectExportSerieDateToRemoveDatesCommand(MandantOverviewListViewModelBase viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return this.viewModel != null;
        }

        public async override Task ExecuteAsync(object parameter)
        {
            List<ExportBuchungRun> exportDates = await new ELNOVAN.CP.Management.Management().GetBuchungsExportDatesAsync(SecurityUserCache.Current);

            // Falls sind keine Exportserien vorhanden
            if(exportDates == null || exportDates.Count == 0)
            {
                DialogService.Current.Alert(string.Format(ManagementLocalization.ExportDatesNoData, SecurityUserCache.Current.CurrentAccountingDateBegin, SecurityUserCache.Current.CurrentAccountingDateEnd), ManagementLocalization.ExportDatesDelete);
                return;
            }

            ObservableCollection<ExportBuchungRun> exportBookingDates = new ObservableCollection<ExportBuchungRun>();
            exportDates.ForEach(exportDate => { exportBookingDates.Add(exportDate); });

            SelectExportRunViewModel viewModel = new SelectExportRunViewModel(exportBookingDates, ManagementLocalization.ExportDatesDelete);
            ExportBuchungRun selection = DialogService.Current.ShowSelectEntityDialog<ExportBuchungRun>(viewModel);
            // A null selection ends the command without removing anything.
            if(selection == null)
            {
                return;
            }

            DateTime lastExportBookingDate = selection.ExportBuchungDate;
            // Uses this.viewModel, the field, and not the local dialog view model.
            new ExportSerieRemoveDatesCommand(this.viewModel, lastExportBookingDate).Execute(null);
            
        }
    }
}
