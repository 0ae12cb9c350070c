/*
 * Hosts three child view models (overview, payments report and log), which the constructor creates
 * once, and switches between them by TransferJournalViewType. While this view model is active, its
 * own property-change events drive the switch. The changing event deactivates the child for the
 * old type, and the changed event activates the child for the new one. Activation always ends on
 * the overview, and deactivation shuts down whichever child is showing.
 */
using System.ComponentModel;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.TransferJournal
{
    public class TransferJournalViewModel : BankingViewModelBase
    {
        /// <summary>
        /// Selects which of the three children is shown. None selects no child.
        /// </summary>
        private TransferJournalViewType transferJournalViewType;
        private TransferJournalOverviewViewModel transferJournalOverviewViewModel;
        private TransferJournalPaymentsReportViewModel transferJournalPaymentsReportViewModel;
        private TransferJournalLogViewModel transferJournalLogViewModel;
        public TransferJournalViewModel(BankingViewModel bankingViewModel) : base(bankingViewModel)
        {
            TransferJournalOverviewViewModel = new TransferJournalOverviewViewModel(bankingViewModel);
            TransferJournalPaymentsReportViewModel = new TransferJournalPaymentsReportViewModel(bankingViewModel);
            TransferJournalLogViewModel = new TransferJournalLogViewModel(BankingViewModel);
        }

        #region public properties

        public TransferJournalViewType TransferJournalViewType
        {
            get { return transferJournalViewType; }
            set { Set(ref transferJournalViewType, value); }
        }
        public TransferJournalOverviewViewModel TransferJournalOverviewViewModel
        {
            get { return transferJournalOverviewViewModel; }
            private set { Set(ref transferJournalOverviewViewModel, value); }
        }
        public TransferJournalPaymentsReportViewModel TransferJournalPaymentsReportViewModel
        {
            get { return transferJournalPaymentsReportViewModel; }
            private set { Set(ref transferJournalPaymentsReportViewModel, value); }
        }
        public TransferJournalLogViewModel TransferJournalLogViewModel
        {
            get { return transferJournalLogViewModel; }
            private set { Set(ref transferJournalLogViewModel, value); }
        }
        #endregion

        public override void Activated()
        {
            base.Activated();

            // The handlers are attached only while this view model is active and are removed in
            // Deactivated, so repeated activations do not stack them.
            PropertyChanging += OnPropertyChanging;
            PropertyChanged += OnPropertyChanged;

            // Passing through None first makes the assignment to TransferJournalOverview a real
            // change, even if the overview was selected during an earlier activation. That way the
            // handlers run and the overview is activated. While the value is None, GetViewModel
            // yields null and no child is activated.
            TransferJournalViewType = TransferJournalViewType.None;
            TransferJournalViewType = TransferJournalViewType.TransferJournalOverview;
        }

        public override void Deactivated()
        {
            base.Deactivated();
            // The visible child is deactivated before the handlers are detached, because no later
            // property change would do it.
            GetViewModel()?.Deactivated();
            PropertyChanging -= OnPropertyChanging;
            PropertyChanged -= OnPropertyChanged;
        }

        #region event handler

        /// <summary>
        /// PropertyChanging fires while the old value is still stored, so GetViewModel returns the
        /// child being left.
        /// </summary>
        private void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == nameof(TransferJournalViewType))
            {
                GetViewModel()?.Deactivated();
            }
        }

        /// <summary>
        /// By now the new value is stored, so the child that is about to be shown gets activated.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(TransferJournalViewType))
            {
                GetViewModel()?.Activated();
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Maps the current view type to its child. None or any unlisted value yields null, which
        /// callers skip through the null-conditional call.
        /// </summary>
        private BaseViewModel GetViewModel()
        {
            switch (TransferJournalViewType)
            {
                case TransferJournalViewType.TransferJournalOverview:
                    return TransferJournalOverviewViewModel;
                case TransferJournalViewType.TransferJournalPaymentsReport:
                    return TransferJournalPaymentsReportViewModel;
                case TransferJournalViewType.TransferJournalLog:
                    return TransferJournalLogViewModel;
            }

            return null;
        }
        #endregion
    }
}
