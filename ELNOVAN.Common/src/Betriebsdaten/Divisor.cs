/*
 * Holds one divisor record for a Mandant and a year: a cost account given by type and number,
 * integer codes for kind, type and text, an optional decimal value and the number of decimals it
 * is shown with. Every property writes through the inherited Set helper instead of assigning its
 * field directly. Scalar properties are data-contract members and travel with the object. The
 * Mandant navigation object stays out of the contract and is reached through MandantID.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.Localization;

namespace ELNOVAN.Common.Betriebsdaten
{
    /// <summary>
    /// IsReference = true makes the DataContractSerializer write each instance once and refer back
    /// to it, so a divisor reached twice in one graph is still a single object after
    /// deserialization.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class Divisor : DeleteableBusinessObject
    {
        public Divisor() : base()
        {
            // The key is created with the object, so it exists before saving.
            // DataContractSerializer skips constructors, so deserialized divisors keep their
            // serialized key and decimals instead of these defaults.
            this.DivisorID = Guid.NewGuid();
            // Two decimals by default, which is also the largest count that
            // DivisorListItem.ConvertValueToFormattedString renders.
            this.Decimals = 2;            
        }

        #region Database Primary Key & Foreign Keys

        private Guid divisorID;
        /// <summary>
        /// Database PrimaryKey
        /// </summary>
        [Key]
        [DataMember()]
        public Guid DivisorID
        {
            get { return this.divisorID; }
            set { this.Set(() => this.DivisorID, ref this.divisorID, value); }
        }

        private Guid mandantID;
        /// <summary>
        /// Index asks the Entity Framework mapping for a database index on this column, which
        /// speeds queries filtered by Mandant.
        /// </summary>
        [Index()]
        [DataMember()]
        public Guid MandantID
        {
            get { return this.mandantID; }
            set { this.Set(() => this.MandantID, ref this.mandantID, value); }
        }

        #endregion

        private int jahr;
        [DataMember()]
        public int Jahr
        {
            get { return this.jahr; }
            set { this.Set(() => this.Jahr, ref this.jahr, value); }
        }

        private int kostenkontoType;
        [DataMember()]
        public int KostenkontoType
        {
            get { return this.kostenkontoType; }
            set { this.Set(() => this.KostenkontoType, ref this.kostenkontoType, value); }
        }

        private string kostenkontoNr;
        /// <summary>
        /// Validation rejects more than 10 characters with the localized text stored under
        /// ErrorMaxLength10. Null passes, because StringLength checks only length.
        /// </summary>
        [StringLength(10, ErrorMessageResourceType = typeof(BetriebsdatenLocalization), ErrorMessageResourceName = "ErrorMaxLength10")]
        [DataMember()]
        public string KostenkontoNr
        {
            get { return this.kostenkontoNr; }
            set { this.Set(() => this.KostenkontoNr, ref this.kostenkontoNr, value); }
        }

        private int art;
        [DataMember()]
        public int Art
        {
            get { return this.art; }
            set { this.Set(() => this.Art, ref this.art, value); }
        }

        private int type;
        [DataMember()]
        public int Type
        {
            get { return this.type; }
            set { this.Set(() => this.Type, ref this.type, value); }
        }

        private decimal? value;
        [DataMember()]
        public decimal? Value
        {
            get { return this.value; }
            set { this.Set(() => this.Value, ref this.value, value); }
        }

        private int text;
        [DataMember()]
        public int Text
        {
            get { return this.text; }
            set { this.Set(() => this.Text, ref this.text, value); }
        }

        private int decimals;
        [DataMember()]
        public int Decimals
        {
            get { return this.decimals; }
            set { this.Set(() => this.Decimals, ref this.decimals, value); }
        }

        /// <summary>
        /// Without DataMember the Mandant object is not serialized. Virtual lets an Entity
        /// Framework proxy override it for lazy loading.
        /// </summary>
        private Mandant mandant;
        public virtual Mandant Mandant
        {
            get { return this.mandant; }
            set { this.Set(() => this.Mandant, ref this.mandant, value); }
        }

        /// <summary>
        /// How a divisor built from the land use acts on its cost unit.
        /// </summary>
        public enum ModificationType
        {
            /// <summary>
            /// Members get the implicit values 0 and 1, so reordering or inserting members changes
            /// the number behind each name. The same holds for DatasourceEnum.
            /// </summary>
            Override,
            Multiply
        }

        /// <summary>
        /// Where the value of a divisor built from the land use comes from.
        /// </summary>
        public enum DatasourceEnum
        {
            BodennutzungBerechnung,
            BodennutzungDurchHA
        }
    }
}
