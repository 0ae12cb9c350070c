/*
 * Describes a cost account record that belongs to a Mandant and is shaped both for database
 * mapping and for data-contract serialization. Every stored value sits in a backing field and is
 * written through the inherited Set helper, which receives the property expression and the field
 * by reference. Audit columns record creation, update and deletion, and a row-version byte array
 * acts as the concurrency token. Unmapped helper properties derive state and display text from the
 * stored values.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;

namespace ELNOVAN.Common
{
    /// <summary>
    /// IsReference = true makes the data-contract serializer write a shared instance once and refer
    /// back to it, instead of copying it each time.
    /// </summary>
    [Serializable]
    [DataContractAttribute(IsReference = true)]
    public class Kostenkonto : BusinessObject, IAccount
    {
        #region Constructors
        public Kostenkonto()
        {
        }
        #endregion

        #region Properties
        #region Properties PK
        private Guid kostenkontoID;
        [Key]
        [DataMember]
        public Guid KostenkontoID
        {
            get { return kostenkontoID; }
            set { Set(() => KostenkontoID, ref kostenkontoID, value); }
        }
        #endregion

        #region Properties FK
        private Guid mandantID;
        [DataMember]
        public Guid MandantID
        {
            get { return mandantID; }
            set { Set(() => MandantID, ref mandantID, value); }
        }
        #endregion
        #region Properties
        private string kostenkontoNr;
        /// <summary>
        /// Indexed so lookups by account number can use the index; values longer than 10 characters
        /// fail validation with the localized ErrorMaxLength10 message.
        /// </summary>
        [Index]
        [StringLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember]
        public string KostenkontoNr
        {
            get { return kostenkontoNr; }
            set { Set(() => KostenkontoNr, ref kostenkontoNr, value); }
        }

        private string description;
        [StringLength(100, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength100")]
        [DataMember]
        public string Description
        {
            get { return description; }
            set { Set(() => Description, ref description, value); }
        }

        private bool aktiv;
        [DataMember]
        public bool Aktiv
        {
            get { return aktiv; }
            set
            {
                Set(() => Aktiv, ref aktiv, value);
            }
        }
        #endregion

        #region system attributes
        private DateTime? createTS;
        [DataType(DataType.DateTime)]
        [DataMember]
        public DateTime? CreateTS
        {
            get { return createTS; }
            set { Set(() => CreateTS, ref createTS, value); }
        }

        private string createUser;
        [StringLength(30)]
        [DataMember]
        public string CreateUser
        {
            get { return createUser; }
            set { Set(() => CreateUser, ref createUser, value); }
        }

        private DateTime? updateTS;
        [DataType(DataType.DateTime)]
        [DataMember]
        public DateTime? UpdateTS
        {
            get { return updateTS; }
            set { Set(() => UpdateTS, ref updateTS, value); }
        }

        private string updateUser;
        [StringLength(30)]
        [DataMember]
        public string UpdateUser
        {
            get { return updateUser; }
            set { Set(() => UpdateUser, ref updateUser, value); }
        }

        private DateTime? deleteTS;
        [DataType(DataType.DateTime)]
        [DataMember]
        public DateTime? DeleteTS
        {
            get { return deleteTS; }
            set { Set(() => DeleteTS, ref deleteTS, value); }
        }

        private string deleteUser;
        [StringLength(30)]
        [DataMember]
        public string DeleteUser
        {
            get { return deleteUser; }
            set { Set(() => DeleteUser, ref deleteUser, value); }
        }

        private byte[] timeStamp;
        /// <summary>
        /// Timestamp marks this as the row version Entity Framework checks on update, so saving
        /// with a stale value is rejected as a concurrency conflict.
        /// </summary>
        [Timestamp]
        [DataMember]
        public byte[] TimeStamp
        {
            get { return timeStamp; }
            set { Set(() => TimeStamp, ref timeStamp, value); }
        }
        #endregion
        #endregion

        #region Navigation Properties
        /// <summary>
        /// Virtual so Entity Framework can substitute a lazy-loading proxy; it has no DataMember
        /// attribute, so only MandantID crosses the data-contract serializer.
        /// </summary>
        private Mandant mandant;
        public virtual Mandant Mandant
        {
            get { return mandant; }
            set { Set(() => Mandant, ref mandant, value); }
        }
        #endregion

        #region Extra Properties
        [NotMapped]
        public bool IsNew
        {
            // A record counts as new for as long as CreateUser is unset, whatever the key or
            // CreateTS hold.
            get { return CreateUser == null; }
        }

        [NotMapped]
        public bool IsDeleted
        {
            // Deletion is a soft marker: the row stays, and only a non-null DeleteTS flags it.
            get { return DeleteTS != null; }
        }

        [NotMapped]
        public bool IsParent { get; set; }

        [NotMapped]
        public string KontoNr
        {
            // Alias with no storage of its own; reads and writes go straight to KostenkontoNr.
            get { return KostenkontoNr; }
            set { KostenkontoNr = value; }
        }

        [NotMapped]
        public bool IsTitle
        {
            // Short numbers count as headings: " 400 " trims to length 3 and is a title, while
            // "4000" is not. KostenkontoNr must be non-null here, because Trim is called on it
            // directly.
            get { return KostenkontoNr.Trim().Length < 4; }
        }

        [NotMapped]
        public string AccountText
        {
            // Concatenation turns a null part into empty text, so "4000" with no Description gives
            // "4000 ".
            get { return KostenkontoNr + " " + Description; }
        }
        #endregion
    }
}
