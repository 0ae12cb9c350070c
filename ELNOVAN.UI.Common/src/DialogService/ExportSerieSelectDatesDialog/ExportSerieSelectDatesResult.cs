using System;

namespace ELNOVAN.UI.Common.DialogService.ExportSerieSelectDatesDialog
{
    /// <summary>
    /// Whether the date range of the export series was confirmed, and its first and last day.
    /// </summary>
    public class ExportSerieSelectDatesResult
    {
        public ExportSerieSelectDatesResult(bool confirmed, DateTime? startDate, DateTime? endDate)
        {
            Confirmed = confirmed;
            StartDate = startDate;
            EndDate = endDate;
        }

        public bool Confirmed { get; private set; }

        public DateTime? StartDate { get; private set; }

        public DateTime? EndDate { get; private set; }
    }
}
