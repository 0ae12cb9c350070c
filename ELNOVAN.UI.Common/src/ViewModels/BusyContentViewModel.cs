using ELNOVAN.UI.Common.Interfaces;
using System.ComponentModel;


namespace ELNOVAN.UI.Common.ViewModels
{
    public class BusyContentViewModel : BaseViewModel, IBusyContentViewModel
    {
        private bool isBusy;
        private decimal? progress;
        private bool isIndeterminate;
        private string busyContentName = string.Empty;

        public BusyContentViewModel()
        {
            this.PropertyChanged += OnPropertyChanged;
        }
        /// <summary>
        /// Gets or sets a value indicating whether actual content should be locked while busy.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this.isBusy;
            }

            set
            {
                Set(() => IsBusy, ref isBusy, value);
            }
        }
        /// <summary>
        /// Content name which will be shown in ActivityView
        /// </summary>
        public string BusyContentName
        {
            get
            {
                return this.busyContentName;
            }

            set
            {
                Set(() => BusyContentName, ref busyContentName, value);
            }
        }
        /// <summary>
        /// Gets or sets value of the progress. Can be null if content has no progress.
        /// </summary>
        public decimal? Progress
        {
            get
            {
                return this.progress;
            }

            set
            {
                Set(() => Progress, ref progress, value);
            }
        }
        /// <summary>
        /// Gets or sets whether progress bar should be shown indetermined or not.
        /// </summary>
        public bool IsIndeterminate
        {
            get
            {
                return this.isIndeterminate;
            }

            set
            {
                Set(() => IsIndeterminate, ref isIndeterminate, value);
            }
        }

        /// <summary>
        /// Each IsBusy change resets name, progress and indeterminate state; the Progress reset in
        /// turn sets IsIndeterminate true, as 0 &lt;= 0.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => IsBusy))
            {
                this.BusyContentName = string.Empty;
                this.Progress = default(decimal);
                this.IsIndeterminate = false;
            }

            // A null or non-positive progress value shows the bar as indeterminate; null compares
            // false, so null gives false.
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => Progress))
            {
                this.IsIndeterminate = this.Progress <= default(decimal);
            }
        }
    }
}
