/*
 * Holds the first and last day chosen for an export series. Both are nullable, so a date not yet
 * picked stays null, and each setter stores through BaseViewModel.Set.
 */
using System;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Common.DialogService.ExportSerieSelectDatesDialog
{
    public class ExportSerieSelectDatesDialogViewModel : BaseViewModel
    {
        private DateTime? startDate;
        private DateTime? endDate;

        public DateTime? StartDate
        {
            get { return startDate; }
            set { Set(() => StartDate, ref startDate, value); }
        }

        public DateTime? EndDate
        {
            get { return endDate; }
            set { Set(() => EndDate, ref endDate, value); }
        }
    }
}
