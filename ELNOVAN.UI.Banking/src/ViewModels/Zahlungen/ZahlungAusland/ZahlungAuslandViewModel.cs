/*
 * Keeps a foreign payment's bank and beneficiary country selections in step with the payment's
 * connection record, and pairs the bank's postal-code and city pickers. On activation it listens
 * to its own property changes, clears both postal picks, refills Countries sorted by display name
 * and maps the stored country codes to entries. Choosing a country writes its code back to
 * Zahlung.Zahlungsverbindung, and a "Zahlung" change re-reads the codes. Postal-code and city
 * selections mirror each other, and one-shot flags stop the echo.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using ELNOVAN.Common;
using ELNOVAN.UI.Banking.Model;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.ZahlungAusland
{
    public class ZahlungAuslandViewModel : InternationalPaymentsViewModel
    {
        /// <summary>
        /// Readonly so the same bound collection instance is kept; LoadCountries clears and refills
        /// it in place.
        /// </summary>
        private readonly ObservableCollection<Country> countries = new ObservableCollection<Country>();
        private Country zugunstenVonCountry;
        private Country bankCountry;
        private ZipCodeCity selectedBankZipCode;
        private ZipCodeCity selectedBankCity;
        /// <summary>
        /// Each flag is set just before mirroring into the other picker, so that picker's change is
        /// consumed once instead of bouncing back.
        /// </summary>
        private bool suppressUpdatingBankZipCode;
        private bool suppressUpdatingBankCity;

        public ZahlungAuslandViewModel(BankingViewModel bankingViewModel) : base(bankingViewModel)
        {
        }
        
        public ObservableCollection<Country> Countries => countries;

        public Country ZugunstenVonCountry
        {
            get { return zugunstenVonCountry; }
            set
            {
                Set(() => ZugunstenVonCountry, ref zugunstenVonCountry, value);
            }
        }

        public Country BankCountry
        {
            get { return bankCountry; }
            set
            {
                Set(() => BankCountry, ref bankCountry, value);
            }
        }

        public ZipCodeCity SelectedBankZipCode
        {
            get { return selectedBankZipCode; }
            set { Set(() => SelectedBankZipCode, ref selectedBankZipCode, value); }
        }

        public ZipCodeCity SelectedBankCity
        {
            get { return selectedBankCity; }
            set { Set(() => SelectedBankCity, ref selectedBankCity, value); }
        }

        public override void Activated()
        {
            // Subscribing before base.Activated lets property changes raised during base
            // activation already reach the handler.
            PropertyChanged += OnZahlungAuslandPropertyChanged;
            base.Activated();
            SelectedBankZipCode = null;
            SelectedBankCity = null;
            LoadCountries();
        }

        public override void Deactivated()
        {
            base.Deactivated();
            PropertyChanged -= OnZahlungAuslandPropertyChanged;
        }
        
        private void OnZahlungAuslandPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == "Zahlung")
            {
                UpdateSelectedCountries();
            }
            
            // A null country leaves the stored code untouched rather than clearing it.
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => ZugunstenVonCountry) && Zahlung != null && Zahlung.Zahlungsverbindung != null && ZugunstenVonCountry != null)
            {
                Zahlung.Zahlungsverbindung.ZugunstenVonLand = ZugunstenVonCountry.CountryCode;
            }

            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => BankCountry) && Zahlung != null && Zahlung.Zahlungsverbindung != null && BankCountry != null)
            {
                Zahlung.Zahlungsverbindung.BankLand = BankCountry.CountryCode;
            }

            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedBankZipCode) && SelectedBankZipCode != null)
            {
                if (suppressUpdatingBankZipCode)
                {
                    suppressUpdatingBankZipCode = false;
                    return;
                }
                // Example: picking entry X as postal code sets this flag and sets the city to X;
                // the city branch sees the flag, clears it and returns, so X is not assigned to
                // the postal code again.
                suppressUpdatingBankCity = true;
                SelectedBankCity = SelectedBankZipCode;
            }

            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedBankCity) && SelectedBankCity != null)
            {
                if (suppressUpdatingBankCity)
                {
                    suppressUpdatingBankCity = false;
                    return;
                }
                suppressUpdatingBankZipCode = true;
                SelectedBankZipCode = SelectedBankCity;
            }
        }
        
        private void LoadCountries()
        {
            Countries.Clear();
            // Sorting by DisplayName decides which entry FirstOrDefault picks as the fallback in
            // UpdateSelectedCountries.
            CountryDataRoot.GetAllCountries().ToList().OrderBy(o => o.DisplayName).ToList()
                .ForEach(Countries.Add);
            
            // Rerun here because a "Zahlung" change handled before the list was filled found no
            // matches.
            UpdateSelectedCountries();
        }

        private void UpdateSelectedCountries()
        {
            if (Zahlung != null && Zahlung.Zahlungsverbindung != null)
            {
                // A code with no matching entry yields null and falls back to the first sorted
                // country; when that change is raised, the handler writes the fallback's code back
                // to the connection. With an empty list both stay null.
                BankCountry = Countries.Find(c => c.CountryCode == Zahlung.Zahlungsverbindung.BankLand);
                ZugunstenVonCountry = Countries.Find(c => c.CountryCode == Zahlung.Zahlungsverbindung.ZugunstenVonLand);

                if (BankCountry == null)
                {
                    BankCountry = Countries.FirstOrDefault();
                }

                if (ZugunstenVonCountry == null)
                {
                    ZugunstenVonCountry = Countries.FirstOrDefault();
                }
            }
        }
    }
}
