/*
 * Holds one record that pairs an IId and a Bic with a name, a protocol, an authentication method
 * and an IsAllowed flag, keyed by a Guid. The constructor assigns a fresh Guid key. Every property
 * is a DataMember, so all seven travel through data-contract serialization. Each setter routes
 * through the inherited Set and passes the property name as a string literal.
 */
namespace ELNOVAN.Common.Banking
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;

    /// <summary>
    /// IsReference makes the serializer write a shared instance once and refer back to it on later
    /// uses, which also allows cyclic object graphs.
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable()]
    public class AllowedBankTransmission : DeleteableBusinessObject
    {
        private System.Guid allowedBankTransmissionId;

        private string iId;

        private string bic;

        private string name;

        private string protocol;

        private string authMethod;

        private bool isAllowed;

        public AllowedBankTransmission()
        {
            // New objects get a non-empty key before they are saved. DataContractSerializer does
            // not run constructors when it deserializes, so a deserialized object takes its key
            // from the data instead.
            this.AllowedBankTransmissionId = System.Guid.NewGuid();
        }
        /// <summary>
        /// AllowedBankTransmissionId
        /// </summary>
        [DataMember]
        [Key]
        public System.Guid AllowedBankTransmissionId
        {
            get { return this.allowedBankTransmissionId; }
            // The name passed to Set is a plain string, so the compiler does not check it;
            // renaming the property means editing this literal by hand, and the same holds for
            // every setter below.
            set { this.Set(ref this.allowedBankTransmissionId, value, false, "AllowedBankTransmissionId"); }
        }
        /// <summary>
        /// IId
        /// </summary>
        [DataMember]
        public string IId
        {
            get { return this.iId; }
            set { this.Set(ref this.iId, value, false, "IId"); }
        }
        /// <summary>
        /// Bic
        /// </summary>
        [DataMember]
        public string Bic
        {
            get { return this.bic; }
            set { this.Set(ref this.bic, value, false, "Bic"); }
        }
        /// <summary>
        /// Name
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return this.name; }
            set { this.Set(ref this.name, value, false, "Name"); }
        }
        /// <summary>
        /// Protocol
        /// </summary>
        [DataMember]
        public string Protocol
        {
            get { return this.protocol; }
            set { this.Set(ref this.protocol, value, false, "Protocol"); }
        }
        /// <summary>
        /// AuthMethod
        /// </summary>
        [DataMember]
        public string AuthMethod
        {
            get { return this.authMethod; }
            set { this.Set(ref this.authMethod, value, false, "AuthMethod"); }
        }
        /// <summary>
        /// IsAllowed
        /// </summary>
        [DataMember]
        public bool IsAllowed
        {
            get { return this.isAllowed; }
            set { this.Set(ref this.isAllowed, value, false, "IsAllowed"); }
        }
    }
}
