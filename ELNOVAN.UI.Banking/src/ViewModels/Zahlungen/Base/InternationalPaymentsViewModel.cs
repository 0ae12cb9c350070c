using ELNOVAN.Common;
using ELNOVAN.UI.Banking.Model;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Telerik.ReportViewer.Common;
using static ELNOVAN.Common.BindableBase;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base
{
    /// <summary>
    /// Base for foreign-transfer payments. It keeps the chosen fee bearer in step with
    /// Zahlung.Gebührenregelung.
    /// </summary>
    public abstract class InternationalPaymentsViewModel : NonEinzahlungscheinViewModelBase
    {
        #region Fields

        private PaymentCharge selectedPaymentCharge;
        private ObservableCollection<PaymentCharge> paymentCharges = new ObservableCollection<PaymentCharge>();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="InternationalPaymentsViewModel"/> class.
        /// </summary>
        /// <param name="bankingViewModel">The banking view model.</param>
        public InternationalPaymentsViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets the payment charges.
        /// </summary>
        /// <value>
        /// The payment charges.
        /// </value>
        public ObservableCollection<PaymentCharge> PaymentCharges => this.paymentCharges;

        /// <summary>
        /// Gets or sets the selected payment charge.
        /// </summary>
        /// <value>
        /// The selected payment charge.
        /// </value>
        public PaymentCharge SelectedPaymentCharge
        {
            get { return this.selectedPaymentCharge; }
            set { this.Set(() => this.SelectedPaymentCharge, ref this.selectedPaymentCharge, value); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Activated event.
        /// </summary>
        public override void Activated()
        {
            // Subscribe before loading the charges, so the selection made in LoadPaymentCharges,
            // including the fallback default, is written back to the payment.
            this.PropertyChanged += OnInternationalPaymentPropertyChanged;

            base.Activated();

            this.LoadPaymentCharges();
        }

        /// <summary>
        /// Deactivated event.
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();

            // Each Activated adds a handler, so skipping this removal would stack handlers over
            // repeated activations.
            this.PropertyChanged -= OnInternationalPaymentPropertyChanged;
        }

        /// <summary>
        /// Called when a property of the international payment changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e"><see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnInternationalPaymentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null selection is ignored, so clearing the selection never overwrites the stored
            // fee rule.
            if (e.PropertyName == GetPropertyName(() => this.SelectedPaymentCharge) &&
                              this.Zahlung != null &&
                              this.SelectedPaymentCharge != null)
            {
                this.Zahlung.Gebührenregelung = this.SelectedPaymentCharge.Id;
            }
        }

        /// <summary>
        /// Loads the payment charges.
        /// </summary>
        private void LoadPaymentCharges()
        {
            // Cleared first so that reactivating does not list every charge twice.
            this.PaymentCharges.Clear();

            PaymentCharge.GetAllList().ForEach(this.PaymentCharges.Add);

            // Without a payment the previous selection stays as it is.
            if (Zahlung != null)
            {
                SelectedPaymentCharge = PaymentCharges.Find(p => p.Id == Zahlung.Gebührenregelung);

                if (SelectedPaymentCharge == null)
                {
                    // If the stored value matches no charge, the first charge becomes the default
                    // and the handler writes its Id to the payment. With an empty list this is
                    // null and nothing is written.
                    SelectedPaymentCharge = PaymentCharges.FirstOrDefault();
                }
            }
        }

        #endregion Methods
    }
}
