/*
 * Backs the new payment slip screen with a country list sorted by display name and keeps the
 * selected beneficiary country in step with the payment's ZugunstenVonLand. Activation subscribes
 * to the view model's own property changes, then loads the countries and preselects one. Through
 * that subscription the preselected country's code is written into the payment, and deactivation
 * removes the subscription again.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using ELNOVAN.CP.Banking;
using ELNOVAN.UI.Banking.Commands.Zahlungen.NeuerEinzahlungsschein;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.NeuerEinzahlungsschein {
    #region using

    using ELNOVAN.Common;
    using ELNOVAN.Common.Banking;
    using ELNOVAN.UI.Banking.Model;
    using ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base;
    using ELNOVAN.UI.Common.Cache;

    #endregion

    public class NeuerEinzahlungsscheinViewModel : EinzahlungsscheinViewModelBase {
        #region constructors and destructors

        /// <summary>
        /// Gives the command this view model, which it reads from and whose payment it fills.
        /// </summary>
        public NeuerEinzahlungsscheinViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel) {
            this.AccountNextCommand = new NeuerEinzahlungsscheinNextCommand(this);
        }

        #endregion

        #region fields

        private Country zugunstenVonCountry;

        private ObservableCollection<Country> countries = new ObservableCollection<Country>();

        #endregion

        #region properties

        public ObservableCollection<Country> Countries {
            get {
                return this.countries;
            }
        }

        public Country ZugunstenVonCountry {
            get {
                return this.zugunstenVonCountry;
            }
            set {
                this.Set(() => this.ZugunstenVonCountry, ref this.zugunstenVonCountry, value);
            }
        }

        #endregion

        public override void Activated() {
            // The subscription must come before LoadCountries, because the preselection made there
            // reaches the payment only through this handler.
            this.PropertyChanged += this.OnNeuerEinzahlungsscheinPropertyChanged;

            base.Activated();

            this.LoadCountries();
        }

        public override void Deactivated() {
            base.Deactivated();

            // Removing the handler keeps repeated activations from stacking duplicate
            // subscriptions.
            this.PropertyChanged -= this.OnNeuerEinzahlungsscheinPropertyChanged;
        }

        void OnNeuerEinzahlungsscheinPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs) {
            // Copies the code only when the payment, its connection and the selection all exist;
            // setting the selection to null leaves ZugunstenVonLand unchanged.
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => this.ZugunstenVonCountry) && this.Zahlung != null && this.Zahlung.Zahlungsverbindung != null
                && this.ZugunstenVonCountry != null) {
                this.Zahlung.Zahlungsverbindung.ZugunstenVonLand = this.ZugunstenVonCountry.CountryCode;
            }
        }

        void LoadCountries() {
            // Clearing first keeps a reactivation from duplicating entries.
            this.Countries.Clear();
            CountryDataRoot.GetAllCountries().ToList().OrderBy(o => o.DisplayName).ToList().ForEach(this.Countries.Add);

            if (this.Zahlung != null && this.Zahlung.Zahlungsverbindung != null) {
                // When no code matches, for example an empty ZugunstenVonLand, the alphabetically
                // first country is chosen, and that choice is then written into the payment.
                this.ZugunstenVonCountry = this.Countries.Find(c => c.CountryCode == this.Zahlung.Zahlungsverbindung.ZugunstenVonLand);

                if (this.ZugunstenVonCountry == null) {
                    this.ZugunstenVonCountry = this.Countries.FirstOrDefault();
                }
            }
        }
    }
}
