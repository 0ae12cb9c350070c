/*
 * Holds a per-office template that maps account-number ranges to the accounts used for transitory
 * postings, with four fallback accounts for expenses and income of the previous and subsequent
 * year. GetAccount does the lookup: it takes the first assignment whose range contains the given
 * account number and picks one of that assignment's four accounts by posting type, or the matching
 * default when no range contains the number. Every property write goes through the inherited Set
 * helper with the property's name. The two collection setters copy their input into a new List
 * rather than keeping the caller's instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Runtime.Serialization;
using ELNOVAN.Common.Localization;


namespace ELNOVAN.Common.Management
{
    /// <summary>
    /// IsReference = true makes the data contract serializer keep object identity, so an instance
    /// reached through several references is written once and referenced elsewhere instead of being
    /// duplicated.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class TransitoryPostingsTemplate: DeleteableBusinessObject
    {
        #region Fields

        /// <summary>
        /// Primary key; the constructor fills it with a new Guid, so an unsaved template already
        /// has a key.
        /// </summary>
        private Guid transitoryPostingsTemplateId;

        private string name;

        private Guid officeId;

        private Office office;

        private bool isDefault;

        private string defaultAccountExpensesPreviousYear;

        private string defaultAccountExpensesSubsequentYear;

        private string defaultAccountIncomePreviousYear;

        private string defaultAccountIncomeSubsequentYear;

        /// <summary>
        /// Range rows searched in list order by GetAccount. This is never null after construction,
        /// because the setter throws on null before anything is stored.
        /// </summary>
        private IList<TransitoryPostingsAccountAssignment> transitoryPostingsAccountAssingments;

        /// <summary>
        /// Not a DataMember, so this list is left out when the template goes through the data
        /// contract serializer.
        /// </summary>
        private IList<Mandant> mandants;

        #endregion

        #region Constructor

        public TransitoryPostingsTemplate()
        {
            TransitoryPostingsTemplateId = Guid.NewGuid();
            // The setter copies this ObservableCollection into a new List, so the stored
            // collection is a plain List, not the instance created here.
            TransitoryPostingsAccountAssingments = new ObservableCollection<TransitoryPostingsAccountAssignment>();
            Mandants = new ObservableCollection<Mandant>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the transitoryPostingsTemplateId.
        /// </summary>
        [Key]
        [DataMember]
        public Guid TransitoryPostingsTemplateId
        {
            get
            {
                return this.transitoryPostingsTemplateId;
            }

            set
            {
                this.Set(ref this.transitoryPostingsTemplateId, value, false, "TransitoryPostingsTemplateId");
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [DataMember]
        [MaxLength(100, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength100")]
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.Set(ref this.name, value, false, "Name");
            }
        }

        /// <summary>
        /// Indexed foreign key column behind the Office navigation property.
        /// </summary>
        [DataMember]
        [Index]
        public Guid OfficeId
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

        [ForeignKey("OfficeId")]
        public virtual Office Office
        {
            get
            {
                return this.office;
            }

            set
            {
                this.Set(ref this.office, value, false, "Office");
            }
        }

        [DataMember]
        public bool IsDefault
        {
            get
            {
                return this.isDefault;
            }

            set
            {
                this.Set(ref this.isDefault, value, false, "IsDefault");
            }
        }

        /// <summary>
        /// Each of the four default accounts is an account number kept as a string of at most 10
        /// characters. GetAccount returns it unchanged when no range matches, including when it is
        /// null.
        /// </summary>
        [DataMember]
        [MaxLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        public string DefaultAccountExpensesPreviousYear
        {
            get { return this.defaultAccountExpensesPreviousYear; }
            set
            {
                this.Set(ref this.defaultAccountExpensesPreviousYear, value, false, "DefaultAccountExpensesPreviousYear");
                }
        }

        [DataMember]
        [MaxLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        public string DefaultAccountExpensesSubsequentYear
        {
            get { return this.defaultAccountExpensesSubsequentYear; }
            set
            {
                this.Set(ref this.defaultAccountExpensesSubsequentYear, value, false, "DefaultAccountExpensesSubsequentYear");
            }
        }

        [DataMember]
        [MaxLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        public string DefaultAccountIncomePreviousYear
        {
            get { return this.defaultAccountIncomePreviousYear; }
            set
            {
                this.Set(ref this.defaultAccountIncomePreviousYear, value, false, "DefaultAccountIncomePreviousYear");
            }
        }

        [DataMember]
        [MaxLength(10, ErrorMessageResourceType = typeof(ManagementLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        public string DefaultAccountIncomeSubsequentYear
        {
            get { return this.defaultAccountIncomeSubsequentYear; }
            set
            {
                this.Set(ref this.defaultAccountIncomeSubsequentYear, value, false, "DefaultAccountIncomeSubsequentYear");
            }
        }

        [DataMember]
        public IList<TransitoryPostingsAccountAssignment> TransitoryPostingsAccountAssingments
        {
            get
            {
                return transitoryPostingsAccountAssingments;
            }
            set
            {
                // new List<T>(value) copies the items, so later changes to the caller's collection
                // are not seen here, and a null value throws ArgumentNullException before Set
                // runs.
                this.Set(ref this.transitoryPostingsAccountAssingments, new List<TransitoryPostingsAccountAssignment>(value), false, "TransitoryPostingsAccountAssingments");
            }

        }

        /// <summary>
        /// One to many relation to Mandant
        /// 
        /// <p> 
        /// Als Mandanten-Partner zuzuordnenden Mandanten halten.
        /// </p>
        /// </summary>
        public IList<Mandant> Mandants
        {
            get
            {
                return mandants;
            }
            set
            {
                // As with the assignment list, the items are copied into a new List, and null
                // throws before the field changes.
                this.Set(ref this.mandants, new List<Mandant>(value), false, "Mandants");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resolves the target account for a source account number and posting type, first from the
        /// range assignments and otherwise from this template's defaults. The result can be null.
        /// </summary>
        public string GetAccount(int kontoNr, TransitoryPostingsType type)
        {
            // Stays null if type matches none of the four cases, or if the chosen account field is
            // unset.
            string account = null;

            // Both bounds are inclusive, and the first matching row in list order wins when ranges
            // overlap. For example, with a row From 4000 To 4999, a kontoNr of 4000, 4500 or 4999
            // matches it, while 5000 falls through to the defaults.
            var assignment = TransitoryPostingsAccountAssingments.FirstOrDefault(t => t.FromAccount <= kontoNr && kontoNr <= t.ToAccount);
            // No range covers kontoNr, so the template-level default for the requested type is
            // used.
            if (assignment == null)
            {
                // nothing assigned use default anyway
                switch (type)
                {
                    case TransitoryPostingsType.ExpensesPreviousYear: account = DefaultAccountExpensesPreviousYear; break;
                    case TransitoryPostingsType.ExpensesSubsequentYear: account = DefaultAccountExpensesSubsequentYear; break;
                    case TransitoryPostingsType.IncomePreviousYear: account = DefaultAccountIncomePreviousYear; break;
                    case TransitoryPostingsType.IncomeSubsequentYear: account = DefaultAccountIncomeSubsequentYear; break;
                }
            }
            else
            {
                // use assigned accounts
                switch (type)
                {
                    // A matching assignment is used even if its account for this type is null; the
                    // code does not fall back to the default in that case.
                    case TransitoryPostingsType.ExpensesPreviousYear: account = assignment.AccountExpensesPreviousYear; break;
                    case TransitoryPostingsType.ExpensesSubsequentYear: account = assignment.AccountExpensesSubsequentYear; break;
                    case TransitoryPostingsType.IncomePreviousYear: account = assignment.AccountIncomePreviousYear; break;
                    case TransitoryPostingsType.IncomeSubsequentYear: account = assignment.AccountIncomeSubsequentYear; break;
                }

            }
            return account;
        }
        #endregion
    }
}
