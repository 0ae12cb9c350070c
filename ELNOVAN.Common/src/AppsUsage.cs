/*
 * Entity with a Guid key assigned on construction. Each stored property writes through the
 * inherited Set helper on its backing field. The NotMapped auto-properties travel in serialized
 * messages but have no storage column.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;

namespace ELNOVAN.Common
{
    /// <summary>
    /// How often a user of an office used an app for a Mandant in a year. The not mapped members
    /// carry the office and the count per app for the usage report.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class AppsUsage : BusinessObject
    {
        private Guid appsUsageId;
        private Guid officeID;
        private Office office;
        private Guid userID;
        private int rolesMember;
        private int mandantNumber;
        private int jahr;
        private AppIdentification appUsageIdentification;
        private int appUsageCount;

        public AppsUsage()
        {
            // Every new instance gets its own key at once, so two unsaved instances never share an
            // AppsUsageId; setting the property later replaces it.
            AppsUsageId = Guid.NewGuid();
        }

        /// <summary>
        /// Key marks AppsUsageId as the primary key.
        /// </summary>
        [Key]
        [DataMember]
        public Guid AppsUsageId
        {
            get { return appsUsageId; }
            set { Set(ref appsUsageId, value); }
        }

        /// <summary>
        /// OfficeID and Office are set separately; writing one leaves the other as it was in this
        /// class.
        /// </summary>
        [DataMember]
        public Guid OfficeID
        {
            get { return officeID; }
            set { Set(ref officeID, value); }
        }

        [DataMember]
        public Office Office
        {
            get { return office; }
            set { Set(ref office, value); }
        }

        [DataMember]
        public Guid UserID
        {
            get { return userID; }
            set { Set(ref userID, value); }
        }

        [DataMember]
        public int RolesMember
        {
            get { return rolesMember; }
            set { Set(ref rolesMember, value); }
        }

        [DataMember]
        public int MandantNumber
        {
            get { return mandantNumber; }
            set { Set(ref mandantNumber, value); }
        }

        [DataMember]
        public int Jahr
        {
            get { return jahr; }
            set { Set(ref jahr, value); }
        }

        [DataMember]
        public AppIdentification AppUsageIdentification
        {
            get { return appUsageIdentification; }
            set { Set(ref appUsageIdentification, value); }
        }

        /// <summary>
        /// AppUsageCount belongs to the one app in AppUsageIdentification, whereas the CountApp
        /// members below hold counts for several apps side by side.
        /// </summary>
        [DataMember]
        public int AppUsageCount
        {
            get { return appUsageCount; }
            set { Set(ref appUsageCount, value); }
        }

        /// <summary>
        /// NotMapped keeps these out of storage while DataMember still serializes them, so on an
        /// entity read from storage they keep their defaults, zero or null, until filled.
        /// </summary>
        [NotMapped]
        [DataMember]
        public int OfficeNumber { get; set; }

        [NotMapped]
        [DataMember]
        public string OfficeDescription { get; set; }

        [NotMapped]
        [DataMember]
        public int CountAppCash { get; set; }

        [NotMapped]
        [DataMember]
        public int CountAppStart { get; set; }

        [NotMapped]
        [DataMember]
        public int CountAppBanking { get; set; }

        [NotMapped]
        [DataMember]
        public int CountAppManagement { get; set; }

        [NotMapped]
        [DataMember]
        public int CountAppBetriebsdaten { get; set; }

        [NotMapped]
        [DataMember]
        public int CountAppTaltanor { get; set; }
    }
}
