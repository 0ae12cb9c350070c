/*
 * Holds one user record as a database entity that is also a data contract. Each stored field sits
 * behind a property whose setter passes the new value to the inherited Set helper. Attributes
 * declare the key, foreign key, length limits and formats that validation and the mapping use. The
 * constructor starts every collection empty, and the collection setters store copies of what they
 * receive. Password keeps its first non-empty value in OriginalPassword, and the confirmation and
 * old-password fields are only carried along, never stored. Reference-tracking serialization lets
 * a user travel together with its groups and settings, which point back to it.
 */
using ELNOVAN.Common.Localization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Management
{
    /// <summary>
    /// Definiert einen User der ELNOVAN2Server-Datenbank.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    public class User : BusinessObject
    {
        #region Members

        private Guid userID;
        private Guid officeID;
        private int rolesMember;
        private string roleMemberName;
        private string kundenNr;
        private string firstName;
        private string lastName;
        private string adresse;
        private int? plz;
        private string ort;
        private string telefon;
        private string mobile;
        private string eMail;
        private string userName;
        private string password;
        /// <summary>
        /// Copy of the first non-empty value given to Password; see the Password setter.
        /// </summary>
        private string originalPassword;
        private string passwordConfirmation;
        private string oldPassword;
        private DateTime? agbAcceptedOn;
        private DateTime? createTS;
        private string createUser;
        private DateTime? updateTS;
        private string updateUser;
        private DateTime? deleteTS;
        private string deleteUser;
        private byte[] timeStamp;

        private ICollection<UserSetting> userSettings;
        private string sprache;

        private IList<UserGroup> userGroups;
        private IList<Mandant> mandants;

        /// <summary>
        /// Plain in-memory flag behind IsLoadingData; it is neither a column nor a data member.
        /// </summary>
        bool isLoadingData;

        private bool? isDemoUser;
        private bool? showWelcomeScreenAgain;
        private bool? hasSentReminderEmailToDemoUser;

        private int? userType;
        #endregion

        #region Constructor

        /// <summary>
        /// Erzeugt eine neue Instanz der Klasse <see cref="User"/>.
        /// </summary>
        public User()
            : base()
        {
            // IsDemoUser is nullable, so a new user starts as an explicit false instead of null.
            // Data-contract deserialization does not run constructors, so these defaults hold only
            // for objects created with new.
            IsDemoUser = false;

            // Each list goes through its property setter, which copies it, so after construction
            // none of the four collections is null.
            Mandants = new List<Mandant>();
            UserSettings = new List<UserSetting>();
            // The setter copies this into a plain List<UserGroup>, so the stored collection is a
            // List, not an ObservableCollection, and it raises no collection-change events.
            UserGroups = new ObservableCollection<UserGroup>();
            // UserAlarmUsers is an auto-property, so it keeps this exact list without copying.
            UserAlarmUsers = new List<UserAlarmUser>();
        }


        #endregion

        #region Properties

        /// <summary> Eindeutige ID des Users. Ist der PK in der DB </summary>
        [Key]
        [DataMember]
        public Guid UserID
        {
            get { return userID; }
            // Most setters in this class pass the backing field by reference, plus a lambda or
            // string naming the property, to the inherited Set.
            set { Set(() => UserID, ref userID, value); }
        }

        /// <summary>
        /// Fremdschlüssel zu Office.
        /// </summary>
        [ForeignKey("Office")]
        [DataMember]
        public Guid OfficeID
        {
            // [ForeignKey("Office")] ties this column to the Office navigation property. Office
            // has no DataMember, so only this ID is serialized.
            get { return officeID; }
            set { Set(() => OfficeID, ref officeID, value); }
        }

        [DataMember]
        public int RolesMember
        {
            get { return rolesMember; }
            set
            {
                Set(() => RolesMember, ref rolesMember, value);
            }
        }

        /// <summary> Max. 100 Zeichen. </summary>
        [StringLength(100, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength100")]
        [DataMember]
        public string KundenNr
        {
            get { return kundenNr; }
            set { Set(() => KundenNr, ref kundenNr, value); }
        }

        /// <summary> Max. 100 Zeichen. </summary>
        [StringLength(100, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength100")]
        [DataMember]
        public string FirstName
        {
            get { return firstName; }
            set { Set(() => FirstName, ref firstName, value); }
        }

        /// <summary> Max. 100 Zeichen. </summary>
        [StringLength(100, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength100")]
        [DataMember]
        public string LastName
        {
            get { return lastName; }
            set { Set(() => LastName, ref lastName, value); }
        }

        /// <summary>
        /// StringLength treats null as valid, so each limited string may stay null. The error text
        /// is looked up by resource name in ManagementLocalization.
        /// </summary>
        [StringLength(100, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength100")]
        [DataMember]
        public string Adresse
        {
            get { return adresse; }
            set { Set(() => Adresse, ref adresse, value); }
        }

        /// <summary>
        /// Nullable, so a missing postal code is null rather than 0.
        /// </summary>
        [DataMember]
        public int? Plz
        {
            get { return plz; }
            set { Set(() => Plz, ref plz, value); }
        }

        [StringLength(100, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength100")]
        [DataMember]
        public string Ort
        {
            get { return ort; }
            set { Set(() => Ort, ref ort, value); }
        }

        /// <summary> Max. 30 Zeichen. </summary>
        [StringLength(30, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength30")]
        [DataMember]
        public string Telefon
        {
            get { return telefon; }
            set { Set(() => Telefon, ref telefon, value); }
        }

        /// <summary> Max. 30 Zeichen. </summary>
        [StringLength(30, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength30")]
        [DataMember]
        public string Mobile
        {
            get { return mobile; }
            set { Set(() => Mobile, ref mobile, value); }
        }

        /// <summary> Max. 64 Zeichen. </summary>
        [DataType(DataType.EmailAddress)]
        [RegularExpression("[A-Za-z0-9._%+-]+@[A-Za-z0-9.-]+\\.[A-Za-z]{2,4}", ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorEMail")]
        [StringLength(64, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength64")]
        [DataMember]
        public string EMail
        {
            get { return eMail; }
            set { Set(() => EMail, ref eMail, value); }
        }

        [StringLength(50, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength50")]
        [DataMember]
        public string UserName
        {
            get { return userName; }
            set { Set(() => UserName, ref userName, value); }
        }

        [DataType(DataType.Password)]
        [StringLength(50, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength50")]
        [DataMember]
        public string Password
        {
            get { return password; }
            // The first non-empty value is also kept as OriginalPassword, and later assignments
            // leave it alone. For example, setting "a" and then "b" gives Password "b" and
            // OriginalPassword "a". If the first value is null or empty, the next assignment fills
            // OriginalPassword instead.
            set { Set(() => Password, ref password, value); if (string.IsNullOrEmpty(OriginalPassword)) { Set(() => OriginalPassword, ref originalPassword, value); } }
        }

        /// <summary>
        /// NotMapped but a DataMember, so it is serialized with the object but never written to the
        /// database. Setting it directly overrides the copy that Password makes.
        /// </summary>
        [NotMapped]
        [DataMember]
        public string OriginalPassword
        {
            get { return originalPassword; }
            set { Set(() => OriginalPassword, ref originalPassword, value); }
        }

        /// <summary>
        /// Like OldPassword below, it is serialized input only and is never stored; nothing in this
        /// class compares it with Password.
        /// </summary>
        [NotMapped]
        [DataType(DataType.Password)]
        [StringLength(50, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength50")]
        [DataMember]
        public string PasswordConfirmation
        {
            get { return passwordConfirmation; }
            set { Set(() => PasswordConfirmation, ref passwordConfirmation, value); }
        }

        [NotMapped]
        [DataType(DataType.Password)]
        [StringLength(50, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength50")]
        [DataMember]
        public string OldPassword
        {
            get { return oldPassword; }
            set { Set(() => OldPassword, ref oldPassword, value); }
        }

        [DataMember]
        public DateTime? AgbAcceptedOn
        {
            get { return agbAcceptedOn; }
            set
            { Set(ref agbAcceptedOn, value); }
        }

        /// <summary>
        /// Like AgbAcceptedOn, it uses the Set overload without a property name, and it is null
        /// until assigned.
        /// </summary>
        [DataMember]
        public int? UserType
        {
            get { return userType; }
            set
            { Set(ref userType, value); }
        }

        /// <summary>
        /// This class never fills the audit timestamp/user pairs itself, but IsNew and IsDeleted
        /// read CreateUser and DeleteTS.
        /// </summary>
        [DataType(DataType.DateTime)]
        [DataMember]
        public DateTime? CreateTS
        {
            get { return createTS; }
            set { Set(() => CreateTS, ref createTS, value); }
        }

        /// <summary>
        /// Unlike the fields above, CreateUser, UpdateUser and DeleteUser have no resource-based
        /// message, so a value over 30 characters reports the attribute's default text.
        /// </summary>
        [StringLength(30)]
        [DataMember]
        public string CreateUser
        {
            get { return createUser; }
            set { Set(() => CreateUser, ref createUser, value); }
        }

        [DataType(DataType.DateTime)]
        [DataMember]
        public DateTime? UpdateTS
        {
            get { return updateTS; }
            set { Set(() => UpdateTS, ref updateTS, value); }
        }

        [StringLength(30)]
        [DataMember]
        public string UpdateUser
        {
            get { return updateUser; }
            set { Set(() => UpdateUser, ref updateUser, value); }
        }

        [DataType(DataType.DateTime)]
        [DataMember]
        public DateTime? DeleteTS
        {
            get { return deleteTS; }
            set { Set(() => DeleteTS, ref deleteTS, value); }
        }

        [StringLength(30)]
        [DataMember]
        public string DeleteUser
        {
            get { return deleteUser; }
            set { Set(() => DeleteUser, ref deleteUser, value); }
        }

        /// <summary>
        /// [Timestamp] makes this the row-version concurrency token. The database sets it, and an
        /// update whose stamp no longer matches the stored row is rejected.
        /// </summary>
        [Timestamp]
        [DataMember]
        public byte[] TimeStamp
        {
            get { return timeStamp; }
            set { Set(() => TimeStamp, ref timeStamp, value); }
        }


        /// <summary>
        /// Virtual so the mapping layer can substitute a proxy. It has no DataMember, so it is
        /// dropped on serialization.
        /// </summary>
        public virtual Office Office { get; set; }

        /// <summary> Mandanten, denen der Benuzter zugeordnet ist </summary>
        [DataMember]
        public IList<Mandant> Mandants
        {
            get { return mandants; }
            // Stores a copy, so later changes to the caller's list are not seen. A null value
            // makes the List constructor throw ArgumentNullException. Items added through the
            // getter's list bypass Set.
            set { Set(ref mandants, new List<Mandant>(value), "Mandants"); }
        }

        [DataMember]
        public IList<UserGroup> UserGroups
        {
            get { return userGroups; }
            set
            {
                // Same copy-on-set rule as Mandants, but this call passes no property name.
                Set(ref userGroups, new List<UserGroup>(value));
            }
        }

        [DataMember]
        public ICollection<UserSetting> UserSettings
        {
            get { return userSettings; }
            // Exposed as ICollection but stored as a List copy, with the same null rule as
            // Mandants.
            set { Set(() => UserSettings, ref userSettings, new List<UserSetting>(value)); }
        }


        /// <summary>
        /// Like the two flags after it, null here means never set, which is distinct from false.
        /// </summary>
        [DataMember]
        public bool? IsDemoUser
        {
            get { return isDemoUser; }
            set { Set(() => IsDemoUser, ref isDemoUser, value); }
        }


        [DataMember]
        public bool? ShowWelcomeScreenAgain
        {
            get { return showWelcomeScreenAgain; }
            set { Set(() => ShowWelcomeScreenAgain, ref showWelcomeScreenAgain, value); }
        }

        [DataMember]
        public bool? HasSentReminderEmailToDemoUser
        {
            get { return hasSentReminderEmailToDemoUser; }
            set { Set(() => HasSentReminderEmailToDemoUser, ref hasSentReminderEmailToDemoUser, value); }
        }

      
        /// <summary>
        /// Not stored in the user row, but it is serialized.
        /// </summary>
        [NotMapped]
        [DataMember]
        public string Sprache
        {
            get { return sprache; }
            set
            {
                Set(() => Sprache, ref sprache, value);
            }
        }

        /// <summary>
        /// Mapped but not a DataMember, so it is omitted from data-contract serialization and is
        /// null on a deserialized user.
        /// </summary>
        public IList<UserAlarmUser> UserAlarmUsers { get; set; }
        #endregion

        #region Not Mapped

        /// <summary>
        /// Neither stored nor serialized; it exists only on the in-memory object.
        /// </summary>
        [NotMapped]
        public string RoleMemberName

        {
            get { return roleMemberName; }
            set { Set(() => RoleMemberName, ref roleMemberName, value); }
        }

        [NotMapped]
        public bool IsNew
        {
            // A user counts as new while CreateUser is null, whatever CreateTS or UserID hold.
            get { return CreateUser == null; }
        }

        [NotMapped]
        public bool IsDeleted
        {
            // Deletion is only marked: a user counts as deleted once DeleteTS has a value.
            get { return DeleteTS != null; }
        }

        /// <summary>
        /// Gibt an, ob aktuell Daten eines Objektes geladen werden.
        /// </summary>
        [NotMapped]
        public bool IsLoadingData
        {
            get { return isLoadingData; }
            // Not stored and not serialized.
            set { Set(ref isLoadingData, value, "IsLoadingData"); }
        }

        #endregion
    }
}
