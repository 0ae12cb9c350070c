/*
 * Data contract pairing a city with an int zip code, so leading zeros are not kept.
 */
using System.Runtime.Serialization;

namespace ELNOVAN.Common
{
    [DataContract]
    public class ZipCodeCity
    {
        [DataMember]
        public int ZipCode { get; set; }
        [DataMember]
        public string City { get; set; }
    }
}
