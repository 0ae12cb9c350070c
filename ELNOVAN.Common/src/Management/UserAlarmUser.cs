/*
 * Links one UserAlarm to one User and records when that user saw it, as a separate entity with its
 * own Guid key. The two foreign-key Guids are data members, while the UserAlarm and User
 * navigation properties are not, so serialized rows carry only the IDs. Each property writes
 * through the inherited Set helper with its own name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;


namespace ELNOVAN.Common.Management
{
    [DataContract]
    public class UserAlarmUser : DeleteableBusinessObject
    {
        #region Fileds

        /// <summary>
        /// Primary key of the link row, separate from the two foreign keys, so nothing in this
        /// class prevents two rows for the same alarm and user.
        /// </summary>
        private Guid userAlarmUserId;

        /// <summary>
        /// Foreign key paired with the UserAlarm navigation property through the ForeignKey
        /// attribute on UserAlarmId.
        /// </summary>
        private Guid userAlarmId;

        /// <summary>
        /// Foreign key paired with the User navigation property through the ForeignKey attribute on
        /// UserId.
        /// </summary>
        private Guid userId;

        private UserAlarm userAlarm;

        private User user;

        /// <summary>
        /// Not nullable: a row whose date was never set holds DateTime.MinValue.
        /// </summary>
        private DateTime seenOnDate;
        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UserAlarmUser"/> class.
        /// </summary>
        public UserAlarmUser()
        {
            // Only the key is initialised; both foreign keys stay Guid.Empty until the caller sets
            // them.
            UserAlarmUserId = Guid.NewGuid();
        }
        #endregion


        #region Properties
        /// <summary>
        /// Gets or sets the userAlarmUserId.
        /// </summary>
        [Key]
        [DataMember]
        public Guid UserAlarmUserId
        {
            get
            {
                return this.userAlarmUserId;
            }

            set
            {
                this.Set(ref this.userAlarmUserId, value, false, "UserAlarmUserId");
            }
        }

        /// <summary>
        /// Gets or sets the userAlarmId.
        /// </summary>
        [DataMember]
        [ForeignKey("UserAlarm")]
        public Guid UserAlarmId
        {
            get
            {
                return this.userAlarmId;
            }

            set
            {
                this.Set(ref this.userAlarmId, value, false, "UserAlarmId");
            }
        }

        /// <summary>
        /// Gets or sets the userId.
        /// </summary>
        [DataMember]
        [ForeignKey("User")]
        public Guid UserId
        {
            get
            {
                return this.userId;
            }

            set
            {
                this.Set(ref this.userId, value, false, "UserId");
            }
        }

        /// <summary>
        /// Gets or sets the UserAlarm.
        /// </summary>
        public virtual UserAlarm UserAlarm
        {
            // Navigation property without DataMember; after serialization only UserAlarmId
            // remains.
            get
            {
                return this.userAlarm;
            }

            set
            {
                this.Set(ref this.userAlarm, value, false, "UserAlarm");
            }
        }

        /// <summary>
        /// Gets or sets the User.
        /// </summary>
        public virtual User User
        {
            get
            {
                return this.user;
            }

            set
            {
                this.Set(ref this.user, value, false, "User");
            }
        }

        /// <summary>
        /// Serialized with the row, so the seen date travels along with the IDs.
        /// </summary>
        [DataMember]
        public DateTime SeenOnDate
        {
            get
            {
                return this.seenOnDate;
            }

            set
            {
                this.Set(ref this.seenOnDate, value, false, "SeenOnDate");
            }
        }

        #endregion

    }
}
