/*
 * Buchung holds one ledger entry: the accounts Konto and Gegenkonto, the Soll and Haben amounts,
 * tax fields, audit stamps and links to a Mandant, a Kontoauszug, an export run and a payment
 * booking. Setters go through the base class Set, either with a property selector or with an
 * explicit name string, so changes are reported by property name. The constructor and
 * deserialization both call InitBuchung, which attaches the change handler and builds
 * UnmodifiedBalance as Soll minus Haben. Members marked NotMapped stay out of the persisted shape,
 * although several still travel as data members.
 */
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Interfaces;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;
using System.ComponentModel;

namespace ELNOVAN.Common
{

    #region Buchung

    /// <summary>
    /// IsReference = true makes the data contract serializer write a shared object once and refer
    /// back to it, so objects reachable from several bookings are not duplicated and cycles do not
    /// recurse forever.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    public class Buchung : BusinessObject, ICloneable, IBooking
    {
        #region Private Members

        Guid buchungID;
        Guid mandantID;
        Guid? kontoauszugID;

        DateTime? buchungsdatum = null;
        String belegnummer;
        String buchungstext;
        String konto;
        String gegenkonto;
        Decimal? soll = null;
        Decimal? haben = null;
        /// <summary>
        /// Not persisted; it starts at zero and InitBuchung adds Soll and subtracts Haben, so its
        /// value is only right if it was zero before that call.
        /// </summary>
        Decimal unmodifiedBalance = 0;
        String journal;
        Int32? steuerArt;
        String steuerCode;
        Decimal? steuerSatz;
        Decimal? steuerBetrag;
        String kostenträger;
        DateTime? exportdatum = null;
        DateTime? createTS = null;
        String createUser;
        DateTime? updateTS = null;
        String updateUser;
        DateTime? deleteTS = null;
        String deleteUser;
        Byte[] timeStamp;
        Mandant mandant;
        Boolean saldobuchung = false;
        Boolean? isTransistoryBooking;
        // Transistory booking part based on a percentage
        Decimal? transistoryBookingCurrentYear;
        Decimal? transistoryBookingYearBefore;
        Decimal? transistoryBookingYearAfter;
        AccountEntryKind accountEntryKind;
        String currentFinanzkonto;
        BuchungsVorgang buchungsVorgang;
        Kontoauszug kontoauszug;
        Decimal? saldo;
        Decimal? tagesSaldo;
        Guid? exportBuchungRunId;
        ExportBuchungRun exportBuchungRun;
        ICollection<Inventar> inventars;
        #endregion

        #region Constructors

        /// <summary>
        /// On a fresh instance Soll and Haben are still null, so InitBuchung only attaches the
        /// change handler and UnmodifiedBalance stays 0.
        /// </summary>
        public Buchung()
        {
            InitBuchung();
        }

        #endregion

        #region Public Properties

        [Key]
        [DataMember()]
        public Guid BuchungID
        {
            get { return buchungID; }
            set { Set(() => BuchungID, ref buchungID, value); }
        }

        [Index]
        [DataMember()]
        public Guid MandantID
        {
            get { return mandantID; }
            set { Set(() => MandantID, ref mandantID, value); }
        }

        [DataType(DataType.DateTime)]
        [DataMember()]
        public DateTime? Buchungsdatum
        {
            get { return buchungsdatum; }
            set { Set(() => Buchungsdatum, ref buchungsdatum, value); }
        }

        [StringLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember()]
        public String Belegnummer
        {
            get { return belegnummer; }
            set { Set(() => Belegnummer, ref belegnummer, value); }
        }

        /// <summary>
        /// Pads the receipt number so that ordinal string sorting follows the numeric value of its
        /// leading digits. Only the run of digits at the start is counted, and zeros are added
        /// until that run reaches 10 characters. Example: "123A" has 3 leading digits, gets 7 zeros
        /// and becomes "0000000123A"; "9" becomes "0000000009" and "10" becomes "0000000010", so
        /// "9" sorts before "10". Returns an empty string for null or whitespace. With 10 or more
        /// leading digits, nothing is added.
        /// </summary>
        public String BelegnummerSortable
        {
            get
            {
                if (String.IsNullOrWhiteSpace(Belegnummer))
                {
                    return String.Empty;
                }

                int i;
                for (i = 0; i < Belegnummer.Length; i++)
                {
                    if (!Char.IsDigit(Belegnummer[i]))
                    {
                        break;
                    }
                }

                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (int j = 10; j > i; j--)
                {
                    sb.Append("0");
                }
                sb.Append(Belegnummer);

                return sb.ToString();
            }
        }

        [StringLength(60, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength60")]
        [DataMember()]
        public String Buchungstext
        {
            get { return buchungstext; }
            set { Set(() => Buchungstext, ref buchungstext, value); }
        }

        [StringLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember()]
        public String Konto
        {
            get { return konto; }
            set { Set(() => Konto, ref konto, value); }
        }

        [StringLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember()]
        public String Gegenkonto
        {
            get { return gegenkonto; }
            set { Set(() => Gegenkonto, ref gegenkonto, value); }
        }

        [DataMember()]
        public Decimal? Soll
        {
            get { return soll; }
            set { Set(() => Soll, ref soll, value); }
        }

        [DataMember()]
        public Decimal? Haben
        {
            get { return haben; }
            set { Set(() => Haben, ref haben, value); }
        }

        /// <summary>
        /// Marked as a data member but not mapped, so it is sent along on serialization.
        /// OnDeserialized therefore resets it before rebuilding it.
        /// </summary>
        [NotMapped]
        [DataMember()]
        public Decimal UnmodifiedBalance
        {
            get { return unmodifiedBalance; }
            set { Set(() => UnmodifiedBalance, ref unmodifiedBalance, value); }
        }

        [StringLength(1, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength1")]
        [DataMember()]
        public String Journal
        {
            get { return journal; }
            set { Set(() => Journal, ref journal, value); }
        }

        [DataMember()]
        public Int32? SteuerArt
        {
            get { return steuerArt; }
            set { Set(() => SteuerArt, ref steuerArt, value); }
        }

        [StringLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember()]
        public String SteuerCode
        {
            get { return steuerCode; }
            set { Set(() => SteuerCode, ref steuerCode, value); }
        }

        [DataMember()]
        public Decimal? SteuerSatz
        {
            get { return steuerSatz; }
            set { Set(() => SteuerSatz, ref steuerSatz, value); }
        }

        [DataMember()]
        public Decimal? SteuerBetrag
        {
            get { return steuerBetrag; }
            set { Set(() => SteuerBetrag, ref steuerBetrag, value); }
        }

        [StringLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember()]
        public String Kostenträger
        {
            get { return kostenträger; }
            set { Set(() => Kostenträger, ref kostenträger, value); }
        }

        [DataMember()]
        public bool? IsTransistoryBooking
        {
            get { return isTransistoryBooking; }
            set { Set(() => IsTransistoryBooking, ref isTransistoryBooking, value); }
        }

        private Cashbook.AsyncBookingSavingState asyncBookingSavingState;

        /// <summary>
        /// State of a save running in the background, shown next to the booking.
        /// </summary>
        [NotMapped]
        public Cashbook.AsyncBookingSavingState AsyncBookingSavingState
        {
            get { return asyncBookingSavingState; }
            set { Set(() => AsyncBookingSavingState, ref asyncBookingSavingState, value); }
        }

        /// <summary>
        /// Binding-friendly view of IsTransistoryBooking that reads null as false. The setter
        /// writes the same field and reports the change under IsTransistoryBooking's name, so both
        /// properties always show one value.
        /// </summary>
        [NotMapped]
        public bool IsTransistoryBookingUi
        {
            get { return IsTransistoryBooking ?? false; }
            set { Set(() => IsTransistoryBooking, ref isTransistoryBooking, value); }
        }

        [DataMember()]
        public Decimal? TransistoryBookingCurrentYear
        {
            get { return transistoryBookingCurrentYear; }
            set { Set(() => TransistoryBookingCurrentYear, ref transistoryBookingCurrentYear, value); }
        }

        [DataMember()]
        public Decimal? TransistoryBookingYearBefore
        {
            get { return transistoryBookingYearBefore; }
            set { Set(() => TransistoryBookingYearBefore, ref transistoryBookingYearBefore, value); }
        }

        [DataMember()]
        public Decimal? TransistoryBookingYearAfter
        {
            get { return transistoryBookingYearAfter; }
            set { Set(() => TransistoryBookingYearAfter, ref transistoryBookingYearAfter, value); }
        }

        // property exportdatum was replaced by 'ExportBuchungRun'
        [DataType(DataType.DateTime)]
        [Obsolete("Use ExportBuchungRun instead", true)]
        [DataMember()]
        public DateTime? Exportdatum
        {
            get { return exportdatum; }
            set { Set(() => Exportdatum, ref exportdatum, value); }
        }

        [DataMember()]
        [Index]
        public Guid? ExportBuchungRunId
        {
            get { return exportBuchungRunId; }
            // Uses the Set overload that takes the property name as a literal string, as do
            // ExportBuchungRun and TagesSaldo below. Renaming any of these properties means
            // updating the string by hand.
            set { Set(ref exportBuchungRunId, value, false, "ExportBuchungRunId"); }
        }

        [DataMember()]
        public ExportBuchungRun ExportBuchungRun
        {
            get { return exportBuchungRun; }
            set { Set(ref exportBuchungRun, value, false, "ExportBuchungRun"); }
        }

        [DataType(DataType.DateTime)]
        [DataMember()]
        public DateTime? CreateTS
        {
            get { return createTS; }
            set { Set(() => CreateTS, ref createTS, value); }
        }

        [StringLength(30)]
        [DataMember()]
        public String CreateUser
        {
            get { return createUser; }
            set { Set(() => CreateUser, ref createUser, value); }
        }

        [DataType(DataType.DateTime)]
        [DataMember()]
        public DateTime? UpdateTS
        {
            get { return updateTS; }
            set { Set(() => UpdateTS, ref updateTS, value); }
        }

        [StringLength(30)]
        [DataMember()]
        public String UpdateUser
        {
            get { return updateUser; }
            set { Set(() => UpdateUser, ref updateUser, value); }
        }

        [DataType(DataType.DateTime)]
        [DataMember()]
        public DateTime? DeleteTS
        {
            get { return deleteTS; }
            set { Set(() => DeleteTS, ref deleteTS, value); }
        }

        [StringLength(30)]
        [DataMember()]
        public String DeleteUser
        {
            get { return deleteUser; }
            set { Set(() => DeleteUser, ref deleteUser, value); }
        }

        /// <summary>
        /// Timestamp marks this as the row-version concurrency token for Entity Framework, so an
        /// update is checked against the value that was loaded.
        /// </summary>
        [Timestamp()]
        [DataMember()]
        public Byte[] TimeStamp
        {
            get { return timeStamp; }
            set { Set(() => TimeStamp, ref timeStamp, value); }
        }

        /// <summary>
        /// Carries no DataMember attribute, so the data contract serializer leaves the Mandant out.
        /// Across a serialized boundary only MandantID arrives; the same holds for Kontoauszug and
        /// Inventars.
        /// </summary>
        public virtual Mandant Mandant
        {
            get { return mandant; }
            set { Set(() => Mandant, ref mandant, value); }
        }

        [Index]
        [DataMember()]
        public Guid? KontoauszugID
        {
            get { return kontoauszugID; }
            set { Set(() => KontoauszugID, ref kontoauszugID, value); }
        }

        public virtual Kontoauszug Kontoauszug
        {
            get { return kontoauszug; }
            set { Set(() => Kontoauszug, ref kontoauszug, value); }
        }

        private Guid? zahlungBuchungId;

        /// <summary>
        /// Optional link to the payment booking this booking was made from.
        /// </summary>
        [Index]
        [DataMember()]
        public Guid? ZahlungBuchungId
        {
            get { return zahlungBuchungId; }
            set { Set(() => ZahlungBuchungId, ref zahlungBuchungId, value); }
        }

        [NotMapped]
        public bool IsNew
        {
            // A booking counts as new only while CreateUser is null. A Clone of a saved booking
            // copies CreateUser and is therefore not new.
            get { return (CreateUser == null); }
        }

        [NotMapped]
        public Decimal? Saldo
        {
            get { return saldo; }
            set { Set(() => Saldo, ref saldo, value); }
        }

        [NotMapped]
        public Decimal? TagesSaldo
        {
            get { return tagesSaldo; }
            set { Set(ref tagesSaldo, value, false, "TagesSaldo"); }
        }

        [NotMapped]
        public bool IsDeleted
        {
            // Deletion is read only from DeleteTS. A booking with any DeleteTS value counts as
            // deleted even though the object still exists.
            get { return DeleteTS.HasValue; }
        }

        [NotMapped]
        [DataMember()]
        public String CurrentFinanzkonto
        {
            get { return currentFinanzkonto; }
            set { Set(() => CurrentFinanzkonto, ref currentFinanzkonto, value); }
        }

        [NotMapped]
        [DataMember()]
        public AccountEntryKind AccountEntryKind
        {
            get { return accountEntryKind; }
            set { Set(() => AccountEntryKind, ref accountEntryKind, value); }
        }

        [NotMapped]
        public Guid Id
        {
            get { return BuchungID; }
        }

        [NotMapped]
        [DataMember()]
        public Boolean Saldobuchung
        {
            get { return saldobuchung; }
            set { Set(() => Saldobuchung, ref saldobuchung, value); }
        }

        [NotMapped]
        [DataMember()]
        public BuchungsVorgang BuchungsVorgang
        {
            get { return buchungsVorgang; }
            set { Set(() => BuchungsVorgang, ref buchungsVorgang, value); }
        }

        /// <summary>
        /// ForeignKey names TransistoryBookingId as the key on the Inventar side of this relation.
        /// The setter copies the incoming items into a new List, so later changes to the caller's
        /// collection do not reach the booking. Assigning null throws ArgumentNullException from
        /// the List constructor.
        /// </summary>
        [ForeignKey("TransistoryBookingId")]
        public ICollection<Inventar> Inventars
        {
            get => inventars;
            set => Set(() => Inventars, ref inventars, new List<Inventar>(value));
        }

        #endregion

        /// <summary>
        /// Accepts Saldobuchung on top of whatever the base class tracks, even though Saldobuchung
        /// is not mapped.
        /// </summary>
        protected override bool IsTrackableProperty(String propertyName)
        {
            return base.IsTrackableProperty(propertyName) || propertyName == GetPropertyName(() => Saldobuchung);
        }

        // validation example in one property, affecting other property
        void OnPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // && binds tighter than ||, so this checks "Soll changed and is positive" or "Haben
            // changed and is positive". Lifted comparison makes null > 0 false, so setting either
            // amount to null or 0 clears nothing. Example: Haben carries an error, then the user
            // sets Soll to 5. Both the Soll and the Haben entries are removed, and ErrorsChanged
            // fires once for each entry that existed.
            if (e.PropertyName == GetPropertyName(() => Soll) && Soll > 0 ||
                e.PropertyName == GetPropertyName(() => Haben) && Haben > 0)
            {
                if (BusinessErrors.ContainsKey(GetPropertyName(() => Soll)))
                {
                    BusinessErrors.Remove(GetPropertyName(() => Soll));
                    OnErrorsChanged(GetPropertyName(() => Soll));
                }

                if (BusinessErrors.ContainsKey(GetPropertyName(() => Haben)))
                {
                    BusinessErrors.Remove(GetPropertyName(() => Haben));
                    OnErrorsChanged(GetPropertyName(() => Haben));
                }
            }
        }

        /// <summary>
        /// The data contract serializer does not run constructors. Without this call a deserialized
        /// booking would have no change handler, and UnmodifiedBalance would not be rebuilt from
        /// Soll and Haben.
        /// </summary>
        [OnDeserialized]
        void OnDeserialized(StreamingContext c)
        {
            // The balance may already carry Soll - Haben from the sender, so it is rebuilt from zero.
            unmodifiedBalance = 0;
            InitBuchung();
        }

        /// <summary>
        /// Runs only from the constructor and from OnDeserialized. A second call on the same
        /// instance would attach the handler twice and add Soll minus Haben again. Example: Soll
        /// 100 and Haben 30 give UnmodifiedBalance 0 + 100 - 30 = 70. The balance goes through its
        /// property setter, so the change is reported.
        /// </summary>
        void InitBuchung()
        {
            PropertyChanged += new PropertyChangedEventHandler(OnPropertyChanged);

            if (Soll.HasValue)
            {
                UnmodifiedBalance += Soll.Value;
            }
            if (Haben.HasValue)
            {
                UnmodifiedBalance -= Haben.Value;
            }
        }

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone makes a shallow copy without running the constructor or InitBuchung. The
        /// clone shares Mandant, Kontoauszug, the Inventars list and the TimeStamp array with the
        /// source, and copies value fields such as UnmodifiedBalance as they stand.
        /// </summary>
        public object Clone()
        {
            return (Buchung)this.MemberwiseClone();
        }

        #endregion
    }

    #endregion

}
