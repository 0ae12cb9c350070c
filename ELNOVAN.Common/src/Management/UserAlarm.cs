/*
 * Describes an alarm message for users of the application. It carries a display window from
 * ShowFrom to ShowUntil, an optional office restriction, one display file per language and a flag
 * to close the application. German and French each have a file name plus the raw file bytes.
 * UserAlarmUsers links the alarm to individual users through UserAlarmUser rows. Every data-member
 * property writes through the inherited Set helper with its own name, while the link list is a
 * plain auto-property that bypasses Set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
namespace ELNOVAN.Common.Management
{
    /// <summary>
    /// Modul zum Anzeigen öffentlicher Benutzer-Warnungen in der Applikation
    /// evt. können auch direkte Benutzer-Warnungen gefüllt werden wenn in der UserAlarmUser Tabelle
    /// der User ein ein Datensatz vorhanden ist.
    /// 
    /// </summary>
   [DataContract]
    public class UserAlarm :DeleteableBusinessObject 
    {
        #region Fields

        /// <summary>
        /// Primary key; the constructor assigns a new Guid.
        /// </summary>
        private Guid userAlarmId;

        /// <summary>
        /// Nullable, so an alarm can be left without an office.
        /// </summary>
        private Guid? officeId;

        /// <summary>
        /// Start of the display window; together with showUntil it bounds when the alarm applies.
        /// </summary>
        private DateTime showFrom;

        private DateTime showUntil;

        /// <summary>
        /// File name for the German display content, paired with displayDataGerman.
        /// </summary>
        private string displayFileNameGerman;

        /// <summary>
        /// Raw bytes of the German display file, kept in memory with the entity.
        /// </summary>
        private byte[] displayDataGerman;

        private string displayFileNameFrench;

        private byte[] displayDataFrench;

        /// <summary>
        /// Flag carried with the alarm telling the client whether to close the application; nothing
        /// in this class reads it.
        /// </summary>
        private bool closeApplication;

        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="UserAlarm"/> class.
        /// </summary>
        public UserAlarm()
        {
            UserAlarmId = Guid.NewGuid();
            // Both bounds are taken from the clock at construction, at most a few ticks apart, so
            // a new alarm's window has almost no length until ShowUntil is set later.
            ShowFrom = DateTime.Now;
            ShowUntil = DateTime.Now;
            // Starts as an empty List so callers can add link rows without a null check.
            UserAlarmUsers = new List<UserAlarmUser>();
        }
        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the userAlarmId.
        /// </summary>
        [Key]
        [DataMember]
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
        /// Gets or sets the officeId.
        ///  NULL= für alle Kanzleien;
        /// </summary>
        [DataMember]
        public Guid? OfficeId
        {
            get
            {
                return this.officeId;
            }

            set
            {
                this.Set(ref this.officeId, value, false, "OfficeId");
            }
        }

        /// <summary>
        /// Gets or sets the showFrom.
        /// </summary>
        [DataMember]
        public DateTime ShowFrom
        {
            get
            {
                return this.showFrom;
            }

            set
            {
                this.Set(ref this.showFrom, value, false, "ShowFrom");
            }
        }

        /// <summary>
        /// Gets or sets the showUntil.
        /// </summary>
        [DataMember]
        public DateTime ShowUntil
        {
            get
            {
                return this.showUntil;
            }

            set
            {
                this.Set(ref this.showUntil, value, false, "ShowUntil");
            }
        }


        [DataMember]
        public string DisplayFileNameGerman
        {
            get
            {
                return this.displayFileNameGerman;
            }

            set
            {
                this.Set(ref this.displayFileNameGerman, value, false, "DisplayFileNameGerman");
            }
        }
        /// <summary>
        /// A DataMember, so the full byte array is sent whenever the alarm is serialized.
        /// </summary>
        [DataMember]
        public byte[] DisplayDataGerman
        {
            get
            {
                return this.displayDataGerman;
            }

            set
            {
                this.Set(ref this.displayDataGerman, value, false, "DisplayDataGerman");
            }
        }
        [DataMember]
        public string DisplayFileNameFrench
        {
            get
            {
                return this.displayFileNameFrench;
            }

            set
            {
                this.Set(ref this.displayFileNameFrench, value, false, "DisplayFileNameFrench");
            }
        }
      
         /// <summary>
         /// Same handling as the German data: raw file bytes included in serialization.
         /// </summary>
         [DataMember]
        public byte[] DisplayDataFrench
        {
            get
            {
                return this.displayDataFrench;
            }

            set
            {
                this.Set(ref this.displayDataFrench, value, false, "DisplayDataFrench");
            }
        }

        [DataMember]
        public bool CloseApplication
        {
            get
            {
                return this.closeApplication;
            }

            set
            {
                this.Set(ref this.closeApplication, value, false, "CloseApplication");
            }
        }
    
        /// <summary>
        /// No DataMember and no Set call, so link rows are dropped by the data contract serializer
        /// and assigning this list goes straight to the backing store.
        /// </summary>
        public IList<UserAlarmUser> UserAlarmUsers { get; set; } 

        #endregion


    }
}
