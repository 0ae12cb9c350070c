/*
 * Holds the allowed range and the chosen year for the import-year dialog. The range defaults to
 * the current time, and the constructor preselects a year within it.
 */
namespace ELNOVAN.UI.Common.DialogService.ImportCashDialog
{
    using System;

    using Telerik.Windows.Diagrams.Core;

    using ELNOVAN.UI.Common.ViewModels;

    public class SelectImportYearViewModel : BaseViewModel
    {
        public SelectImportYearViewModel(DateTime minYear, DateTime? maxYear = null)
        {
            this.MinYear = minYear;
            this.MaxYear = maxYear ?? DateTime.Now;
            // This preselects three years before MaxYear, but never earlier than MinYear. With
            // MaxYear now and MinYear five years ago, the result is three years ago; with MinYear
            // two years ago, it is MinYear.
            this.SelectedImportYear = this.MaxYear.AddYears(-3) > this.MinYear ? this.MaxYear.AddYears(-3) : this.MinYear;
        }

        #region Properties

        private DateTime minYear = DateTime.Now;
        private DateTime maxYear = DateTime.Now;
        private DateTime? selectedImportYear;

        public DateTime MinYear
        {
            get { return this.minYear; }
            set { this.Set(ref this.minYear, value); }
        }

        public DateTime MaxYear
        {
            get { return this.maxYear; }
            set { this.Set(ref this.maxYear, value); }
        }

        public DateTime? SelectedImportYear
        {
            get { return this.selectedImportYear; }
            set { this.Set(ref this.selectedImportYear, value); }
        }

        #endregion
    }
}
