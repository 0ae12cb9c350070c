/*
 * Declares stored records for access rights and housekeeping: Feature with its FeatureAction
 * entries and its links to users and user groups, plus AppVersion and LogEntry. Feature,
 * FeatureAction and AppVersion write through the inherited Set, while LogEntry uses plain
 * auto-properties. Feature and FeatureAction make their Guid key in the constructor; AppVersion
 * and LogEntry use int keys that start at 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Management
{
    /// <summary>
    /// A feature of the application with its actions, granted to users directly or through their
    /// user groups.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class Feature : BusinessObject
    {
        private Guid featureId;
        private string name;
        private ICollection<FeatureAction> actions;
        private ICollection<User> users;
        private ICollection<UserGroup> userGroups;

        /// <summary>
        /// Only the key is set; Actions, Users and UserGroups stay null until assigned, so callers
        /// must check them before adding.
        /// </summary>
        public Feature()
        {
            FeatureId = Guid.NewGuid();
        }

        [Key]
        [DataMember]
        public Guid FeatureId
        {
            get { return featureId; }
            set { Set(ref featureId, value); }
        }

        [StringLength(50)]
        [DataMember]
        public string Name
        {
            get { return name; }
            set { Set(ref name, value); }
        }

        [DataMember]
        public ICollection<FeatureAction> Actions
        {
            get { return actions; }
            set { Set(ref actions, value); }
        }

        /// <summary>
        /// Users and UserGroups have no DataMember, so they are not part of the data contract and
        /// are not sent with a Feature; a received Feature has them null.
        /// </summary>
        public ICollection<User> Users
        {
            get { return users; }
            set { Set(ref users, value); }
        }

        public ICollection<UserGroup> UserGroups
        {
            get { return userGroups; }
            set { Set(ref userGroups, value); }
        }
    }

    /// <summary>
    /// An action a feature allows.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class FeatureAction : BusinessObject
    {
        private Guid featureActionId;
        private string name;

        public FeatureAction()
        {
            FeatureActionId = Guid.NewGuid();
        }

        [Key]
        [DataMember]
        public Guid FeatureActionId
        {
            get { return featureActionId; }
            set { Set(ref featureActionId, value); }
        }

        [StringLength(50)]
        [DataMember]
        public string Name
        {
            get { return name; }
            set { Set(ref name, value); }
        }
    }

    /// <summary>
    /// The version of the application that last updated the database.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class AppVersion : BusinessObject
    {
        /// <summary>
        /// An int key and no constructor, so a new AppVersion has id 0 until one is assigned.
        /// </summary>
        private int appVersionId;
        private string version;

        [Key]
        [DataMember]
        public int AppVersionId
        {
            get { return appVersionId; }
            set { Set(ref appVersionId, value); }
        }

        [StringLength(30)]
        [DataMember]
        public string Version
        {
            get { return version; }
            set { Set(ref version, value); }
        }
    }

    /// <summary>
    /// A line of the application log kept in the database.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class LogEntry : BusinessObject
    {
        [Key]
        [DataMember]
        public int LogEntryId { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [StringLength(50)]
        [DataMember]
        public string Level { get; set; }

        [StringLength(255)]
        [DataMember]
        public string Logger { get; set; }

        /// <summary>
        /// Message has no StringLength, unlike Level and Logger, so no annotation limits its
        /// length.
        /// </summary>
        [DataMember]
        public string Message { get; set; }
    }
}
