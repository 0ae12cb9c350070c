/*
 * Carries a canton's optional numeric code, abbreviation and name as a plain serializable data
 * contract.
 */
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Betriebsdaten
{
    [DataContract]
    public class Canton
    {
        [DataMember]
        public int? CantonCode { get; set; }
        [DataMember]
        public string CantonAbbreviation { get; set; }
        [DataMember]
        public string CantonName { get; set; }

    }
}
