/*
 * Holds one payment of a mandant: amounts, currency, execution date, reference and purpose, fee
 * rule, transfer date and booking flags. It links to a Zahlungsverbindung, a Hausbank, an optional
 * Kontoauszug and a collection of Stapel. It implements IPayment by forwarding English-named
 * members to the German-named stored properties; these forwarding members are NotMapped, so only
 * the originals are persisted. BookEntriesFilter reads the booking flags through them. The
 * constructor gives each new payment a fresh key, an execution date derived from today and an
 * empty Stapel list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;

namespace ELNOVAN.Common.Banking
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class Zahlung: DeleteableBusinessObject, IPayment
    {
        private Guid zahlungID;
        [Key]
        [DataMember]
        public Guid ZahlungID
        {
            get => zahlungID;
            set => Set(() => ZahlungID, ref zahlungID, value);
        }

        private Guid mandantID;
        [DataMember]
        [Index]
        public Guid MandantID
        {
            get => mandantID;
            set => Set(() => MandantID, ref mandantID, value);
        }

        private Guid zahlungsverbindungID;
        [DataMember]
        [Index]
        public Guid ZahlungsverbindungID
        {
            get => zahlungsverbindungID;
            set => Set(() => ZahlungsverbindungID, ref zahlungsverbindungID, value);
        }

        private Guid hausbankID;
        [Index]
        [DataMember]
        public Guid HausbankID
        {
            get => hausbankID;
            set => Set(() => HausbankID, ref hausbankID, value);
        }

        private DateTime ausführungsdatum;
        /// <summary>
        /// The constructor starts it at GetNextBankwerktag applied to today's date with the time
        /// cut off.
        /// </summary>
        [DataMember]
        public DateTime Ausführungsdatum
        {
            get => ausführungsdatum;
            set => Set(() => Ausführungsdatum, ref ausführungsdatum, value);
        }

        private bool lohnzahlung;
        [DataMember]
        public bool Lohnzahlung
        {
            get => lohnzahlung;
            set => Set(() => Lohnzahlung, ref lohnzahlung, value);
        }

        private decimal betrag;
        [DataMember]
        public decimal Betrag
        {
            get => betrag;
            set => Set(() => Betrag, ref betrag, value);
        }

        private decimal betragEW;
        /// <summary>
        /// Exposed as AmountChf through IPayment.
        /// </summary>
        [DataMember]
        public decimal BetragEW
        {
            get => betragEW;
            set => Set(() => BetragEW, ref betragEW, value);
        }

        private string waehrungsCode;
        [DataMember]
        [Required]
        [ForeignKey("Waehrung")]
        public string WaehrungsCode
        {
            get => waehrungsCode;
            set => Set(() => WaehrungsCode, ref waehrungsCode, value);
        }

        private Waehrung waehrung;
        [DataMember]
        public virtual Waehrung Waehrung
        {
            get => waehrung;
            set => Set(() => Waehrung, ref waehrung, value);
        }

        private string referenznummer;
        [DataMember]
        [StringLength(35, ErrorMessageResourceType = typeof(BankingLocalization),
                                            ErrorMessageResourceName = "ErrorMaxLength35")]
        public string Referenznummer
        {
            get => referenznummer;
            set => Set(() => Referenznummer, ref referenznummer, value);
        }

        private string teilnehmernummer;
        [DataMember]
        [NotMapped]
        [StringLength(35, ErrorMessageResourceType = typeof(BankingLocalization),
                                    ErrorMessageResourceName = "ErrorMaxLength35")]
        public string Teilnehmernummer
        {
            get => teilnehmernummer;
            set => Set(() => Teilnehmernummer, ref teilnehmernummer, value);
        }

        private ZahlungsArt zahlungsArt;
        [DataMember]
        [NotMapped]
        public ZahlungsArt ZahlungsArt
        {
            get => zahlungsArt;
            set => Set(() => ZahlungsArt, ref zahlungsArt, value);
        }

        private string zahlungszweck;
        [DataMember]
        [StringLength(140, ErrorMessageResourceType = typeof(BankingLocalization),
                                    ErrorMessageResourceName = "ErrorMaxLength140")]
        public string Zahlungszweck
        {
            get => zahlungszweck;
            set => Set(() => Zahlungszweck, ref zahlungszweck, value);
        }

        private int gebührenregelung;
        /// <summary>
        /// Only 0, 1 or 2 pass validation; for example, 3 fails with the localized
        /// ErrorGebührenregelung message.
        /// </summary>
        [DataMember]
        [Range(0, 2, ErrorMessageResourceType = typeof(BankingLocalization),
                ErrorMessageResourceName = "ErrorGebührenregelung")]
        public int Gebührenregelung
        {
            get => gebührenregelung;
            set => Set(() => Gebührenregelung, ref gebührenregelung, value);
        }

        private DateTime? uebermittlungsDatum;
        [DataMember]
        public DateTime? UebermittlungsDatum
        {
            get => uebermittlungsDatum;
            set => Set(() => UebermittlungsDatum, ref uebermittlungsDatum, value);
        }

        private bool buchhaltungsdatenOK;
        /// <summary>
        /// Read through IsBookingInformationCorrect, and together with Verbucht it decides
        /// BookEntriesFilter's result. Both false matches NotCreatedBookingData. Verbucht false
        /// matches NotUpdatedBookingData whatever this flag is. Verbucht true matches
        /// UpdatedBookingData.
        /// </summary>
        [DataMember]
        public bool BuchhaltungsdatenOK
        {
            get => buchhaltungsdatenOK;
            set => Set(() => BuchhaltungsdatenOK, ref buchhaltungsdatenOK, value);
        }

        private bool verbucht;
        [DataMember]
        public bool Verbucht
        {
            get => verbucht;
            set => Set(() => Verbucht, ref verbucht, value);
        }

        private string errMessage;
        [DataMember]
        [NotMapped]
        public string ErrMessage
        {
            get => errMessage;
            set => Set(() => ErrMessage, ref errMessage, value);
        }

        private Mandant mandant;
        /// <summary>
        /// Unlike Zahlungsverbindung and Hausbank, the Mandant and Kontoauszug navigations have no
        /// DataMember and are not serialized; only their ids are.
        /// </summary>
        public virtual Mandant Mandant
        {
            get => mandant;
            set => Set(() => Mandant, ref mandant, value);
        }

        private Zahlungsverbindung zahlungsverbindung;
        [DataMember]
        public virtual Zahlungsverbindung Zahlungsverbindung
        {
            get => zahlungsverbindung;
            set => Set(() => Zahlungsverbindung, ref zahlungsverbindung, value);
        }

        private Hausbank hausbank;
        [DataMember]
        public virtual Hausbank Hausbank
        {
            get => hausbank;
            set => Set(() => Hausbank, ref hausbank, value);
        }

        private Guid? kontoauszugId;
        /// <summary>
        /// Nullable, so a payment need not belong to a Kontoauszug.
        /// </summary>
        [Index]
        [DataMember]
        public Guid? KontoauszugId
        {
            get => kontoauszugId;
            set => Set(() => KontoauszugId, ref kontoauszugId, value);
        }

        private Kontoauszug kontoauszug;
        public virtual Kontoauszug Kontoauszug
        {
            get => kontoauszug;
            set => Set(() => Kontoauszug, ref kontoauszug, value);
        }

        private ICollection<Stapel> stapels;
        [DataMember]
        public ICollection<Stapel> Stapels
        {
            get => stapels;
            // A null value becomes an empty list, and any other value is copied into a new List.
            // The property therefore does not keep the caller's collection object, and later
            // changes to that object are not seen here.
            set
            {
                if (value == null)
                {
                    value = new List<Stapel>();
                }

                Set(ref stapels, new List<Stapel>(value));
            }
        }

        #region IPayment

        /// <summary>
        /// Each member in this region forwards to a stored property, so setting PaymentId changes
        /// ZahlungID and reading IsBookedToBooking returns Verbucht. NotMapped keeps these members
        /// from becoming extra columns.
        /// </summary>
        [NotMapped]
        public Guid PaymentId
        {
            get => ZahlungID;
            set => ZahlungID = value;
        }

        [NotMapped]
        public DateTime ExecutionDate
        {
            get => Ausführungsdatum;
            set => Ausführungsdatum = value;
        }

        [NotMapped]
        public decimal Amount
        {
            get => Betrag;
            set => Betrag = value;
        }

        [NotMapped]
        public decimal AmountChf
        {
            get => BetragEW;
            set => BetragEW = value;
        }

        [NotMapped]
        public Guid HomeBankId
        {
            get => HausbankID;
            set => HausbankID = value;
        }

        [NotMapped]
        public bool IsBookedToBooking
        {
            get => Verbucht;
            set => Verbucht = value;
        }

        [NotMapped]
        public bool IsBookingInformationCorrect
        {
            get => BuchhaltungsdatenOK;
            set => BuchhaltungsdatenOK = value;
        }

        /// <summary>
        /// Setting it goes through the Stapels setter, with the same null handling and copying.
        /// </summary>
        [NotMapped]
        public ICollection<Stapel> PaymentStacks
        {
            get => Stapels;
            set => Stapels = value;
        }

        [NotMapped]
        public string Currency
        {
            get => WaehrungsCode;
            set => WaehrungsCode = value;
        }

        /// <summary>
        /// Uses the loaded Waehrung's sign, or the code when Waehrung is not set or has no sign.
        /// For example, a payment with code EUR and no loaded Waehrung shows EUR.
        /// </summary>
        [NotMapped]
        public string CurrencySign => Waehrung?.Zeichen ?? WaehrungsCode;

        /// <summary>
        /// Returns the Zahlungsverbindung navigation, so it is null when that navigation is not
        /// set.
        /// </summary>
        [NotMapped]
        public IPaymentAddress PaymentAddress => Zahlungsverbindung;

        [NotMapped]
        public ZahlungsArt PaymentType => ZahlungsArt;

        [NotMapped]
        public bool IsPayrollPayment => Lohnzahlung;

        [NotMapped]
        public string PaymentInfo => Zahlungszweck;

        #endregion

        public Zahlung()
        {
            ZahlungID = Guid.NewGuid();
            Ausführungsdatum = DateTime.Now.Date.GetNextBankwerktag();
            // The Stapels setter copies this into a List<Stapel>, so the stored collection is a
            // List rather than the ObservableCollection created here.
            Stapels = new System.Collections.ObjectModel.ObservableCollection<Stapel>(); // empty collection
        }
    }
}
