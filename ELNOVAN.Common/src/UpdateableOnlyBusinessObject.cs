/*
 * Base entity that adds audit fields for creation and last update, each with a time and a user,
 * plus a row version for optimistic concurrency. All setters go through the inherited Set helper.
 * IsNew is derived from CreateUser alone, and nothing here fills the audit fields.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ELNOVAN.Common
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class UpdateableOnlyBusinessObject : BusinessObject
    {
        private System.Nullable<System.DateTime> createTS;
        [DataType(DataType.DateTime)]
        [System.Runtime.Serialization.DataMember]
        public System.Nullable<System.DateTime> CreateTS
        {
            get { return createTS; }
            set
            {
                Set(() => CreateTS, ref createTS, value);
            }
        }

        private string createUser;
        /// <summary>
        /// Limits stored user names to 30 characters for validation and for the column length.
        /// </summary>
        [StringLength(30)]
        [System.Runtime.Serialization.DataMember]
        public string CreateUser
        {
            get { return createUser; }
            set
            {
                Set(() => CreateUser, ref createUser, value);
            }
        }

        private System.Nullable<System.DateTime> updateTS;
        [DataType(DataType.DateTime)]
        [System.Runtime.Serialization.DataMember]
        public System.Nullable<System.DateTime> UpdateTS
        {
            get { return updateTS; }
            set
            {
                Set(() => UpdateTS, ref updateTS, value);
            }
        }

        private string updateUser;
        [StringLength(30)]
        [System.Runtime.Serialization.DataMember]
        public string UpdateUser
        {
            get { return updateUser; }
            set
            {
                Set(() => UpdateUser, ref updateUser, value);
            }
        }

        private byte[] timeStamp;
        /// <summary>
        /// [Timestamp] makes this a database-generated rowversion concurrency token. An update
        /// whose loaded value no longer matches the stored one fails with a concurrency exception
        /// instead of overwriting the row.
        /// </summary>
        [Timestamp]
        [System.Runtime.Serialization.DataMember]
        public byte[] TimeStamp
        {
            get { return timeStamp; }
            set
            {
                Set(() => TimeStamp, ref timeStamp, value);
            }
        }

        [NotMapped]
        public bool IsNew
        {
            // True only while CreateUser is null. Any assigned value, even an empty string, marks
            // the object as no longer new.
            get { return CreateUser == null; }
        }
    }
}
