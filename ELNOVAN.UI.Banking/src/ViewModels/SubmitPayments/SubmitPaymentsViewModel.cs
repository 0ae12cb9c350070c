/*
 * Runs the submit-payments flow as four child step view models, and SubmitPaymentsViewType chooses
 * which one is current. Activated subscribes to this object's own PropertyChanging and
 * PropertyChanged events. After that, every change of the view type deactivates the outgoing step
 * before the value is stored and activates the incoming step afterwards. GetViewModel maps the
 * current type to its child. Deactivated unsubscribes and resets the type to None, so activations
 * and deactivations must alternate.
 */
using ELNOVAN.Common;
using ELNOVAN.UI.Banking.ViewModels.Common;

namespace ELNOVAN.UI.Banking.ViewModels.SubmitPayments
{
    public class SubmitPaymentsViewModel : BankingViewModelBase
    {
        #region Fields 

        private SubmitPaymentsViewType submitPaymentsViewType;
        private SelectPaymentsViewModel selectPaymentsViewModel;
        private PaymentsReportViewModel paymentsReportViewModel;
        private TransmitToFinancialInstituteViewModel transmitToFinancialInstituteViewModel;
        /// <summary>
        /// Unlike the other three children, this one is built without a reference to this parent.
        /// </summary>
        private Banking.ViewModels.TransferJournal.TransferJournalLogViewModel transferJournalLogViewModel;
        private bool switchDirectlyToReport;
        /// <summary>
        /// Activated resets this to SubmitPayments only on the normal path, so a direct jump to the
        /// report keeps whatever value was set beforehand.
        /// </summary>
        private BankingViewType commingFromViewType = BankingViewType.SubmitPayments;

        #endregion

        #region Constructor

        /// <summary>
        /// The children are created once per instance, so each activation switches between the same
        /// four objects.
        /// </summary>
        public SubmitPaymentsViewModel(BankingViewModel bankingViewModel) : base (bankingViewModel)
        {
            this.SelectPaymentsViewModel = new SelectPaymentsViewModel(bankingViewModel, this);
            this.PaymentsReportViewModel = new PaymentsReportViewModel(bankingViewModel, this);
            this.TransmitToFinancialInstituteViewModel = new TransmitToFinancialInstituteViewModel(bankingViewModel, this);
            this.TransferJournalLogViewModel = new UI.Banking.ViewModels.TransferJournal.TransferJournalLogViewModel(bankingViewModel);
        }

        #endregion

        #region Properties 

        public SubmitPaymentsViewType SubmitPaymentsViewType
        {
            get { return this.submitPaymentsViewType;  }
            // Step switching depends on this setter raising PropertyChanging and PropertyChanged,
            // which only matter while the handlers below are attached.
            set { this.Set(() => this.SubmitPaymentsViewType, ref this.submitPaymentsViewType, value); }
        }

        public SelectPaymentsViewModel SelectPaymentsViewModel
        {
            get { return this.selectPaymentsViewModel; }
            private set { this.Set(() => this.SelectPaymentsViewModel, ref this.selectPaymentsViewModel, value); }
        }

        public PaymentsReportViewModel PaymentsReportViewModel
        {
            get { return this.paymentsReportViewModel; }
            private set { this.Set(() => this.PaymentsReportViewModel, ref this.paymentsReportViewModel, value); }
        }

        public TransmitToFinancialInstituteViewModel TransmitToFinancialInstituteViewModel
        {
            get { return this.transmitToFinancialInstituteViewModel; }
            private set { this.Set(ref this.transmitToFinancialInstituteViewModel, value); }
        }

        public Banking.ViewModels.TransferJournal.TransferJournalLogViewModel TransferJournalLogViewModel
        {
            get { return this.transferJournalLogViewModel; }
            private set { this.Set(ref this.transferJournalLogViewModel, value); }
        }

