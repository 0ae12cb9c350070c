/*
 * Represents one booking line with debit (Soll) and credit (Haben) amounts, tax data, audit stamps
 * and optional id links to a Zahlung, a QrPayment and a Kontoauszug, set up for database mapping
 * and data-contract serialization. Several values exist only in memory for balance work: they are
 * marked NotMapped, and some still travel with serialization. At construction and after
 * deserialization, InitBuchung subscribes the object's own PropertyChanged handler and derives
 * UnmodifiedBalance as Soll minus Haben. That handler later clears validation errors on Soll and
 * Haben once either gets a positive amount. Instances can be shallow-cloned or turned into a
 * Buchung that gets a new id.
 */
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Interfaces;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text;

namespace ELNOVAN.Common.Banking
{
    /// <summary>
    /// Diese Klassen beinhaltet eine Buchung, die auf der Zahlung basiert
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable]
    public class ZahlungBuchung : BusinessObject, ICloneable, IBooking
    {
        #region Properties

        /// <summary>
        /// Primary key; the constructor assigns a new Guid, Id exposes it read-only and Clone keeps
        /// it, while ConvertToBuchung gives the new Buchung its own id.
        /// </summary>
        [DataMemberAttribute()]
        [Key]
        public Guid BuchungID
        {
            get
            {
                return this.buchungID;
            }
            set
            {
                this.Set(() => BuchungID, ref buchungID, value);
            }
        }

        [DataMemberAttribute()]
        [IndexAttribute] //dank IndexAttribute werden die Indizes in der Tabelle erstellt! 
        public Guid MandantID
        {
            get
            {
                return this.mandantID;
            }
            set
            {
                this.Set(() => MandantID, ref mandantID, value);
            }
        }

        /// <summary>
        /// ZahlungID, QrPaymentId and KontoauszugID are independent nullable indexed links; nothing
        /// in this class requires exactly one of them to be set.
        /// </summary>
        [DataMemberAttribute()]
        [IndexAttribute]
        public Guid? ZahlungID
        {
            get
            {
                return this.zahlungID;
            }
            set
            {
                this.Set(() => ZahlungID, ref zahlungID, value);
            }
        }

        /// <summary>
        /// Optional link to the QR payment this booking was derived from, as ZahlungID for a payment.
        /// </summary>
        [DataMemberAttribute()]
        [IndexAttribute]
        public Guid? QrPaymentId
        {
            get
            {
                return this.qrPaymentId;
            }
            set
            {
                this.Set(() => QrPaymentId, ref qrPaymentId, value);
            }
        }

        private Guid? qrPaymentId;

        [DataMemberAttribute()]
        [IndexAttribute]
        public Guid? KontoauszugID
        {
            get
            {
                return this.kontoauszugID;
            }
            set
            {
                this.Set(() => KontoauszugID, ref kontoauszugID, value);
            }
        }

        /// <summary>
        /// Nullable, so a booking can exist without a date; DataType.DateTime only hints at the
        /// display and editing kind.
        /// </summary>
        [DataMemberAttribute()]
        [DataTypeAttribute(DataType.DateTime)]
        public Nullable<DateTime> Buchungsdatum
        {
            get
            {
                return this.buchungsdatum;
            }
            set
            {
                this.Set(() => Buchungsdatum, ref buchungsdatum, value);
            }
        }

        /// <summary>
        /// The StringLength limits here and below take their error text from the
        /// BankingLocalization resource named in the attribute, so each such resource name must
        /// exist there.
        /// </summary>
        [DataMemberAttribute()]
        [StringLength(10, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        public string Belegnummer
        {
            get
            {
                return this.belegnummer;
            }
            set
            {
                this.Set(() => Belegnummer, ref belegnummer, value);
            }
        }

        [DataMemberAttribute()]
        [StringLength(60, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength60")]
        public string Buchungstext
        {
            get
            {
                return this.buchungstext;
            }
            set
            {
                this.Set(() => Buchungstext, ref buchungstext, value);
            }
        }

        [DataMemberAttribute()]
        [StringLength(10, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        public string Konto
        {
            get
            {
                return this.konto;
            }
            set
            {
                this.Set(() => Konto, ref konto, value);
            }
        }

        [DataMemberAttribute()]
        [StringLength(10, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        public string Gegenkonto
        {
            get
            {
                return this.gegenkonto;
            }
            set
            {
                this.Set(() => Gegenkonto, ref gegenkonto, value);
            }
        }

        /// <summary>
        /// Null means no amount on the debit side; a change to a positive value clears the Soll and
        /// Haben errors through OnPropertyChanged, but UnmodifiedBalance is not recalculated.
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<decimal> Soll
        {
            get
            {
                return this.soll;
            }
            set
            {
                this.Set(() => Soll, ref soll, value);
            }
        }

        /// <summary>
        /// Credit side; as with Soll, only a positive value triggers the error cleanup, and it
        /// enters UnmodifiedBalance with a minus sign only during InitBuchung.
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<decimal> Haben
        {
            get
            {
                return this.haben;
            }
            set
            {
                this.Set(() => Haben, ref haben, value);
            }
        }

        /// <summary>
        /// Nur für die Saldokalkulation benötigt
        /// Ist das Flag fürs Splitten des Saldos wichtig, dann muss an der Stelle der UnmodifiedBalance-Wert aus Soll - Haben bzw. Haben - Soll genommen werden
        /// </summary>
        [DataMemberAttribute()]
        [NotMapped]
        public decimal UnmodifiedBalance
        {
            get
            {
                return this.unmodifiedBalance;
            }
            set
            {
                this.Set(() => UnmodifiedBalance, ref unmodifiedBalance, value);
            }
        }

        /// <summary>
        /// Limited to a single character.
        /// </summary>
        [DataMemberAttribute()]
        [StringLength(1, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength1")]
        public string Journal
        {
            get
            {
                return this.journal;
            }
            set
            {
                this.Set(() => Journal, ref journal, value);
            }
        }

        [DataMemberAttribute()]
        public Nullable<int> SteuerArt
        {
            get
            {
                return this.steuerArt;
            }
            set
            {
                this.Set(() => SteuerArt, ref steuerArt, value);
            }
        }

        [DataMemberAttribute()]
        [StringLength(10, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        public string SteuerCode
        {
            get
            {
                return this.steuerCode;
            }
            set
            {
                this.Set(() => SteuerCode, ref steuerCode, value);
            }
        }

        /// <summary>
        /// Rate and amount are stored independently; nothing here derives SteuerBetrag from
        /// SteuerSatz and Soll or Haben.
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<decimal> SteuerSatz
        {
            get
            {
                return this.steuerSatz;
            }
            set
            {
                this.Set(() => SteuerSatz, ref steuerSatz, value);
            }
        }

        [DataMemberAttribute()]
        public Nullable<decimal> SteuerBetrag
        {
            get
            {
                return this.steuerBetrag;
            }
            set
            {
                this.Set(() => SteuerBetrag, ref steuerBetrag, value);
            }
        }

        [DataMemberAttribute()]
        [StringLength(10, ErrorMessageResourceType = typeof(BankingLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        public string Kostenträger
        {
            get
            {
                return this.kostenträger;
            }
            set
            {
                this.Set(() => Kostenträger, ref kostenträger, value);
            }
        }

        /// <summary>
        /// Obsolete with error set to true: any code reading or writing this property fails to
        /// compile, yet it keeps its backing field and DataMember, so it still appears in
        /// data-contract serialization.
        /// </summary>
        [DataMemberAttribute()]
        [DataTypeAttribute(DataType.DateTime)]
        [Obsolete("Use ExportBuchungRun instead", true)]
        public Nullable<DateTime> Exportdatum
        {
            get
            {
                return this.exportdatum;
            }
            set
            {
                this.Set(() => Exportdatum, ref exportdatum, value);
            }
        }
        /// <summary>
        /// Not marked DataMember, so data-contract serialization leaves this id out;
        /// ConvertToBuchung still copies it to the new Buchung.
        /// </summary>
        public Guid? ExportBuchungRunId
        {
            get
            {
                return this.exportBuchungRunId;
            }
            set
            {
                this.Set(ref this.exportBuchungRunId, value, false, "ExportBuchungRunId");
            }
        }

        /// <summary>
        /// Three-state flag: null, true or false; IsTransistoryBookingUi reads null as false.
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<bool> IsTransistoryBooking
        {
            get
            {
                return this.isTransistoryBooking;
            }
            set
            {
                this.Set(() => IsTransistoryBooking, ref isTransistoryBooking, value);
            }
        }

        /// <summary>
        /// Wrapper for Ui reasons. Should not be mapped to database
        /// </summary>
        [NotMapped]
        public bool IsTransistoryBookingUi
        {
            get
            {
                return this.IsTransistoryBooking.GetValueOrDefault();
            }
            // Writes into the same field as IsTransistoryBooking and names that property in the
            // Set call, so the wrapper holds no state of its own; assigning false over null stores
            // false.
            set
            {
                this.Set(() => IsTransistoryBooking, ref isTransistoryBooking, value);
            }
        }

        /// <summary>
        /// This and the two year amounts below are plain stored values; nothing in this class
        /// relates them to Soll, Haben or each other.
        /// </summary>
        [DataMemberAttribute()]
        public Nullable<decimal> TransistoryBookingCurrentYear
        {
            get
            {
                return this.transistoryBookingCurrentYear;
            }
            set
            {
                this.Set(() => TransistoryBookingCurrentYear, ref transistoryBookingCurrentYear, value);
            }
        }


        [DataMemberAttribute()]
        public Nullable<decimal> TransistoryBookingYearBefore
        {
            get
            {
                return this.transistoryBookingYearBefore;
            }
            set
            {
                this.Set(() => TransistoryBookingYearBefore, ref transistoryBookingYearBefore, value);
            }
        }

        [DataMemberAttribute()]
        public Nullable<decimal> TransistoryBookingYearAfter
        {
            get
            {
                return this.transistoryBookingYearAfter;
            }
            set
            {
                this.Set(() => TransistoryBookingYearAfter, ref transistoryBookingYearAfter, value);
            }
        }

        /// <summary>
        /// No code in this class fills the create, update or delete stamps or users; they are set
        /// from outside, and only CreateUser and DeleteTS feed IsNew and IsDeleted.
        /// </summary>
        [DataMemberAttribute()]
        [DataTypeAttribute(DataType.DateTime)]
        public Nullable<DateTime> CreateTS
        {
            get
            {
                return this.createTS;
            }
            set
            {
                this.Set(() => CreateTS, ref createTS, value);
            }
        }


        [DataMemberAttribute()]
        [StringLength(30)]
        public string CreateUser
        {
            get
            {
                return this.createUser;
            }
            set
            {
                this.Set(() => CreateUser, ref createUser, value);
            }
        }

        [DataMemberAttribute()]
        [DataTypeAttribute(DataType.DateTime)]
        public Nullable<DateTime> UpdateTS
        {
            get
            {
                return this.updateTS;
            }
            set
            {
                this.Set(() => UpdateTS, ref updateTS, value);
            }
        }

        [DataMemberAttribute()]
        [StringLength(30)]
        public string UpdateUser
        {
            get
            {
                return this.updateUser;
            }
            set
            {
                this.Set(() => UpdateUser, ref updateUser, value);
            }
        }

        /// <summary>
        /// A non-null DeleteTS is what IsDeleted reports, so a deletion here is a stamp on the row
        /// rather than a removal.
        /// </summary>
        [DataMemberAttribute()]
        [DataTypeAttribute(DataType.DateTime)]
        public Nullable<DateTime> DeleteTS
        {
            get
            {
                return this.deleteTS;
            }
            set
            {
                this.Set(() => DeleteTS, ref deleteTS, value);
            }
        }

        [DataMemberAttribute()]
        [StringLength(30)]
        public string DeleteUser
        {
            get
            {
                return this.deleteUser;
            }
            set
            {
                this.Set(() => DeleteUser, ref deleteUser, value);
            }
        }

        /// <summary>
        /// The Timestamp attribute marks this array as the row-version concurrency token for Entity
        /// Framework, and the database fills it; Clone shares the same array instance.
        /// </summary>
        [DataMemberAttribute()]
        [System.ComponentModel.DataAnnotations.Timestamp]
        public byte[] TimeStamp
        {
            get
            {
                return this.timeStamp;
            }
            set
            {
                this.Set(() => TimeStamp, ref timeStamp, value);
            }
        }


        /// <summary>
        /// Virtual and without DataMember, so only MandantID travels with data-contract
        /// serialization.
        /// </summary>
        public virtual Mandant Mandant
        {
            get
            {
                return this.mandant;
            }
            set
            {
                this.Set(() => Mandant, ref mandant, value);
            }
        }

        //---- die zugewiesene Zahlung befindet sich nicht in diesem Context...!!!
        public virtual Zahlung Zahlung
        {
            get
            {
                return this.zahlung;
            }
            set
            {
                this.Set(() => this.Zahlung, ref zahlung, value);
            }
        }
        //---- die zugewiesenen Kontoauszug befindet sich nicht in diesem Context...!!!
        public virtual Kontoauszug Kontoauszug
        {
            get
            {
                return this.kontoauszug;
            }
            set
            {
                this.Set(() => this.Kontoauszug, ref kontoauszug, value);
            }
        }

        /// <summary>
        /// NotMapped and without DataMember, so the value is neither stored nor serialized; nothing
        /// in this class sets it.
        /// </summary>
        [NotMapped]
        /// <summary>
        /// Gibt den Bestand (Soll - Haben oder Haben - Soll) an
        /// </summary>
        public Nullable<decimal> Saldo
        {
            get
            {
                return this.saldo;
            }
            set
            {
                this.Set(() => Saldo, ref saldo, value);
            }
        }

        /// <summary>
        /// Ggf. benötigtes Feld für Kontenanalyse
        /// </summary>
        [NotMapped]
        public Nullable<decimal> TagesSaldo
        {
            get
            {
                return this.tagesSaldo;
            }
            // Unlike Saldo, this setter names the property by a string literal, so a rename must
            // update it.
            set
            {
                this.Set(ref this.tagesSaldo, value, false, "TagesSaldo");
            }
        }

        [NotMapped]
        public Guid Id
        {
            // Read-only alias of BuchungID; it has no setter of its own.
            get
            {
                return this.BuchungID;
            }
        }

        [NotMapped]
        public bool IsNew
        {
            // Example: a booking built by the constructor has CreateUser null and counts as new;
            // once CreateUser holds a string, it no longer does.
            get
            {
                return this.CreateUser == null;
            }
        }

        [NotMapped]
        public bool IsDeleted
        {
            // True once DeleteTS holds any value; DeleteUser plays no part.
            get
            {
                return this.DeleteTS != null;
            }
        }

        /// <summary>
        /// Wichtiges Flag für Saldo-Splittung.
        /// </summary>
        [DataMemberAttribute()]
        [NotMapped]
        public string CurrentFinanzkonto
        {
            // This value and the three NotMapped values below (AccountEntryKind, Saldobuchung,
            // BuchungsVorgang) carry DataMember, so they survive serialization but have no column
            // and are not restored when the booking is read back from the database.
            get
            {
                return this.currentFinanzkonto;
            }
            set
            {
                this.Set(() => CurrentFinanzkonto, ref currentFinanzkonto, value);
            }
        }

        /// <summary>
        /// Nur für den Tagessaldo notwendig bzw. ob UnmodifiedBalance addiert oder subtrahiert werden muss
        /// </summary>
        [DataMemberAttribute()]
        [NotMapped]
        public AccountEntryKind AccountEntryKind
        {
            get
            {
                return this.accountEntryKind;
            }
            set
            {
                this.Set(() => AccountEntryKind, ref accountEntryKind, value);
            }
        }
        /// <summary>
        /// Nur für die Saldokalkulation benötigt
        /// </summary>
        [DataMemberAttribute()]
        [NotMapped]
        public bool Saldobuchung
        {
            get
            {
                return this.saldobuchung;
            }
            // IsTrackableProperty lists this name in addition to the base set, so changes here
            // count as tracked even though the value has no column.
            set
            {
                this.Set(() => Saldobuchung, ref saldobuchung, value);
            }
        }
        /// <summary>
        /// Wird für den Export mit den Belegnummern benötigt
        /// </summary>
        [DataMemberAttribute()]
        [NotMapped]
        public BuchungsVorgang BuchungsVorgang
        {
            get
            {
                return this.buchungsVorgang;
            }
            set
            {
                this.Set(() => BuchungsVorgang, ref buchungsVorgang, value);
            }
        }

        /// <summary>
        /// Format bereitet für Sortierung vor. Die Belegnummer darf dabei nur nummerische Zeichen beinhalten
        /// </summary>
        public string BelegnummerSortable
        {
            get
            {
                // Null, empty or whitespace-only numbers yield an empty string, which sorts ahead
                // of every non-empty value.
                if (string.IsNullOrWhiteSpace(this.Belegnummer))
                {
                    return string.Empty;
                }
                else
                {
                    // i ends as the count of leading digits: for 123 it is 3, for 12A it is 2, for
                    // A7 it is 0.
                    int i = 0;
                    for (i = 0; i < this.Belegnummer.Length; i++)
                    {
                        if (!Char.IsDigit(this.Belegnummer[i]))
                        {
                            break;
                        }
                    }
                    var sb = new StringBuilder();
                    // Left-pads with 10 minus i zeros, then appends the whole original number: 123
                    // becomes 0000000123 and 12A becomes 0000000012A, so numbers compare by their
                    // digit prefix as plain strings; with ten or more leading digits nothing is
                    // added.
                    for (var x = 10; x > i; x--)
                    {
                        sb.Append("0");
                    }
                    sb.Append(this.Belegnummer);
                    return sb.ToString();
                }
            }
        }

        /// <summary>
        /// Hier wird das Saldobuchung-Flag reingereicht, damit es stets Aktualisiert wird und bei der Saldogenerierung
        /// sich auch Auswirkt.
        /// </summary>
        protected override bool IsTrackableProperty(string propertyName)
        {
            // The property name comes from an expression, so it follows a rename of Saldobuchung,
            // and the OR keeps every property the base already tracks.
            return base.IsTrackableProperty(propertyName) || propertyName == BusinessObject.GetPropertyName<bool>(() => this.Saldobuchung);
        }

        #endregion

        #region Constructor

        public ZahlungBuchung()
        {
            // InitBuchung runs while Soll and Haben are still null, so UnmodifiedBalance starts at
            // 0 and the handler is subscribed once.
            this.BuchungID = Guid.NewGuid();
            this.InitBuchung();
        }

        #endregion

        #region PropertyChanged Handler

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The comparisons are lifted: a null amount counts as not greater than 0, so only a
            // positive new Soll or Haben clears errors. Example: setting Haben to 50 while Soll
            // carries an error removes that error and raises ErrorsChanged for Soll; setting Haben
            // to 0 or null leaves all errors in place.
            if ((e.PropertyName == BusinessObject.GetPropertyName<Nullable<decimal>>(() => this.Soll) && this.Soll > 0) || (e.PropertyName == BusinessObject.GetPropertyName<Nullable<decimal>>(() => this.Haben) && this.Haben > 0))
            {
                // Each error is removed and announced separately, and only if present, so no
                // ErrorsChanged fires for a property that has no error.
                if (BusinessErrors.ContainsKey(BusinessObject.GetPropertyName<Nullable<decimal>>(() => this.Soll)))
                {
                    BusinessErrors.Remove(BusinessObject.GetPropertyName<Nullable<decimal>>(() => this.Soll));
                    this.OnErrorsChanged(BusinessObject.GetPropertyName<Nullable<decimal>>(() => this.Soll));
                }
                if (BusinessErrors.ContainsKey(BusinessObject.GetPropertyName<Nullable<decimal>>(() => this.Haben)))
                {
                    BusinessErrors.Remove(BusinessObject.GetPropertyName<Nullable<decimal>>(() => this.Haben));
                    this.OnErrorsChanged(BusinessObject.GetPropertyName<Nullable<decimal>>(() => this.Haben));
                }
            }
        }

        #endregion

        #region Private Methoden

        /// <summary>
        /// Data-contract and binary deserialization do not run constructors, so this callback
        /// redoes the constructor's setup on the received object.
        /// </summary>
        [OnDeserialized()]
        private void OnDeserialized(StreamingContext c)
        {
            // The balance may already carry Soll - Haben from the sender, so it is rebuilt from zero.
            this.unmodifiedBalance = 0;
            this.InitBuchung();
        }

        //Eventhandler hier setzen und ausklammern. Der Deserializer schmeisst sonst die hinterlegten Eventhandler raus
        private void InitBuchung()
        {
            // The constructor and OnDeserialized call this, and the two never both run for one
            // instance, so the handler is attached once per object.
            this.PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);

            // Example: Soll 100 and Haben 30 give 0 + 100 − 30 = 70; Soll null and Haben 30 give
            // −30.
            if (Soll != null)
                UnmodifiedBalance += Soll.Value;

            if (Haben != null)
                UnmodifiedBalance -= Haben.Value;
        }

        #endregion

        #region Public Methoden

        public object Clone()
        {
            // MemberwiseClone makes a shallow copy: the clone keeps the same BuchungID and shares
            // the Mandant, Zahlung and Kontoauszug objects and the TimeStamp array with the
            // original.
            return (ZahlungBuchung)this.MemberwiseClone();
        }


        public Buchung ConvertToBuchung()
        {
            // Copies the amounts, accounts, tax, transitory and balance-flag values, but not
            // ZahlungID, QrPaymentId, the audit stamps, TimeStamp, Saldo, TagesSaldo,
            // UnmodifiedBalance or the navigation objects; each call yields a Buchung with a
            // different id.
            return new Buchung
            {
                BuchungID = Guid.NewGuid(),//-> Guid der ZahlungBuchung wird für einen Reconciliation Kontoauszug verwendet!
                Soll = this.Soll,
                Haben = this.Haben,
                AccountEntryKind = this.AccountEntryKind,
                Belegnummer = this.Belegnummer,
                BuchungsVorgang = this.BuchungsVorgang,
                Buchungsdatum = this.Buchungsdatum,
                Buchungstext = this.Buchungstext,
                CurrentFinanzkonto = this.CurrentFinanzkonto,
                ExportBuchungRunId = this.ExportBuchungRunId,
                Gegenkonto = this.Gegenkonto,
                Journal = this.Journal,
                Konto = this.Konto,
                KontoauszugID = this.KontoauszugID,
                Kostenträger = this.Kostenträger,
                MandantID = this.MandantID,
                Saldobuchung = this.Saldobuchung,
                SteuerArt = this.SteuerArt,
                SteuerBetrag = this.SteuerBetrag,
                SteuerCode = this.SteuerCode,
                SteuerSatz = this.SteuerSatz,
                IsTransistoryBooking = this.IsTransistoryBooking,
                TransistoryBookingYearBefore = this.TransistoryBookingYearBefore,
                TransistoryBookingCurrentYear = this.TransistoryBookingCurrentYear,
                TransistoryBookingYearAfter = this.TransistoryBookingYearAfter,
            };
        }

        #endregion

        #region private fields
        /// <summary>
        /// Outside OnDeserialized, which resets unmodifiedBalance directly, the code here changes
        /// these fields only through the properties' Set calls.
        /// </summary>
        private Guid buchungID;
        private Guid mandantID;
        private Nullable<Guid> zahlungID;
        private Nullable<Guid> kontoauszugID;
        private Nullable<DateTime> buchungsdatum;
        private string belegnummer;
        private string buchungstext;
        private string konto;
        private string gegenkonto;
        private Nullable<decimal> soll;
        private Nullable<decimal> haben;
        private decimal unmodifiedBalance;
        private string journal;
        private Nullable<int> steuerArt;
        private string steuerCode;
        private Nullable<decimal> steuerSatz;
        private Nullable<decimal> steuerBetrag;
        private string kostenträger;
        private Nullable<DateTime> exportdatum;
        private Nullable<DateTime> createTS;
        private string createUser;
        private Nullable<DateTime> updateTS;
        private string updateUser;
        private Nullable<DateTime> deleteTS;
        private string deleteUser;
        private byte[] timeStamp;

        private Mandant mandant;
        private Zahlung zahlung;
        private Kontoauszug kontoauszug;
        private bool saldobuchung;
        private AccountEntryKind accountEntryKind;
        private string currentFinanzkonto;
        private BuchungsVorgang buchungsVorgang;
        private Nullable<decimal> saldo;
        private Nullable<decimal> tagesSaldo;
        private Nullable<Guid> exportBuchungRunId;
        private ExportBuchungRun exportBuchungRun;

        #region Fields für Übergangsbuchungen
        /// <summary>
        /// Fields without an access modifier are private by default in C#.
        /// </summary>
        Nullable<bool> isTransistoryBooking;
        Nullable<decimal> transistoryBookingCurrentYear;
        Nullable<decimal> transistoryBookingYearBefore;
        Nullable<decimal> transistoryBookingYearAfter;
        #endregion
        #endregion
    }
}
