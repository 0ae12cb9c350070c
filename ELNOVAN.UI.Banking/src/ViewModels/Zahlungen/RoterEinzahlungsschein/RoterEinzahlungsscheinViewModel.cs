/*
 * Keeps the bank details of a payment's beneficiary connection in step with what the user types.
 * Handlers follow the current Zahlung and its Zahlungsverbindung: they are detached before either
 * is replaced and attached after. When the beneficiary account changes, it is tested as an IBAN.
 * An IBAN is reformatted and supplies a clearing number. That number, or a typed BCNummer, drives
 * a bank master data lookup whose fields are copied into the connection.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using ELNOVAN.Common;
using ELNOVAN.Common.Extensions;
using ELNOVAN.UI.Banking.Commands.Zahlungen.RoterEinzahlungsschein;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.RoterEinzahlungsschein
{
    public class RoterEinzahlungsscheinViewModel : EinzahlungsscheinViewModelBase
    {
        public RoterEinzahlungsscheinViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
            AccountNextCommand = new RoterEinzahlungsscheinNextCommand(this);
        }

        /// <summary>
        /// AddEvents runs after base.Activated, so it hooks whatever Zahlung exists once base
        /// activation has finished.
        /// </summary>
        public override void Activated()
        {
            base.Activated();
            PropertyChanging += OnRoterEinzahlungsscheinViewModelPropertyChanging;
            PropertyChanged += OnRoterEinzahlungsscheinViewModelPropertyChanged;
            AddEvents();
        }

        public override void Deactivated()
        {
            base.Deactivated();
            PropertyChanging -= OnRoterEinzahlungsscheinViewModelPropertyChanging;
            PropertyChanged -= OnRoterEinzahlungsscheinViewModelPropertyChanged;
            RemoveEvents();
        }

        private void RemoveEvents()
        {
            if (Zahlung != null)
            {
                Zahlung.PropertyChanging -= OnZahlungPropertyChanging;
                Zahlung.PropertyChanged -= OnZahlungPropertyChanged;
            }

            if (Zahlung != null && Zahlung.Zahlungsverbindung != null)
            {
                Zahlung.Zahlungsverbindung.PropertyChanged -= OnZahlungsverbindungPropertyChanged;
            }
        }

        private void AddEvents()
        {
            if (Zahlung != null)
            {
                Zahlung.PropertyChanging += OnZahlungPropertyChanging;
                Zahlung.PropertyChanged += OnZahlungPropertyChanged;
            }

            if (Zahlung != null && Zahlung.Zahlungsverbindung != null)
            {
                Zahlung.Zahlungsverbindung.PropertyChanged += OnZahlungsverbindungPropertyChanged;
            }
        }

        /// <summary>
        /// Fires while the old Zahlung is still in place, so its handlers can be removed before the
        /// reference is lost.
        /// </summary>
        private void OnRoterEinzahlungsscheinViewModelPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<ELNOVAN.Common.Banking.Zahlung>(() => Zahlung))
            {
                RemoveEvents();
            }
        }

        /// <summary>
        /// Pairs with the handler above: once the new Zahlung is assigned, the handlers move onto
        /// it.
        /// </summary>
        private void OnRoterEinzahlungsscheinViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName<ELNOVAN.Common.Banking.Zahlung>(() => Zahlung))
            {
                AddEvents();
            }
        }

        /// <summary>
        /// The same detach-then-attach pattern one level down, for when the Zahlung keeps its
        /// instance but swaps its Zahlungsverbindung.
        /// </summary>
        private void OnZahlungPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if ((e.PropertyName == "Zahlungsverbindung") && Zahlung != null && Zahlung.Zahlungsverbindung != null)
            {
                Zahlung.Zahlungsverbindung.PropertyChanged -= OnZahlungsverbindungPropertyChanged;
            }
        }

        private void OnZahlungPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((e.PropertyName == "Zahlungsverbindung") && Zahlung != null && Zahlung.Zahlungsverbindung != null)
            {
                Zahlung.Zahlungsverbindung.PropertyChanged += OnZahlungsverbindungPropertyChanged;
            }
        }

        private void OnZahlungsverbindungPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ZugunstenVonKonto")
            {
                // The account text is read once and reused, so the clearing number comes from the
                // entry before it is overwritten with the formatted IBAN.
                string iban = Zahlung.Zahlungsverbindung.ZugunstenVonKonto.GetString(true);
                Zahlung.Zahlungsverbindung.ZugunstenVonKontoIsIBAN = iban.IsIBAN();
                
                // The IBAN flag has just been set, so views bound to KontoWidth are told to
                // re-read it.
                OnPropertyChanged(GetPropertyName(() => KontoWidth));

                if (Zahlung.Zahlungsverbindung.ZugunstenVonKontoIsIBAN)
                {
                    int bcNummer = iban.GetBankleitzahl();
                    Zahlung.Zahlungsverbindung.ZugunstenVonKonto = iban.GetIBANformatiert();
                    // BCNummer is set while the IBAN flag is true, so the BCNummer branch below
                    // skips it and GetBank runs once, from this path.
                    Zahlung.Zahlungsverbindung.BCNummer = bcNummer;
                    GetBank(bcNummer);
                }
            }
            // Only a typed clearing number for a non-IBAN account triggers a lookup here; IBAN
            // accounts get theirs from the branch above.
            if ((e.PropertyName == "BCNummer") && (!Zahlung.Zahlungsverbindung.ZugunstenVonKontoIsIBAN))
            {
                int bcNummer = Zahlung.Zahlungsverbindung.BCNummer.GetInt32(0);
                GetBank(bcNummer);
            }
        }

        private void GetBank(int bcNummer)
        {
            // Zero or negative numbers skip the lookup, so the bank fields keep their current
            // values.
            if (bcNummer > 0)
            {
                ELNOVAN.Common.Banking.Bankenstamm bankenstamm = new CP.Banking.Banking().GetBankenstamm(SecurityUserCache.Current, bcNummer, 0);
                // When no bank entry is found, the existing bank fields are left as they are
                // rather than cleared.
                if (bankenstamm != null)
                {
                    Zahlung.Zahlungsverbindung.BankDomizil = bankenstamm.Domizil;
                    Zahlung.Zahlungsverbindung.BankFilialeNr = bankenstamm.FilialeID;
                    Zahlung.Zahlungsverbindung.BankInstitut = bankenstamm.Institut;
                    Zahlung.Zahlungsverbindung.BankKurzbezeichnung = bankenstamm.KurzBezeichnung;
                    Zahlung.Zahlungsverbindung.BankLand = bankenstamm.LandCode;
                    Zahlung.Zahlungsverbindung.BankOrt = bankenstamm.Ort;
                    Zahlung.Zahlungsverbindung.BankPLZ = bankenstamm.PLZ;
                    Zahlung.Zahlungsverbindung.BankStrasse = bankenstamm.Adresse;
                    Zahlung.Zahlungsverbindung.BankSwift = bankenstamm.Swift;
                }
            }
        }
    }
}
