/*
 * Holds one Grundstueck record of a Mandant for a business year: a name and a Gemeinde, nullable
 * integer codes for Kanton and Vertragsart, and nullable decimal amounts for total area, tax
 * value, usable area and rent. The constructor assigns a fresh key, and every setter goes through
 * the inherited Set helper. All properties except the Mandant navigation object are data-contract
 * members, so only MandantID links a serialized record to its Mandant.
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
    /// IsReference = true lets a record that appears several times in one serialized graph come
    /// back as a single shared object.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class Grundstueck : DeleteableBusinessObject
    {
        public Grundstueck() : base()
        {
            // Assigned on construction so the key is known before saving. DataContractSerializer
            // does not call this constructor, so a deserialized record keeps its serialized key.
            this.GrundstueckID = Guid.NewGuid();
        }

        #region primaryKey

        private Guid grundstueckID;
        [Key]
        [DataMember()]
        public Guid GrundstueckID
        {
            get { return this.grundstueckID; }
            set { this.Set(() => this.GrundstueckID, ref this.grundstueckID, value); }
        }

        #endregion

        #region foreignKeys

        private Guid mandantID;
        /// <summary>
        /// Names the Mandant navigation property as the one this column backs, so renaming that
        /// property requires changing this string.
        /// </summary>
        [ForeignKey("Mandant")]
        [DataMember()]
        public Guid MandantID
        {
            get { return this.mandantID; }
            set { this.Set(() => this.MandantID, ref this.mandantID, value); }
        }

        #endregion

        private int geschaeftsJahr;
        [DataMember()]
        public int GeschaeftsJahr
        {
            get { return this.geschaeftsJahr; }
            set { this.Set(() => this.GeschaeftsJahr, ref this.geschaeftsJahr, value); }
        }

        private string grundstueckName;
        /// <summary>
        /// Validation rejects names over 50 characters with the message stored under
        /// ErrorMaxLength50, and null is accepted; Gemeinde below follows the same rule.
        /// </summary>
        [StringLength(50, ErrorMessageResourceType = typeof(BetriebsdatenLocalization), ErrorMessageResourceName = "ErrorMaxLength50")]
        [DataMember()]
        public string GrundstueckName
        {
            get { return this.grundstueckName; }
            set { this.Set(() => this.GrundstueckName, ref this.grundstueckName, value); }
        }

        private string gemeinde;
        [StringLength(50, ErrorMessageResourceType = typeof(BetriebsdatenLocalization), ErrorMessageResourceName = "ErrorMaxLength50")]
        [DataMember()]
        public string Gemeinde
        {
            get { return this.gemeinde; }
            set { this.Set(() => this.Gemeinde, ref this.gemeinde, value); }
        }

        /// <summary>
        /// Nullable, so null stands for no Kanton chosen rather than for any code value.
        /// Vertragsart below follows the same rule.
        /// </summary>
        private int? kanton;
        [DataMember()]
        public int? Kanton
        {
            get { return this.kanton; }
            set { this.Set(() => this.Kanton, ref this.kanton, value); }
        }

        private int? vertragsart;
        [DataMember()]
        public int? Vertragsart
        {
            get { return this.vertragsart; }
            set { this.Set(() => this.Vertragsart, ref this.vertragsart, value); }
        }

        /// <summary>
        /// The four decimal amounts are nullable and carry no range attributes, so validation here
        /// accepts null, zero and negative values.
        /// </summary>
        private decimal? gesamtFlaeche;
        [DataMember()]
        public decimal? GesamtFlaeche
        {
            get { return this.gesamtFlaeche; }
            set { this.Set(() => this.GesamtFlaeche, ref this.gesamtFlaeche, value); }
        }

        private decimal? steuerWert;
        [DataMember()]
        public decimal? SteuerWert
        {
            get { return this.steuerWert; }
            set { this.Set(() => this.SteuerWert, ref this.steuerWert, value); }
        }

        private decimal? nutzflaeche;
        /// <summary>
        /// DataMember sets no Name, so the contract member is named Nutzfläche with the umlaut, not
        /// after the nutzflaeche field.
        /// </summary>
        [DataMember()]
        public decimal? Nutzfläche
        {
            get { return this.nutzflaeche; }
            set { this.Set(() => this.Nutzfläche, ref this.nutzflaeche, value); }
        }

        private decimal? pachtZins;
        [DataMember()]
        public decimal? PachtZins
        {
            get { return this.pachtZins; }
            set { this.Set(() => this.PachtZins, ref this.pachtZins, value); }
        }

        private Mandant mandant;
        /// <summary>
        /// Virtual and without DataMember, so it is left out of serialization and can be loaded
        /// lazily by an Entity Framework proxy.
        /// </summary>
        public virtual Mandant Mandant
        {
            get { return this.mandant; }
            set { this.Set(() => this.Mandant, ref this.mandant, value); }
        }
    }
}
