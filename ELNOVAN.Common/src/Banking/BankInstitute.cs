/*
 * Stores a bank institute as an entity: the constructor assigns a new Guid key, and every property
 * writes through the inherited Set helper. Name and EbankingUrl carry StringLength limits of 100
 * and 400 characters, so a longer value fails validation, while BcNumber is a plain int with no
 * range rule here.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Banking
{
    /// <summary>
    /// A bank institute by its bank clearing number, with the address of its e-banking.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class BankInstitute : BusinessObject
    {
        private Guid bankInstituteId;
        private int bcNumber;
        private string name;
        private string ebankingUrl;

        public BankInstitute()
        {
            BankInstituteId = Guid.NewGuid();
        }

        /// <summary>
        /// Key marks the Guid, not BcNumber, as the primary key.
        /// </summary>
        [Key]
        [DataMember]
        public Guid BankInstituteId
        {
            get { return bankInstituteId; }
            set { Set(ref bankInstituteId, value); }
        }

        [DataMember]
        public int BcNumber
        {
            get { return bcNumber; }
            set { Set(ref bcNumber, value); }
        }

        [StringLength(100)]
        [DataMember]
        public string Name
        {
            get { return name; }
            set { Set(ref name, value); }
        }

        [StringLength(400)]
        [DataMember]
        public string EbankingUrl
        {
            get { return ebankingUrl; }
            set { Set(ref ebankingUrl, value); }
        }
    }
}
