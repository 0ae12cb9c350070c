/*
 * Holds default document numbers per office as a parent record with child records for account
 * ranges, each range linked back through FarmdataDocumentNumberId. Parent and ranges both keep a
 * German and a French text of at most 30 characters. Every property writes its field through the
 * inherited Set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Management
{
    /// <summary>
    /// Default document numbers of the farm data bookings of an office, in German and French;
    /// the ranges give other defaults for account number ranges.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class FarmdataDocumentNumber : BusinessObject
    {
        private Guid farmdataDocumentNumberId;
        private Guid officeId;
        private string defaultGerman;
        private string defaultFrench;
        private ICollection<FarmdataDocumentNumberRange> farmdataDocumentNumberRanges;

        /// <summary>
        /// The key is made here and the range list starts empty, so ranges can be added to a new
        /// record without a null check; a data contract deserializer skips this constructor and
        /// fills both from the message.
        /// </summary>
        public FarmdataDocumentNumber()
        {
            FarmdataDocumentNumberId = Guid.NewGuid();
            FarmdataDocumentNumberRanges = new List<FarmdataDocumentNumberRange>();
        }

        [Key]
        [DataMember]
        public Guid FarmdataDocumentNumberId
        {
            get { return farmdataDocumentNumberId; }
            set { Set(ref farmdataDocumentNumberId, value); }
        }

        [DataMember]
        public Guid OfficeId
        {
            get { return officeId; }
            set { Set(ref officeId, value); }
        }

        [StringLength(30)]
        [DataMember]
        public string DefaultGerman
        {
            get { return defaultGerman; }
            set { Set(ref defaultGerman, value); }
        }

        [StringLength(30)]
        [DataMember]
        public string DefaultFrench
        {
            get { return defaultFrench; }
            set { Set(ref defaultFrench, value); }
        }

        /// <summary>
        /// Nothing here orders the ranges or compares them with each other; each range is a plain
        /// pair of FromAccount and ToAccount values.
        /// </summary>
        [DataMember]
        public ICollection<FarmdataDocumentNumberRange> FarmdataDocumentNumberRanges
        {
            get { return farmdataDocumentNumberRanges; }
            set { Set(ref farmdataDocumentNumberRanges, value); }
        }
    }

    /// <summary>
    /// Default document numbers for the accounts FromAccount to ToAccount (both included).
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class FarmdataDocumentNumberRange : BusinessObject
    {
        private Guid farmdataDocumentNumberRangeId;
        /// <summary>
        /// Foreign key to the parent; it must equal the parent's FarmdataDocumentNumberId for the
        /// range to belong to it.
        /// </summary>
        private Guid farmdataDocumentNumberId;
        /// <summary>
        /// Account numbers are short, so both bounds lie between -32768 and 32767.
        /// </summary>
        private short fromAccount;
        private short toAccount;
        private string defaultGerman;
        private string defaultFrench;

        public FarmdataDocumentNumberRange()
        {
            FarmdataDocumentNumberRangeId = Guid.NewGuid();
        }

        [Key]
        [DataMember]
        public Guid FarmdataDocumentNumberRangeId
        {
            get { return farmdataDocumentNumberRangeId; }
            set { Set(ref farmdataDocumentNumberRangeId, value); }
        }

        [DataMember]
        public Guid FarmdataDocumentNumberId
        {
            get { return farmdataDocumentNumberId; }
            set { Set(ref farmdataDocumentNumberId, value); }
        }

        [DataMember]
        public short FromAccount
        {
            get { return fromAccount; }
            set { Set(ref fromAccount, value); }
        }

        [DataMember]
        public short ToAccount
        {
            get { return toAccount; }
            set { Set(ref toAccount, value); }
        }

        [StringLength(30)]
        [DataMember]
        public string DefaultGerman
        {
            get { return defaultGerman; }
            set { Set(ref defaultGerman, value); }
        }

        [StringLength(30)]
        [DataMember]
        public string DefaultFrench
        {
            get { return defaultFrench; }
            set { Set(ref defaultFrench, value); }
        }
    }
}
