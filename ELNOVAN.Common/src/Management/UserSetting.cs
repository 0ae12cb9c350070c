/*
 * Stores one key/value setting that belongs to a user, with audit columns and a row-version stamp.
 * User.UserSettings holds these objects, and each one links back through UserID and the User
 * navigation property. Key is limited to 100 characters, while Value has no length limit here. The
 * audit fields are plain data that this class never fills.
 */
using ELNOVAN.Common.Localization;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Management
{
    [Serializable()]
    [DataContract(IsReference=true)]
    public class UserSetting : BusinessObject
    {
        #region Members

        Guid userSettingId;
        Guid userId;
        string key;
        string value;
        DateTime? createTS;
        string createUser;
        DateTime? updateTS;
        string updateUser;
        byte[] timeStamp;

        User user;
        #endregion

        #region Properties
        /// <summary> Eindeutige ID der UserSettings. Ist der PK in der DB </summary>
        [Key]
        [DataMember]
        public Guid UserSettingID
        {
            get { return userSettingId; }
            set { Set(() => UserSettingID, ref userSettingId, value); }
        }
        /// <summary>
        /// Fremdschlüssel zu User.
        /// </summary>
        [ForeignKey("User")]
        [DataMember]
        public Guid UserID
        {
            // [ForeignKey("User")] links this ID to the User navigation property, so a change to
            // either must keep the two in agreement.
            get { return userId; }
            set { Set(() => UserID, ref userId, value); }
        }

        /// <summary> Max. 100 Zeichen. </summary>
        [StringLength(100, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength100")]
        [DataMember]
        public string Key
        {
            get { return key; }
            set { Set(() => Key, ref key, value); }
        }

        /// <summary>
        /// No StringLength, so a value of any length passes validation.
        /// </summary>
        [DataMember]
        public string Value
        {
            get { return value; }
            // Inside a setter the bare name value is the incoming argument, so the field must be
            // written as this.value. The getter has no such parameter and returns the field.
            set { Set(() => Value, ref this.value, value); }
        }

        [DataType(DataType.DateTime)]
        [DataMember]
        public DateTime? CreateTS
        {
            get { return createTS; }
            set { Set(() => CreateTS, ref createTS, value); }
        }

        /// <summary>
        /// No resource-based message, so a value over 30 characters reports the attribute's default
        /// text.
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

        /// <summary>
        /// Concurrency token: an update is rejected if this no longer matches the stored row.
        /// </summary>
        [Timestamp]
        [DataMember]
        public byte[] TimeStamp
        {
            get { return timeStamp; }
            set { Set(() => TimeStamp, ref timeStamp, value); }
        }

        /// <summary>
        /// Virtual and without DataMember, so a serialized setting keeps only UserID, not the user
        /// object.
        /// </summary>
        public virtual User User
        {
            get { return user; }
            set { Set(() => User, ref user, value); }
        }
        #endregion
    }
}
