/*
 * Persistence entity tied to a Mandant through MandantID, with attributes that mark its key,
 * index, string limits and concurrency stamp. DataContract members decide which values are
 * serialized. Every setter goes through BindableBase.Set, so each change raises PropertyChanging
 * and PropertyChanged. The object subscribes to its own PropertyChanged at construction and again
 * after deserialization. Whenever Soll or Haben takes a positive value, that handler removes the
 * business errors stored for both amounts.
 */
using ELNOVAN.Common.Banking;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;

namespace ELNOVAN.Common
{
    /// <summary>
    /// With IsReference = true the serializer writes each instance once and refers back to it, so
    /// shared and cyclic references keep their identity.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class BuchungVorlage : BusinessObject
    {
        private Guid buchungVorlageID;
        private Guid mandantID;
        private string buchungstext;
        private string konto;
        private string gegenkonto;
        private decimal? soll;
        private decimal? haben;
        private string journal;
        private int? steuerArt;
        private string steuerCode;
        private decimal? steuerSatz;
        private decimal? steuerBetrag;
        private string kostenträger;
        private DateTime? createTS;
        private string createUser;
        private DateTime? updateTS;
        private string updateUser;
        private DateTime? deleteTS;
        private string deleteUser;
        private Byte[] timeStamp;
        private Mandant mandant;
        
        /// <summary>
        /// These back NotMapped properties: they are serialized as data members but have no
        /// database column.
        /// </summary>
        private bool saldobuchung;
        private AccountEntryKind accountEntryKind;
        private string currentFinanzkonto;

        private BuchungsVorgang buchungsVorgang;
        private Guid? zahlungsverbindungId;
        private string zahlungKontoNr;
        private string regex;

        public BuchungVorlage()
        {
            this.InitBuchung();
        }

        #region Mapped Properties
        
        /// <summary>
        /// Primary key; nothing in this class assigns it.
        /// </summary>
        [Key]
        [DataMember]
        public Guid BuchungVorlageID
        {
            get { return this.buchungVorlageID; }
            set { this.Set(() => this.BuchungVorlageID, ref buchungVorlageID, value); }
        }

        [Index]
        [DataMember]
        public Guid MandantID
        {
            get { return this.mandantID; }
            set { this.Set(() => this.MandantID, ref mandantID, value); }
        }

        /// <summary>
        /// Data-annotation validation enforces these length limits, and its messages come from
        /// ManagementLocalization resources named after each limit.
        /// </summary>
        [StringLength(60, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength60")]
        [DataMember]
        public string Buchungstext
        {
            get { return this.buchungstext; }
            set { this.Set(() => this.Buchungstext, ref buchungstext, value); }
        }

        [StringLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember]
        public string Konto
        {
            get { return this.konto; }
            set { this.Set(() => this.Konto, ref konto, value); }
        }

        [StringLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember]
        public string Gegenkonto
        {
            get { return this.gegenkonto; }
            set { this.Set(() => this.Gegenkonto, ref gegenkonto, value); }
        }
        
        /// <summary>
        /// Soll and Haben are nullable. A lifted comparison with null is false, so a null amount
        /// never counts as positive in the error-clearing handler.
        /// </summary>
        [DataMember]
        public decimal? Soll
        {
            get { return this.soll; }
            set { this.Set(() => this.Soll, ref soll, value); }
        }
        
        [DataMember]
        public decimal? Haben
        {
            get { return this.haben; }
            set { this.Set(() => this.Haben, ref haben, value); }
        }

        [StringLength(1, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength1")]
        [DataMember]
        public string Journal
        {
            get { return this.journal; }
            set { this.Set(() => this.Journal, ref journal, value); }
        }
        
        [DataMember]
        public int? SteuerArt
        {
            get { return this.steuerArt; }
            set { this.Set(() => this.SteuerArt, ref steuerArt, value); }
        }

        [StringLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember]
        public string SteuerCode
        {
            get { return this.steuerCode; }
            set { this.Set(() => this.SteuerCode, ref steuerCode, value); }
        }

        [DataMember]
        public decimal? SteuerSatz
        {
            get { return this.steuerSatz; }
            set { this.Set(() => this.SteuerSatz, ref steuerSatz, value); }
        }

        [DataMember]
        public decimal? SteuerBetrag
        {
            get { return this.steuerBetrag; }
            set { this.Set(() => this.SteuerBetrag, ref steuerBetrag, value); }
        }

        [StringLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember]
        public string Kostenträger
        {
            get { return this.kostenträger; }
            set { this.Set(() => this.Kostenträger, ref kostenträger, value); }
        }

        [DataMember]
        public Guid? ZahlungsverbindungId
        {
            get { return this.zahlungsverbindungId; }
            set { this.Set(() => this.ZahlungsverbindungId, ref zahlungsverbindungId, value); }
        }

        private Zahlungsverbindung zahlungsverbindung;

        /// <summary>
        /// Virtual and without DataMember, so it is left out of the data contract and Entity
        /// Framework proxies can override it for lazy loading. ZahlungsverbindungId is the link
        /// that is serialized.
        /// </summary>
        public virtual Zahlungsverbindung Zahlungsverbindung
        {
            get { return this.zahlungsverbindung; }
            set { this.Set(() => this.Zahlungsverbindung, ref zahlungsverbindung, value); }
        }

        private Guid? qrPaymentAddressId;

        [DataMember]
        public Guid? QrPaymentAddressId
        {
            get { return this.qrPaymentAddressId; }
            set { this.Set(() => this.QrPaymentAddressId, ref qrPaymentAddressId, value); }
        }

        private QrPaymentAddress qrPaymentAddress;

        public virtual QrPaymentAddress QrPaymentAddress
        {
            get { return this.qrPaymentAddress; }
            set { this.Set(() => this.QrPaymentAddress, ref qrPaymentAddress, value); }
        }

        [DataMember]
        public string ZahlungKontoNr
        {
            get { return this.zahlungKontoNr; }
            set { this.Set(() => this.ZahlungKontoNr, ref zahlungKontoNr, value); }
        }

        /// <summary>
        /// A plain string that is stored and serialized like the others; this class never compiles
        /// or runs it.
        /// </summary>
        [DataMember]
        public string Regex
        {
            get { return this.regex; }
            set { this.Set(() => this.Regex, ref regex, value); }
        }

        /// <summary>
        /// Nothing in this class fills the Create, Update and Delete timestamp and user values;
        /// callers set them. IsNew reads CreateUser and IsDeleted reads DeleteTS.
        /// </summary>
        [DataType(DataType.DateTime)]
        [DataMember]
        public DateTime? CreateTS
        {
            get { return this.createTS; }
            set { this.Set(() => this.CreateTS, ref createTS, value); }
        }

        /// <summary>
        /// No resource message is named here, so the default StringLength message applies.
        /// </summary>
        [StringLength(30)]
        [DataMember]
        public string CreateUser
        {
            get { return this.createUser; }
            set { this.Set(() => this.CreateUser, ref createUser, value); }
        }

        [DataType(DataType.DateTime)]
        [DataMember]
        public DateTime? UpdateTS
        {
            get { return this.updateTS; }
            set { this.Set(() => this.UpdateTS, ref updateTS, value); }
        }

        [StringLength(30)]
        [DataMember]
        public string UpdateUser
        {
            get { return this.updateUser; }
            set { this.Set(() => this.UpdateUser, ref updateUser, value); }
        }

        [DataType(DataType.DateTime)]
        [DataMember]
        public DateTime? DeleteTS
        {
            get { return this.deleteTS; }
            set { this.Set(() => this.DeleteTS, ref deleteTS, value); }
        }

        [StringLength(30)]
        [DataMember]
        public string DeleteUser
        {
            get { return this.deleteUser; }
            set { this.Set(() => this.DeleteUser, ref deleteUser, value); }
        }

        /// <summary>
        /// With [Timestamp], Entity Framework treats this as a concurrency token, so an update
        /// fails if the stored value changed after this copy was read. Set compares arrays by
        /// reference, so a new array with equal bytes still raises change events.
        /// </summary>
        [Timestamp]
        [DataMember]
        public byte[] TimeStamp
        {
            get { return timeStamp; }
            set { this.Set(() => this.TimeStamp, ref timeStamp, value); }
        }

        public virtual Mandant Mandant
        {
            get { return this.mandant; }
            set { this.Set(() => this.Mandant, ref mandant, value); }
        }
        #endregion

        #region Unmapped Properties
        /// <summary>
        /// Derived and never stored: it stays true until CreateUser holds a value.
        /// </summary>
        [NotMapped]
        public bool IsNew { get { return this.CreateUser == null; } }

        /// <summary>
        /// True while DeleteTS has a value; setting DeleteTS back to null makes it false again.
        /// </summary>
        [NotMapped]
        public bool IsDeleted { get { return this.DeleteTS.HasValue; } }

        [NotMapped]
        [DataMember]
        public string CurrentFinanzkonto
        {
            get { return this.currentFinanzkonto; }
            set { this.Set(() => this.CurrentFinanzkonto, ref currentFinanzkonto, value); }
        }

        
        [NotMapped]
        [DataMember]
        public AccountEntryKind AccountEntryKind
        {
            get { return this.accountEntryKind; }
            set { this.Set(() => this.AccountEntryKind, ref accountEntryKind, value); }
        }

        [NotMapped]
        [DataMember]
        public bool Saldobuchung
        {
            get { return this.saldobuchung; }
            set { this.Set(() => this.Saldobuchung, ref saldobuchung, value); }
        }

        

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, the condition reads as (Soll changed and Soll
        /// &gt; 0) or (Haben changed and Haben &gt; 0). A positive amount on either side clears the
        /// business errors of both. Example: setting Haben to 100 removes any "Soll" and "Haben"
        /// keys and raises ErrorsChanged for each key that existed. Setting Soll to 0 or null
        /// leaves them in place. The Errors map is never touched here.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == GetPropertyName(() => Soll) && Soll > 0 || e.PropertyName == GetPropertyName(() => Haben) && Haben > 0)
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
        /// Deserializers build the object without running its constructor, so the subscription is
        /// repeated here. Without it, a deserialized instance would never clear its Soll and Haben
        /// business errors.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(StreamingContext c)
        {
            this.InitBuchung();
        }

        /// <summary>
        /// Each call adds another subscription, so calling it twice on one instance would make the
        /// handler run twice per change.
        /// </summary>
        private void InitBuchung()
        {
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
        }
        #endregion
    }
}