        public bool SwitchDirectlyToReport
        {
            get { return this.switchDirectlyToReport; }
            set { this.Set(() => SwitchDirectlyToReport, ref this.switchDirectlyToReport, value); }
        }

        public BankingViewType CommingFromViewType
        {
            get { return this.commingFromViewType; }
            set { this.Set(() => CommingFromViewType, ref this.commingFromViewType, value); }
        }

        #endregion

        #region Public Methods 

        public override void Activated()
        {
            base.Activated();

            // Subscribing must come before the view-type assignment below; otherwise that
            // assignment would activate no step. A second Activated without a Deactivated in
            // between would attach the handlers twice.
            this.PropertyChanging += OnPropertyChanging;
            this.PropertyChanged += OnPropertyChanged;

            // Example: with the flag true and the type at None after a Deactivated, clearing the
            // flag is ignored by the handlers, since only the view type is watched. Setting
            // PaymentsReport then deactivates nothing (None maps to null) and activates
            // PaymentsReportViewModel. Clearing the flag means the next activation starts at
            // SelectPayments.
            if (this.SwitchDirectlyToReport)
            {
                this.SwitchDirectlyToReport = false;
                this.SubmitPaymentsViewType = SubmitPaymentsViewType.PaymentsReport;
            }
            else
            {
                this.CommingFromViewType = BankingViewType.SubmitPayments;
                this.SubmitPaymentsViewType = SubmitPaymentsViewType.SelectPayments;
            }
        }

        /// <summary>
        /// The step on show is deactivated first; the handlers are removed before setting None, so
        /// that change deactivates nothing a second time.
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();

            // The null-conditional call covers None or an unmapped type, for which GetViewModel
            // returns null.
            this.GetViewModel()?.Deactivated();
            this.PropertyChanging -= OnPropertyChanging;
            this.PropertyChanged -= OnPropertyChanged;

            // Because the handlers are already detached, this assignment triggers nothing. The
            // next Activated then finds None here, so its own assignment has no outgoing step to
            // deactivate.
            this.SubmitPaymentsViewType = SubmitPaymentsViewType.None;
        }

        #endregion

        #region Private Methods 

        /// <summary>
        /// None and any value not listed in the switch fall through to null, and each caller in
        /// this class checks for that.
        /// </summary>
        public BankingViewModelBase GetViewModel()
        {
            switch (this.SubmitPaymentsViewType)
            {
                case SubmitPaymentsViewType.SelectPayments:
                    return this.SelectPaymentsViewModel;
                case SubmitPaymentsViewType.PaymentsReport:
                    return this.PaymentsReportViewModel;
                case SubmitPaymentsViewType.TransmitToFinancialInstitute:
                    return this.TransmitToFinancialInstituteViewModel;
                case SubmitPaymentsViewType.SubmittedPaymentsResult:
                    return this.TransferJournalLogViewModel;
            }

            return null;
        }

        /// <summary>
        /// This runs before the new value is stored, so GetViewModel still returns the outgoing
        /// step. For example, a change from SelectPayments to TransmitToFinancialInstitute
        /// deactivates SelectPaymentsViewModel here.
        /// </summary>
        private void OnPropertyChanging(object sender, System.ComponentModel.PropertyChangingEventArgs propertyChangingEventArgs)
        {
            // Changes to any other property, such as SwitchDirectlyToReport or
            // CommingFromViewType, fail this name comparison and are ignored.
            if (propertyChangingEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.SubmitPaymentsViewType))
            {
                var viewModel = this.GetViewModel();
                if (viewModel != null)
                {
                    viewModel.Deactivated();
                }
            }
        }

        /// <summary>
        /// This runs after the new value is stored, so GetViewModel returns the incoming step. In
        /// the example above, TransmitToFinancialInstituteViewModel is activated here.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.SubmitPaymentsViewType))
            {
                var viewModel = this.GetViewModel();
                if (viewModel != null)
                {
                    viewModel.Activated();
                }
            }
        }

        #endregion
    }
}
