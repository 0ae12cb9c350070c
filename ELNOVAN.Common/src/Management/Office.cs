/*
 * Holds one Office record that groups users and Mandants, together with its number, description,
 * prefix, booking method, page images and audit columns. Most properties with private fields write
 * through the inherited Set helper. PageBottomImage, the audit fields, TimeStamp and the three
 * collections are auto-properties that bypass Set. Only members marked DataMember are included in
 * data contracts, so the two Taltanor defaults and the Users, Mandants and UserGroups lists are
 * left out. IsNew follows the same rule as on Mandant.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using ELNOVAN.Common.Localization;

namespace ELNOVAN.Common.Management
{
    /// <summary>
    /// Die Office-Klasse repräsentiert ein Office
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class Office : BusinessObject
    {
        #region Constructors

        /// <summary>
        /// Creates empty Users and Mandants lists. UserGroups is not created, so it stays null
        /// until assigned.
        /// </summary>
        public Office()
        {
            Users = new List<User>();
            Mandants = new List<Mandant>();
        }

        #endregion Constructors

        #region Fields

        private Guid officeID;
        private int officeNumber;
        private string description;
        private string ateShared;
        private string taltanorUmkontierungsschemaDefault;
        private string taltanorMwstSchemaDefault;
        private string officePrefix;
        private bool isEducation;
        private int winBizInventoryBookingMethod;
        private string pageTopImage;

        #endregion Fields

        #region Properties

        [DataMember]
        [Key]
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

        /// <summary>
        /// Indexed and validated to the range 1 through 999. The default 0 fails validation until a
        /// number is set.
        /// </summary>
        [DataMember]
        [Index]
        [Range(1, 999, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorOfficeNumber")]
        public int OfficeNumber
        {
            get
            {
                return officeNumber;
            }

            set
            {
                Set(() => OfficeNumber, ref officeNumber, value);
            }
        }

        [DataMember]
        [StringLength(100, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength100")]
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
        /// Limited to 10 characters, and failures use the ErrorMaxLength10 message.
        /// </summary>
        [DataMember]
        [StringLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        public string OfficePrefix
        {
            get
            {
                return officePrefix;
            }

            set
            {
                Set(() => OfficePrefix, ref officePrefix, value);
            }
        }

        [DataMember]
        public string AteShared
        {
            get
            {
                return ateShared;
            }

            set
            {
                Set(() => AteShared, ref ateShared, value);
            }
        }

        /// <summary>
        /// A plain integer whose values are not limited by any rule in this class.
        /// </summary>
        [DataMember]
        public int WinBizInventoryBookingMethod
        {
            get
            {
                return winBizInventoryBookingMethod;
            }

            set
            {
                Set(() => WinBizInventoryBookingMethod, ref winBizInventoryBookingMethod, value);
            }
        }

        /// <summary>
        /// This and TaltanorMwstSchemaDefault have no DataMember, so they are left out of data
        /// contracts. They are not marked NotMapped.
        /// </summary>
        public string TaltanorUmkontierungsschemaDefault
        {
            get
            {
                return taltanorUmkontierungsschemaDefault;
            }

            set
            {
                Set(() => TaltanorUmkontierungsschemaDefault, ref taltanorUmkontierungsschemaDefault, value);
            }
        }

        public string TaltanorMwstSchemaDefault
        {
            get
            {
                return taltanorMwstSchemaDefault;
            }

            set
            {
                Set(() => TaltanorMwstSchemaDefault, ref taltanorMwstSchemaDefault, value);
            }
        }

        [DataMember]
        public string PageTopImage
        {
            get
            {
                return pageTopImage;
            }

            set
            {
                Set(() => PageTopImage, ref pageTopImage, value);
            }
        }

        /// <summary>
        /// An auto-property, unlike PageTopImage, so assignments skip the Set helper.
        /// </summary>
        [DataMember]
        public string PageBottomImage
        {
            get;
            set;
        }

        [DataMember]
        public bool IsEducation
        {
            get
            {
                return isEducation;
            }

            set
            {
                Set(ref isEducation, value, propertyName: nameof(IsEducation));
            }
        }

        /// <summary>
        /// The audit fields here are plain auto-properties. Office has no delete timestamp, so
        /// there is no IsDeleted counterpart to the one on Mandant.
        /// </summary>
        [DataMember]
        [DataType(DataType.DateTime)]
        public DateTime? CreateTS
        {
            get;
            set;
        }

        [DataMember]
        [StringLength(30)]
        public string CreateUser
        {
            get;
            set;
        }

        [DataMember]
        [DataType(DataType.DateTime)]
        public DateTime? UpdateTS
        {
            get;
            set;
        }

        [DataMember]
        [StringLength(30)]
        public string UpdateUser
        {
            get;
            set;
        }

        /// <summary>
        /// EF's row-version concurrency token for offices, used the same way as on Mandant.
        /// </summary>
        [DataMember]
        [Timestamp]
        public byte[] TimeStamp
        {
            get;
            set;
        }

        #endregion Properties

        #region Calculated Properties

        /// <summary>
        /// Unlike the Mandant collections, these IList properties store whatever list is assigned
        /// without copying it. They carry no DataMember, so they are not serialized.
        /// </summary>
        public IList<User> Users
        {
            get;
            set;
        }

        public IList<Mandant> Mandants
        {
            get;
            set;
        }

        public IList<UserGroup> UserGroups
        {
            get;
            set;
        }

        /// <summary>
        /// An office is new while CreateUser is null; an empty string already counts as not new.
        /// </summary>
        [NotMapped]
        public bool IsNew => CreateUser == null;

        #endregion Calculated Properties
    }
}
