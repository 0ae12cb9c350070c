/*
 * Represents one Inventar entry as a persistable, serializable entity. It carries a Guid key, its
 * owning MandantID, an optional source entry id, kind and class codes, a Geschäftsjahr, booking
 * text and account strings, and optional quantities and amounts. It also has two flags and an
 * optional link to a Buchung. Properties wrap private fields and write through the base class Set
 * helper. EF reads the Key, Index, ForeignKey, NotMapped and StringLength attributes. DataContract
 * serialization carries only DataMember properties and preserves object references because
 * IsReference is true. The Mandant and TransistoryBooking navigations have no DataMember, and
 * IsTransistoryBooking is derived from the booking id.
 */
using ELNOVAN.Common.Management;
using System;
using ELNOVAN.Common.Localization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Betriebsdaten
{
    [Serializable]
    [DataContract(IsReference = true)]
    public class Inventar : DeleteableBusinessObject
    {
        /// <summary>
        /// Sets a fresh key and explicit starting values for newly created entries. DataContract
        /// deserialization skips this constructor, so deserialized entries take every value from
        /// the stream instead.
        /// </summary>
        public Inventar() : base()
        {
            InventarID = Guid.NewGuid();
            // KopieVonInventarID starts as Guid.Empty rather than a new Guid, so a newly created
            // entry refers to no other Inventar.
            KopieVonInventarID = Guid.Empty;
            // IsRichtpreis and IsAusDaldaRia start false and are assigned through their setters,
            // like the other starting values.
            IsRichtpreis = false;
            IsAusDaldaRia = false;
        }

        /// <summary>
        /// Unlike the At classes, the key here uses the expression form of Set, the same as every
        /// other property in this class.
        /// </summary>
        [Key]
        [DataMember]
        public Guid InventarID
        {
            get
            {
                return inventarID;
            }
            set
            {
                Set(() => InventarID, ref inventarID, value);
            }
        }

        /// <summary>
        /// The Index attribute gives this column a database index in the EF model. The Mandant
        /// navigation carries no ForeignKey attribute that names this property.
        /// </summary>
        [Index]
        [DataMember]
        public Guid MandantID
        {
            get
            {
                return mandantID;
            }
            set
            {
                Set(() => MandantID, ref mandantID, value);
            }
        }

        [DataMember]
        public Guid KopieVonInventarID
        {
            get
            {
                return kopieVonInventarID;
            }
            set
            {
                Set(() => KopieVonInventarID, ref kopieVonInventarID, value);
            }
        }

        [DataMember]
        public int InventarArt
        {
            get
            {
                return inventarArt;
            }
            set
            {
                Set(() => InventarArt, ref inventarArt, value);
            }
        }

        [DataMember]
        public int InventarKlasse
        {
            get
            {
                return inventarKlasse;
            }
            set
            {
                Set(() => InventarKlasse, ref inventarKlasse, value);
            }
        }

        /// <summary>
        /// Geschäftsjahr is a non-nullable int, so an entry that never sets it reads 0.
        /// </summary>
        [DataMember]
        public int Geschäftsjahr
        {
            get
            {
                return geschäftsjahr;
            }
            set
            {
                Set(() => Geschäftsjahr, ref geschäftsjahr, value);
            }
        }

        /// <summary>
        /// StringLength caps Belegnummer at ten characters. A longer value fails validation with
        /// the message read from BetriebsdatenLocalization under ErrorMaxLength10. Konto,
        /// Gegenkonto and Kostenträger follow the same rule, while Buchungstext allows 140 and uses
        /// ErrorMaxLength140.
        /// </summary>
        [StringLength(10, ErrorMessageResourceType = typeof(BetriebsdatenLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember]
        public string Belegnummer
        {
            get
            {
                return belegnummer;
            }
            set
            {
                Set(() => Belegnummer, ref belegnummer, value);
            }
        }

        [StringLength(140, ErrorMessageResourceType = typeof(BetriebsdatenLocalization), ErrorMessageResourceName = "ErrorMaxLength140")]
        [DataMember]
        public string Buchungstext
        {
            get
            {
                return buchungstext;
            }
            set
            {
                Set(() => Buchungstext, ref buchungstext, value);
            }
        }

        [StringLength(10, ErrorMessageResourceType = typeof(BetriebsdatenLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember]
        public string Konto
        {
            get
            {
                return konto;
            }
            set
            {
                Set(() => Konto, ref konto, value);
            }
        }

        [StringLength(10, ErrorMessageResourceType = typeof(BetriebsdatenLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember]
        public string Gegenkonto
        {
            get
            {
                return gegenkonto;
            }
            set
            {
                Set(() => Gegenkonto, ref gegenkonto, value);
            }
        }

        [StringLength(10, ErrorMessageResourceType = typeof(BetriebsdatenLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember]
        public string Kostenträger
        {
            get
            {
                return kostenträger;
            }
            set
            {
                Set(() => Kostenträger, ref kostenträger, value);
            }
        }

        /// <summary>
        /// The codes and amounts from here on are nullable, so an entry can leave them null instead
        /// of 0. Nothing in this class computes Betrag from Anzahl, Gewicht or Preis.
        /// </summary>
        [DataMember]
        public int? Tierkategorie
        {
            get
            {
                return tierkategorie;
            }
            set
            {
                Set(() => Tierkategorie, ref tierkategorie, value);
            }
        }

        [DataMember]
        public int? Produktnummer
        {
            get
            {
                return produktnummer;
            }
            set
            {
                Set(() => Produktnummer, ref produktnummer, value);
            }
        }

        [DataMember]
        public int? Einheit
        {
            get
            {
                return einheit;
            }
            set
            {
                Set(() => Einheit, ref einheit, value);
            }
        }

        [DataMember]
        public decimal? Anzahl
        {
            get
            {
                return anzahl;
            }
            set
            {
                Set(() => Anzahl, ref anzahl, value);
            }
        }

        [DataMember]
        public decimal? Gewicht
        {
            get
            {
                return gewicht;
            }
            set
            {
                Set(() => Gewicht, ref gewicht, value);
            }
        }

        [DataMember]
        public decimal? Preis
        {
            get
            {
                return preis;
            }
            set
            {
                Set(() => Preis, ref preis, value);
            }
        }

        [DataMember]
        public decimal? Betrag
        {
            get
            {
                return betrag;
            }
            set
            {
                Set(() => Betrag, ref betrag, value);
            }
        }

        [DataMember]
        public bool IsRichtpreis
        {
            get
            {
                return isRichtpreis;
            }
            set
            {
                Set(() => IsRichtpreis, ref isRichtpreis, value);
            }
        }

        [DataMember]
        public bool IsAusDaldaRia
        {
            get
            {
                return isAusDaldaRia;
            }
            set
            {
                Set(() => IsAusDaldaRia, ref isAusDaldaRia, value);
            }
        }

        /// <summary>
        /// LetztmalsBenutztImJahr is a nullable year that stays null until a caller sets it.
        /// </summary>
        [DataMember]
        public int? LetztmalsBenutztImJahr
        {
            get
            {
                return letztmalsBenutztImJahr;
            }
            set
            {
                Set(() => LetztmalsBenutztImJahr, ref letztmalsBenutztImJahr, value);
            }
        }

        /// <summary>
        /// Navigation to the owning Mandant. It has no DataMember, so the data contract does not
        /// carry it. Because it is virtual, EF can substitute a lazy-loading proxy.
        /// </summary>
        public virtual Mandant Mandant
        {
            get
            {
                return mandant;
            }
            set
            {
                Set(() => Mandant, ref mandant, value);
            }
        }

        /// <summary>
        /// Optional foreign key to a Buchung, indexed in the EF model. A null value means no linked
        /// booking, and IsTransistoryBooking reads only this value.
        /// </summary>
        [Index]
        [DataMember]
        public Guid? TransistoryBookingId
        {
            get
            {
                return transistoryBookingId;
            }
            set
            {
                Set(() => TransistoryBookingId, ref transistoryBookingId, value);
            }
        }

        /// <summary>
        /// The ForeignKey string must name TransistoryBookingId exactly. Renaming that property
        /// without updating the string breaks the mapping between the id and this navigation.
        /// </summary>
        [ForeignKey("TransistoryBookingId")]
        public virtual Buchung TransistoryBooking
        {
            get
            {
                return transistoryBooking;
            }
            set
            {
                Set(() => TransistoryBooking, ref transistoryBooking, value);
            }
        }

        /// <summary>
        /// Derived and not stored: NotMapped keeps it out of the database, and the missing
        /// DataMember keeps it out of the contract. For example, an entry whose
        /// TransistoryBookingId holds a Guid reports true, and one whose id is null reports false.
        /// It reports false even if a TransistoryBooking object is assigned while the id is still
        /// null.
        /// </summary>
        [NotMapped]
        public bool IsTransistoryBooking
        {
            get
            {
                return TransistoryBookingId.HasValue;
            }
        }

        /// <summary>
        /// Because of [Serializable], binary serialization includes all of these fields, including
        /// mandant and transistoryBooking. The data contract sees only the DataMember properties.
        /// </summary>
        private Guid inventarID;
        private Guid mandantID;
        private Guid kopieVonInventarID;
        private int inventarArt;
        private int inventarKlasse;
        private int geschäftsjahr;
        private string belegnummer;
        private string buchungstext;
        private string konto;
        private string gegenkonto;
        private string kostenträger;
        private int? tierkategorie;
        private int? produktnummer;
        private int? einheit;
        private decimal? anzahl;
        private decimal? gewicht;
        private decimal? preis;
        private decimal? betrag;
        private bool isRichtpreis;
        private bool isAusDaldaRia;
        private Mandant mandant;
        private int? letztmalsBenutztImJahr;
        private Guid? transistoryBookingId;
        private Buchung transistoryBooking;
    }
}
