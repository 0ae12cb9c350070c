/*
 * Holds a community's number, name and canton abbreviation as three strings, each marked as a data
 * member.
 */
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Betriebsdaten
{
    [DataContract]
    public class Community
    {
        [DataMember]
        public string CommunityNr { get; set; }

        [DataMember]
        public string CommunityName { get; set; }

        [DataMember]
        public string CantonAbbreviation { get; set; }
    }
}
