/*
 * Defines a named group of users that belongs to one office and lists its User and Mandant
 * members. User keeps matching lists back to its groups, and reference-tracking serialization lets
 * that cycle round-trip. As in User, the constructor starts both lists empty and their setters
 * store copies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Management
{
    [Serializable()]
    [DataContract(IsReference = true)]
    public class UserGroup : DeleteableBusinessObject
    {
        Guid userGroupId;
        string name;
        Guid officeId;

        Office office;
        List<User> users;
        List<Mandant> mandants;

        bool isLoadingData;

        public UserGroup()
        {
            Users = new List<User>();
            Mandants = new List<Mandant>();
        }

        #region Properties

        [Key]
        [DataMember]
        public Guid UserGroupId
        {
            get { return userGroupId; }
            set { Set(ref userGroupId, value, "UserGroupId"); }
        }

        [DataMember]
        public string Name
        {
            get { return name; }
            set { Set(ref name, value, "Name"); }
        }

        /// <summary>
        /// OfficeId and Office have no DataMember, so a serialized group carries neither. Without a
        /// ForeignKey attribute, the pair is linked by the ORM's navigation-name-plus-Id
        /// convention.
        /// </summary>
        public Guid OfficeId
        {
            get { return officeId; }
            set { Set(ref officeId, value, "OfficeId"); }
        }


        public virtual Office Office
        {
            get { return office; }
            set { Set(ref office, value, "Office"); }
        }

        [DataMember]
        public IList<User> Users
        {
            get { return users; }
            // Copies the incoming list, and null makes the List constructor throw. Changes made
            // through the getter's list bypass Set.
            set { Set(ref users, new List<User>(value), "Users"); }
        }

        [DataMember]
        public IList<Mandant> Mandants
        {
            get { return mandants; }
            set { Set(ref mandants, new List<Mandant>(value), "Mandants"); }
        }


        #endregion

        #region Not Mapped

        /// <summary>
        /// Gibt an, ob aktuell Daten eines Objektes geladen werden.
        /// </summary>
        [NotMapped]
        public bool IsLoadingData
        {
            // Not stored and not serialized.
            get { return isLoadingData; }
            set { Set(ref isLoadingData, value, "IsLoadingData"); }
        }

        #endregion
    }
}
