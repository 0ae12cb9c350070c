/*
 * Database entity that maps two short account numbers, FromAccount and ToAccount, to four account
 * strings: expenses and income, each for the previous and the subsequent year. Each assignment
 * belongs to one office and one transitory postings template, through Guid foreign keys with
 * matching navigation properties. Every setter passes its backing field by ref to the inherited
 * Set helper. The four account strings must be filled in and may hold at most 10 characters, and
 * validation messages come from ManagementLocalization.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using ELNOVAN.Common.Localization;

namespace ELNOVAN.Common.Management
{
    /// <summary>
    /// IsReference makes the data contract serializer write each instance once and refer to it by
    /// id when it appears again, so shared references keep their identity after deserialization.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(IsReference = true)]
    public class TransitoryPostingsAccountAssignment : DeleteableBusinessObject
    {
        /// <summary>
        /// A new instance gets a fresh Guid key at once, so it can be told apart and linked to
        /// other records before it is saved.
        /// </summary>
        public TransitoryPostingsAccountAssignment()
        {
            TransitoryPostingsAccountAssignmentId = Guid.NewGuid();
        }

        private Guid transitoryPostingsAccountAssignmentId;

        /// <summary>
        /// [Key] makes this the primary key in the Entity Framework mapping, and DataMember sends
        /// it with the object.
        /// </summary>
        [Key]
        [System.Runtime.Serialization.DataMember]
        public Guid TransitoryPostingsAccountAssignmentId
        {
            get { return transitoryPostingsAccountAssignmentId; }
            set { Set(ref transitoryPostingsAccountAssignmentId, value); }
        }

        /// <summary>
        /// Held as short, so these account numbers only cover -32768 to 32767, unlike the string
        /// account fields below, which allow up to 10 characters.
        /// </summary>
        private short fromAccount;

        [System.Runtime.Serialization.DataMember]
        public short FromAccount
        {
            get { return fromAccount; }
            set { Set(ref fromAccount, value); }
        }

        private short toAccount;

        [System.Runtime.Serialization.DataMember]
        public short ToAccount
        {
            get { return toAccount; }
            set { Set(ref toAccount, value); }
        }
        
        private string accountExpensesPreviousYear;

        /// <summary>
        /// Required rejects null, empty and whitespace-only values. MaxLength(10) fails validation
        /// at 11 characters, using the ErrorMaxLength10 resource text, and also sets the column
        /// length. The three fields below follow the same rules.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [Required]
        [MaxLength(10, ErrorMessageResourceName = "ErrorMaxLength10", ErrorMessageResourceType = typeof(ManagementLocalization))]
        public string AccountExpensesPreviousYear
        {
            get { return accountExpensesPreviousYear; }
            set { Set(ref accountExpensesPreviousYear, value); }
        }
        
        private string accountExpensesSubsequentYear;

        [System.Runtime.Serialization.DataMember]
        [Required]
        [MaxLength(10, ErrorMessageResourceName = "ErrorMaxLength10", ErrorMessageResourceType = typeof(ManagementLocalization))]
        public string AccountExpensesSubsequentYear
        {
            get { return accountExpensesSubsequentYear; }
            set { Set(ref accountExpensesSubsequentYear, value); }
        }
        
        private string accountIncomePreviousYear;

        [System.Runtime.Serialization.DataMember]
        [Required]
        [MaxLength(10, ErrorMessageResourceName = "ErrorMaxLength10", ErrorMessageResourceType = typeof(ManagementLocalization))]
        public string AccountIncomePreviousYear
        {
            get { return accountIncomePreviousYear; }
            set { Set(ref accountIncomePreviousYear, value); }
        }
        
        private string accountIncomeSubsequentYear;

        [System.Runtime.Serialization.DataMember]
        [Required]
        [MaxLength(10, ErrorMessageResourceName = "ErrorMaxLength10", ErrorMessageResourceType = typeof(ManagementLocalization))]
        public string AccountIncomeSubsequentYear
        {
            get { return accountIncomeSubsequentYear; }
            set { Set(ref accountIncomeSubsequentYear, value); }
        }
        
        private Guid officeId;

        /// <summary>
        /// [Index] asks Entity Framework for a non-unique database index on this column, which
        /// speeds up lookups by office.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        [Index]
        public Guid OfficeId
        {
            get { return officeId; }
            set { Set(ref officeId, value); }
        }

        private Office office;

        /// <summary>
        /// Tied to OfficeId by the ForeignKey attribute and marked virtual so Entity Framework can
        /// lazy-load it. It has no DataMember, so it is not serialized.
        /// </summary>
        [ForeignKey("OfficeId")]
        public virtual Office Office
        {
            get { return office; }
            set { Set(ref office, value); }
        }

        private Guid transitoryPostingsTemplateId;

        [System.Runtime.Serialization.DataMember]
        [Index]
        public Guid TransitoryPostingsTemplateId
        {
            get { return transitoryPostingsTemplateId; }
            set { Set(ref transitoryPostingsTemplateId, value); }
        }

        private TransitoryPostingsTemplate transitoryPostingsTemplate;

        /// <summary>
        /// This navigation is not virtual, so Entity Framework cannot lazy-load it, and it must be
        /// included or loaded explicitly. It is also left out of the data contract.
        /// </summary>
        [ForeignKey("TransitoryPostingsTemplateId")]
        public TransitoryPostingsTemplate TransitoryPostingsTemplate
        {
            get { return transitoryPostingsTemplate; }
            set { Set(ref transitoryPostingsTemplate, value); }
        }
    }
}
