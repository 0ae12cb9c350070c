/*
 * Holds a foreign amount and an optional exchange rate for the currency dialog. LocalCurrency has
 * no field of its own and is always worked out as the foreign amount times the rate. The class
 * listens to its own PropertyChanged so that a change to ExchangeRate is also announced for
 * LocalCurrency. The confirm and cancel commands are set from outside by whoever shows the dialog.
 */
using ELNOVAN.Common;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Common.DialogService.ShowExchangeCurrencyDialog
{
    public class ShowExchangeCurrencyDialogViewModel : BaseViewModel
    {
        private decimal foreignCurrency;
        private decimal? exchangeRate;

        private System.Windows.Input.ICommand confirmCommand;
        private System.Windows.Input.ICommand cancelCommand;

        public ShowExchangeCurrencyDialogViewModel(decimal foreignCurrency, decimal? localCurrency = null)
        {
            this.ForeignCurrency = foreignCurrency;
            // A null, zero or negative local amount leaves the rate unset. A foreignCurrency of
            // zero also leaves the rate unset.
            if (localCurrency != null && localCurrency.Value > 0 && this.ForeignCurrency != 0)
            {
                // For example, foreign 100 and local 95 give a rate of 0.95.
                this.ExchangeRate = localCurrency / this.ForeignCurrency;
            }

            // The handler is attached only after the initial values are set, so it reacts only to
            // later changes.
            this.PropertyChanged += this.OnPropertyChanged;
        }

        public decimal ForeignCurrency
        {
            get
            {
                return this.foreignCurrency;
            }

            set
            {
                this.Set(() => this.ForeignCurrency, ref this.foreignCurrency, value);
            }
        }

        public decimal? ExchangeRate
        {
            get
            {
                return this.exchangeRate;
            }

            set
            {
                this.Set(() => this.ExchangeRate, ref this.exchangeRate, value);
            }
        }

        public decimal? LocalCurrency
        {
            get
            {
                // With rate 0.95 and foreign 100 this returns 95. Decimal division can round, so
                // the product may not give back the local amount exactly: local 100 and foreign 3
                // give a rate of 33.333…, and times 3 that is 99.999… rather than 100.
                return this.ExchangeRate == null ? (decimal?)null : this.ForeignCurrency * this.ExchangeRate;
            }
        }

        public System.Windows.Input.ICommand ConfirmCommand
        {
            get
            {
                return this.confirmCommand;
            }

            set
            {
                this.Set(() => this.ConfirmCommand, ref this.confirmCommand, value);
            }
        }

        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                return this.cancelCommand;
            }

            set
            {
                this.Set(() => this.CancelCommand, ref this.cancelCommand, value);
            }
        }

        internal void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Matching by the name that GetPropertyName returns means only ExchangeRate changes
            // get through; LocalCurrency is then announced through the base class's string
            // overload.
            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => this.ExchangeRate))
            {
                this.OnPropertyChanged(BindableBase.GetPropertyName(() => this.LocalCurrency));
            }
        }
    }
}
