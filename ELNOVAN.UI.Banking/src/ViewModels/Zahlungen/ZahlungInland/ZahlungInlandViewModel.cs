/*
 * Handles domestic payment entry: while the view is active, it watches the current Zahlung's
 * Zahlungsverbindung. When the account text is recognised as an IBAN, it stores the formatted IBAN
 * and the bank code taken from it. It then fills the bank fields from the Bankenstamm lookup.
 * Activated and Deactivated add and remove all handlers. The PropertyChanging and PropertyChanged
 * handlers on Zahlung move the watcher from the old Zahlungsverbindung to the new one.
 */
using ELNOVAN.CP.Banking;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base;
using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.Common;
using System.ComponentModel;
using ELNOVAN.Common.Extensions;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.ZahlungInland
{
    public class ZahlungInlandViewModel : NonEinzahlungscheinViewModelBase
    {
        public ZahlungInlandViewModel(BankingViewModel bankingViewModel) : base(bankingViewModel)
        {
        }

        /// <summary>
        /// Each call adds the handlers once more, so calls must alternate with Deactivated or
        /// changes would be handled several times.
        /// </summary>
        public override void Activated()
        {
            base.Activated();
            PropertyChanging += ZahlungInlandViewModel_PropertyChanging;
            PropertyChanged += ZahlungInlandViewModel_PropertyChanged;

            if (Zahlung != null && Zahlung.Zahlungsverbindung != null)
            {
                Zahlung.Zahlungsverbindung.PropertyChanged += OnZahlungsverbindungPropertyChanged;
            }
        }

        public override void Deactivated()
        {
            base.Deactivated();
            PropertyChanging -= ZahlungInlandViewModel_PropertyChanging;
            PropertyChanged -= ZahlungInlandViewModel_PropertyChanged;

            if (Zahlung != null && Zahlung.Zahlungsverbindung != null)
            {
                Zahlung.Zahlungsverbindung.PropertyChanged -= OnZahlungsverbindungPropertyChanged;
            }
        }

        private void OnZahlungsverbindungPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Runs when the account text changes, or when the IBAN flag is switched on; switching
            // it off does nothing.
            if (e.PropertyName == "ZugunstenVonKonto" || (e.PropertyName == "ZugunstenVonKontoIsIBAN" && Zahlung.Zahlungsverbindung.ZugunstenVonKontoIsIBAN))
            {
                string iban = (Zahlung.Zahlungsverbindung.ZugunstenVonKonto.GetString(true));
                // Text that IsIBAN rejects leaves every field unchanged.
                if (iban.IsIBAN())
                {
                    // The bank code taken from the IBAN is stored as BCNummer before the lookup,
                    // so it is set even when no Bankenstamm entry is found.
                    int blz = iban.GetBankleitzahl();
                    Zahlung.Zahlungsverbindung.ZugunstenVonKontoIsIBAN = true;
                    Zahlung.Zahlungsverbindung.ZugunstenVonKonto = iban.GetIBANformatiert();
                    Zahlung.Zahlungsverbindung.BCNummer = blz;
                    Bankenstamm bs = new ELNOVAN.CP.Banking.Banking().GetBankenstamm(SecurityUserCache.Current, blz, 0);
                    // If there is no matching Bankenstamm entry, the bank fields keep their
                    // earlier values.
                    if (bs != null)
                    {
                        Zahlung.Zahlungsverbindung.BankDomizil = bs.Domizil;
                        Zahlung.Zahlungsverbindung.BankFilialeNr = bs.FilialeID;
                        Zahlung.Zahlungsverbindung.BankInstitut = bs.Institut;
                        Zahlung.Zahlungsverbindung.BankKurzbezeichnung = bs.KurzBezeichnung;
                        Zahlung.Zahlungsverbindung.BankLand = bs.LandCode;
                        Zahlung.Zahlungsverbindung.BankOrt = bs.Ort;
                        Zahlung.Zahlungsverbindung.BankPLZ = bs.PLZ;
                        Zahlung.Zahlungsverbindung.BankStrasse = bs.Adresse;
                        Zahlung.Zahlungsverbindung.BankSwift = bs.Swift;
                    }
                }
            }
        }

        /// <summary>
        /// PropertyChanging fires while Zahlung still holds the old object, so this is the last
        /// point where the handler can be removed from it.
        /// </summary>
        void ZahlungInlandViewModel_PropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == GetPropertyName(() => Zahlung))
            {
                if (Zahlung != null && Zahlung.Zahlungsverbindung != null)
                {
                    Zahlung.Zahlungsverbindung.PropertyChanged -= OnZahlungsverbindungPropertyChanged;
                }
            }
        }

        /// <summary>
        /// After Zahlung has been replaced, the watcher is attached to the new Zahlungsverbindung,
        /// pairing with the removal made before the change.
        /// </summary>
        void ZahlungInlandViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName(() => Zahlung))
            {
                if (Zahlung != null && Zahlung.Zahlungsverbindung != null)
                {
                    Zahlung.Zahlungsverbindung.PropertyChanged += OnZahlungsverbindungPropertyChanged;
                }
            }
        }
    }
}
