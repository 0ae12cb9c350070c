/*
 * Holds one Mandant record for storage and transport. Entity Framework attributes map its
 * identity, financial-year, address, contact and audit columns, and data-contract attributes
 * decide which members are serialized. Every stored value sits in a private field and is written
 * through the Set helper inherited from BusinessObject, given either a property expression or a
 * nameof name. VatMethod, VatRounding, Sprache, ShowCostUnit and IsLoadingData are NotMapped, so
 * they are not stored as columns. The object points to one Office through OfficeID and optionally
 * to a TransitoryPostingsTemplate, and it derives IsNew and IsDeleted from the audit fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Localization;

namespace ELNOVAN.Common.Management
{
    /// <summary>
    /// Mandant-Klasse
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class Mandant : BusinessObject
    {
        #region Fields

        private Guid mandantID;
        private int mandantNumber;
        private Guid officeID;
        private string description;

        private DateTime startFinancialYear;
        private int durationMonthsFirstFinancialYear;

        private string adressZeile1;
        private string adressZeile2;
        private string adressZeile3;
        private string adressZeile4;
        private string plzWohnort;
        private int? plz;
        private string ort;

        private string telefon;
        private string mobile;

        private string eMail;
        private string webSite;
        private string info;

        private bool showCostUnit;
        private bool showVatCode;
        private VatMethod vatMethod;
        private decimal vatRounding;

        private string sprache;

        private DateTime? lockedUntil;
        private bool replicable;
        private DateTime? replicatedUntil;

        private DateTime? createTS;
        private string createUser;
        private DateTime? updateTS;
        private string updateUser;
        private DateTime? deleteTS;
        private string deleteUser;

        private byte[] timeStamp;

        private Office office;
        private ICollection<User> users;
        private ICollection<UserGroup> userGroups;
        private ICollection<QrPayment> qrPayments;

        private bool isLoadingData;

        private bool? isDemoMandant;

        private Guid? transitoryPostingsTemplateId;
        private TransitoryPostingsTemplate transitoryPostingsTemplate;
        
        #endregion Fields

        #region Constructors

        /// <summary>
        /// Seeds defaults for a fresh Mandant: empty user and user group lists, a VAT rounding of
        /// 0.05, the language code de, and a twelve-month first financial year that starts on 1
        /// January of the current year. QrPayments is not created here, so it reads null until
        /// something assigns it.
        /// </summary>
        public Mandant()
        {
            Users = new List<User>();
            UserGroups = new List<UserGroup>();
            VatRounding = 0.05m;
            Sprache = "de";
            // DateTime.Now reads the machine's local clock, so on the night of 31 December the
            // chosen year depends on the time zone the code runs in.
            StartFinancialYear = new DateTime(DateTime.Now.Year, 1, 1);
            DurationMonthsFirstFinancialYear = 12;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Primary key. Nothing in this class assigns it, so it stays Guid.Empty until a value is
        /// set.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Key]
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

        /// <summary>
        /// Indexed and validated to the range 1 through 99999999. The default 0 fails validation
        /// until a number is assigned, and failures use the ErrorMandantNumber resource text.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Schema.Index]
        [System.ComponentModel.DataAnnotations.Range(1, 99999999, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMandantNumber")]
        public int MandantNumber
        {
            get
            {
                return mandantNumber;
            }

            set
            {
                Set(() => MandantNumber, ref mandantNumber, value);
            }
        }

        /// <summary>
        /// Foreign key behind the Office navigation property. Guid is not nullable, so every
        /// Mandant has to reference an Office.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Schema.ForeignKey("Office")]
        public Guid OfficeID
        {
            get
            {
                return officeID;
            }

            set
            {
                Set(() => OfficeID, ref officeID, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength100")]
        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                Set(() => Description, ref description, value);
            }
        }

        /// <summary>
        /// No validation is declared on these two values, so any date and any month count are
        /// accepted. The constructor sets them to 1 January and 12 months.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public DateTime StartFinancialYear
        {
            get => startFinancialYear;
            set => Set(() => StartFinancialYear, ref startFinancialYear, value);
        }

        [System.Runtime.Serialization.DataMember]
        public int DurationMonthsFirstFinancialYear
        {
            get => durationMonthsFirstFinancialYear;
            set => Set(() => DurationMonthsFirstFinancialYear, ref durationMonthsFirstFinancialYear, value);
        }

        /// <summary>
        /// The four address lines share the same 50-character limit and the same ErrorMaxLength50
        /// message.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength50")]
        public string AdressZeile1
        {
            get
            {
                return adressZeile1;
            }

            set
            {
                Set(() => AdressZeile1, ref adressZeile1, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength50")]
        public string AdressZeile2
        {
            get
            {
                return adressZeile2;
            }

            set
            {
                Set(() => AdressZeile2, ref adressZeile2, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength50")]
        public string AdressZeile3
        {
            get
            {
                return adressZeile3;
            }

            set
            {
                Set(() => AdressZeile3, ref adressZeile3, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength50")]
        public string AdressZeile4
        {
            get
            {
                return adressZeile4;
            }

            set
            {
                Set(() => AdressZeile4, ref adressZeile4, value);
            }
        }

        /// <summary>
        /// Marked Obsolete, so the compiler warns on every use. It is still mapped and serialized,
        /// and Plz and Ort carry the same information in separate fields.
        /// </summary>
        [Obsolete("Use Plz and Ort")]
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.StringLength(50, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength50")]
        public string PLZWohnort
        {
            get
            {
                return plzWohnort;
            }

            set
            {
                Set(() => PLZWohnort, ref plzWohnort, value);
            }
        }

        /// <summary>
        /// Nullable, so a postal code that was never entered stays null instead of being stored as
        /// 0.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public int? Plz
        {
            get => plz;
            set => Set(() => Plz, ref plz, value);
        }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.StringLength(100, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength100")]
        public string Ort
        {
            get => ort;
            set => Set(() => Ort, ref ort, value);
        }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.StringLength(30, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength30")]
        public string Telefon
        {
            get
            {
                return telefon;
            }

            set
            {
                Set(() => Telefon, ref telefon, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.StringLength(30, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength30")]
        public string Mobile
        {
            get
            {
                return mobile;
            }

            set
            {
                Set(() => Mobile, ref mobile, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.DataType(DataType.EmailAddress)]
        [System.ComponentModel.DataAnnotations.StringLength(64, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength64")]
        [System.ComponentModel.DataAnnotations.RegularExpression("[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\\.[A-Za-z]{2,4}", ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorEMail")]
        public string EMail
        {
            get
            {
                return eMail;
            }

            set
            {
                Set(() => EMail, ref eMail, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.DataType(DataType.Url)]
        [System.ComponentModel.DataAnnotations.StringLength(128, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength128")]
        public string WebSite
        {
            get
            {
                return webSite;
            }

            set
            {
                Set(() => WebSite, ref webSite, value);
            }
        }

        /// <summary>
        /// Free text with no length limit, unlike the other text properties.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string Info
        {
            get
            {
                return info;
            }

            set
            {
                Set(() => Info, ref info, value);
            }
        }

        /// <summary>
        /// Nullable, so callers have to handle null separately from true and false.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public bool? IsDemoMandant
        {
            get => isDemoMandant;
            set => Set(() => IsDemoMandant, ref isDemoMandant, value);
        }

        /// <summary>
        /// ShowCostUnit, VatMethod and VatRounding are NotMapped and have no DataMember. They are
        /// neither stored by EF nor included in a data contract, so they hold values only for the
        /// life of this instance.
        /// </summary>
        [NotMapped]
        public bool ShowCostUnit
        {
            get
            {
                return showCostUnit;
            }

            set
            {
                Set(() => ShowCostUnit, ref showCostUnit, value);
            }
        }

        /// <summary>
        /// Computed from VatMethod: true only for Effective or Saldo, and false for every other
        /// method. It has no setter, so RaiseShowVatCodeChanged below is the way to announce a
        /// change in it.
        /// </summary>
        [NotMapped]
        public bool ShowVatCode => VatMethod == VatMethod.Effective || VatMethod == VatMethod.Saldo;

        [NotMapped]
        public VatMethod VatMethod
        {
            get
            {
                return vatMethod;
            }

            set
            {
                Set(() => VatMethod, ref vatMethod, value);
            }
        }

        /// <summary>
        /// The constructor sets this to 0.05.
        /// </summary>
        [NotMapped]
        public decimal VatRounding
        {
            get
            {
                return vatRounding;
            }

            set
            {
                Set(() => VatRounding, ref vatRounding, value);
            }
        }

        /// <summary>
        /// NotMapped but a DataMember, so it is included in data contracts without being stored by
        /// EF. The constructor sets it to de.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [NotMapped]
        public string Sprache
        {
            get
            {
                return sprache;
            }

            set
            {
                Set(() => Sprache, ref sprache, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        [DataType(DataType.DateTime)]
        public DateTime? LockedUntil
        {
            get
            {
                return lockedUntil;
            }

            set
            {
                Set(() => LockedUntil, ref lockedUntil, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        public bool Replicable
        {
            get
            {
                return replicable;
            }

            set
            {
                Set(() => Replicable, ref replicable, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        [DataType(DataType.DateTime)]
        public DateTime? ReplicatedUntil
        {
            get
            {
                return replicatedUntil;
            }

            set
            {
                Set(() => ReplicatedUntil, ref replicatedUntil, value);
            }
        }

        /// <summary>
        /// The Create, Update and Delete audit fields each pair a nullable timestamp with a user
        /// name of at most 30 characters. CreateUser decides IsNew and DeleteTS decides IsDeleted,
        /// so writing these fields changes how the object is classified.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [DataType(DataType.DateTime)]
        public DateTime? CreateTS
        {
            get
            {
                return createTS;
            }

            set
            {
                Set(() => CreateTS, ref createTS, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        [StringLength(30)]
        public string CreateUser
        {
            get
            {
                return createUser;
            }

            set
            {
                Set(() => CreateUser, ref createUser, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        [DataType(DataType.DateTime)]
        public DateTime? UpdateTS
        {
            get
            {
                return updateTS;
            }

            set
            {
                Set(() => UpdateTS, ref updateTS, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        [StringLength(30)]
        public string UpdateUser
        {
            get
            {
                return updateUser;
            }

            set
            {
                Set(() => UpdateUser, ref updateUser, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        [DataType(DataType.DateTime)]
        public DateTime? DeleteTS
        {
            get
            {
                return deleteTS;
            }

            set
            {
                Set(() => DeleteTS, ref deleteTS, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        [StringLength(30)]
        public string DeleteUser
        {
            get
            {
                return deleteUser;
            }

            set
            {
                Set(() => DeleteUser, ref deleteUser, value);
            }
        }

        /// <summary>
        /// EF uses this as the row-version concurrency token. An update whose value no longer
        /// matches the stored one is rejected with a concurrency exception instead of overwriting
        /// the other change.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [Timestamp]
        public byte[] TimeStamp
        {
            get
            {
                return timeStamp;
            }

            set
            {
                Set(() => TimeStamp, ref timeStamp, value);
            }
        }

        /// <summary>
        /// Navigation to the owning Office, declared virtual so that EF proxies can lazy-load it.
        /// It has no DataMember, so only OfficeID is included in a data contract.
        /// </summary>
        public virtual Office Office
        {
            get
            {
                return office;
            }

            set
            {
                Set(() => this.Office, ref office, value);
            }
        }

        [System.Runtime.Serialization.DataMember]
        public ICollection<User> Users
        {
            get
            {
                return users;
            }

            set
            {
                // Stores a new List built from the value, so later changes to the caller's
                // collection do not reach this one. Assigning null throws ArgumentNullException
                // from the List constructor.
                Set(() => Users, ref users, new List<User>(value));
            }
        }

        [System.Runtime.Serialization.DataMember]
        public ICollection<UserGroup> UserGroups
        {
            get => userGroups;
            // Follows the same copy-on-assign rule as Users, using the nameof overload of Set.
            set => Set(ref userGroups, new List<UserGroup>(value), propertyName: nameof(UserGroups));
        }
        
        /// <summary>
        /// Has no DataMember, so it is left out of data contracts. It is copied on assignment like
        /// Users, but unlike Users it is not created in the constructor.
        /// </summary>
        public ICollection<QrPayment> QrPayments
        {
            get => qrPayments;
            set => Set(ref qrPayments, new List<QrPayment>(value), propertyName: nameof(QrPayments));
        }

        /// <summary>
        /// Nullable and indexed, so a Mandant can have no template. It is the key behind the
        /// TransitoryPostingsTemplate navigation below.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [System.ComponentModel.DataAnnotations.Schema.Index]
        public Guid? TransitoryPostingsTemplateId
        {
            get => transitoryPostingsTemplateId;
            set => Set(ref transitoryPostingsTemplateId, value, propertyName: nameof(TransitoryPostingsTemplateId));
        }

        /// <summary>
        /// The ForeignKey attribute ties this navigation to TransitoryPostingsTemplateId.
        /// </summary>
        [ForeignKey(nameof(TransitoryPostingsTemplateId))]
        public TransitoryPostingsTemplate TransitoryPostingsTemplate
        {
            get => transitoryPostingsTemplate;
            set => Set(ref transitoryPostingsTemplate, value, propertyName: nameof(TransitoryPostingsTemplate));
        }
        
        #endregion Properties

        #region Calculated Properties

        /// <summary>
        /// A Mandant counts as new while CreateUser is null. An empty string already makes it count
        /// as not new.
        /// </summary>
        [NotMapped]
        public bool IsNew => CreateUser == null;
        
        /// <summary>
        /// Deletion is read from DeleteTS alone; DeleteUser plays no part in it.
        /// </summary>
        [NotMapped]
        public bool IsDeleted => DeleteTS != null;

        /// <summary>
        /// An in-memory flag written through Set. It has no DataMember and is not mapped, so it is
        /// neither serialized nor stored.
        /// </summary>
        [NotMapped]
        public bool IsLoadingData
        {
            get => isLoadingData;
            set => Set(ref isLoadingData, value, propertyName: nameof(IsLoadingData));
        }

        #endregion Calculated Properties

        #region Proxy Methods

        /// <summary>
        /// Raises a change notification for MandantID without changing its value, for code that
        /// needs listeners to read the key again.
        /// </summary>
        public void RaiseMandantIdChanged() => OnPropertyChanged(GetPropertyName(() => MandantID));

        /// <summary>
        /// Announces a ShowVatCode change through OnPropertyChanged, because that computed property
        /// has no setter of its own that could do it.
        /// </summary>
        public void RaiseShowVatCodeChanged() => OnPropertyChanged(GetPropertyName(() => ShowVatCode));

        #endregion Proxy Methods
    }
}
