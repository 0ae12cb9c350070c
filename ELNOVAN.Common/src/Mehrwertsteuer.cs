/*
 * Describes a VAT rate record that belongs to a Mandant. It holds a code, a rate, a gross-or-net
 * kind and an optional validity window, and it is mapped to the database and serialized by data
 * contract. Setters store into backing fields through the inherited Set helper, and the audit
 * columns, soft-delete marker and row-version token follow the same pattern as Kostenkonto.
 * Unmapped properties combine code, description, rate and kind into a display label, with the kind
 * turned into localized text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;

namespace ELNOVAN.Common
{
    [Serializable]
    [DataContractAttribute(IsReference = true)]
    public class Mehrwertsteuer : BusinessObject
    {
        #region Constructors
        public Mehrwertsteuer()
        {
        }
        #endregion

        #region Properties
        #region Properties PK

        private Guid mehrwertsteuerID;
        [Key]
        [DataMember]
        public Guid MehrwertsteuerID
        {
            get { return mehrwertsteuerID; }
            set { Set(() => MehrwertsteuerID, ref mehrwertsteuerID, value); }
        }
        #endregion

        #region Properties FK
        private Guid mandantID;
        /// <summary>
        /// This index is on the owning Mandant, which speeds queries filtered by MandantID.
        /// </summary>
        [Index]
        [DataMember]
        public Guid MandantID
        {
            get { return mandantID; }
            set { Set(() => MandantID, ref mandantID, value); }
        }
        #endregion
        #region Properties
        private string description;
        [StringLength(60, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength60")]
        [DataMember]
        public string Description
        {
            get { return description; }
            set { Set(() => Description, ref description, value); }
        }

        /// <summary>
        /// Art holds the kind as a plain number: BruttoNetto shows 1 as gross and 2 as net, and any
        /// other value gets no label.
        /// </summary>
        private int art;
        [DataMember]
        public int Art
        {
            get { return art; }
            set { Set(() => Art, ref art, value); }
        }

        private string code;
        [StringLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember]
        public string Code
        {
            get { return code; }
            set { Set(() => Code, ref code, value); }
        }

        /// <summary>
        /// Satz is a percentage figure, not a fraction, since DisplayName prints it directly before
        /// a % sign. A value entered as 8.10 keeps its scale and shows as 8.10, and the decimal
        /// separator follows the current culture.
        /// </summary>
        private decimal satz;
        [DataMember]
        public decimal Satz
        {
            get { return satz; }
            set { Set(() => Satz, ref satz, value); }
        }

        private bool urprodukt;
        [DataMember]
        public bool Urprodukt
        {
            get { return urprodukt; }
            set { Set(() => Urprodukt, ref urprodukt, value); }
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

        /// <summary>
        /// Both bounds are nullable and stored as given; nothing in this class compares them with
        /// each other or with any date.
        /// </summary>
        private DateTime? gültigAbDatum;
        [DataType(DataType.DateTime)]
        [DataMember]
        public DateTime? GültigAbDatum
        {
            get { return gültigAbDatum; }
            set { Set(() => GültigAbDatum, ref gültigAbDatum, value); }
        }

        private DateTime? gültigBisDatum;
        [DataType(DataType.DateTime)]
        [DataMember]
        public DateTime? GültigBisDatum
        {
            get { return gültigBisDatum; }
            set { Set(() => GültigBisDatum, ref gültigBisDatum, value); }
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

        /// <summary>
        /// CreateUser also drives IsNew, so setting it changes whether the record counts as new.
        /// </summary>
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

        /// <summary>
        /// Row-version token that Entity Framework checks on save; a stale value causes a
        /// concurrency conflict instead of an overwrite.
        /// </summary>
        private byte[] timeStamp;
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
        /// Not a DataMember, so only MandantID crosses the serializer; virtual allows lazy-loading
        /// proxies.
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
            get { return CreateUser == null; }
        }

        [NotMapped]
        public string DisplayName
        {
            // For example, Code "N", Description "Normal", Satz 8.1 and Art 2 give "N Normal
            // (8.1%) " followed by the localized net text. With Art other than 1 or 2, BruttoNetto
            // is null, interpolation renders it as empty text and the label ends in a space; a
            // null Code or Description also appears as empty text.
            get { return $"{Code} {Description} ({Satz}%) {BruttoNetto}"; }
        }

        [NotMapped]
        public bool IsDeleted
        {
            get { return DeleteTS != null; }
        }

        [NotMapped]
        public string BruttoNetto
        {
            get
            {
                // Unknown kinds return null instead of throwing, so callers must allow for a
                // missing label.
                switch (Art)
                {
                    case 1:
                        return ManagementLocalization.VatBrutto;
                    case 2:
                        return ManagementLocalization.VatNetto;
                    default:
                        return null;
                }
            }
        }
        #endregion
    }
}
