/*
 * Lists farm company types, which the data contract attributes serialize by member name. Values 1
 * to 11 match the From2019 members of CompanyTypesResponseCompanyType by number and name, so a
 * numeric cast maps them; for example, 3 is Milchkuehe in both. Casting a value from that enum's
 * Until2019 range, 12 to 22, gives a value with no member here. Unknown is 0, the default.
 */
using System;

namespace ELNOVAN.Common.Betriebsdaten
{
    [Serializable]
    [System.Runtime.Serialization.DataContract]
    public enum CompanyType
    {
        [System.Runtime.Serialization.EnumMember] Unknown = 0,
        [System.Runtime.Serialization.EnumMember] Ackerbau = 1,
        [System.Runtime.Serialization.EnumMember] Spezialkulturen = 2,
        [System.Runtime.Serialization.EnumMember] Milchkuehe = 3,
        [System.Runtime.Serialization.EnumMember] Mutterkuehe = 4,
        [System.Runtime.Serialization.EnumMember] RindviehGemischt = 5,
        [System.Runtime.Serialization.EnumMember] PferdeSchafeZiegen = 6,
        [System.Runtime.Serialization.EnumMember] Veredlung = 7,
        [System.Runtime.Serialization.EnumMember] KombiniertMilchkueheAckerbau = 8,
        [System.Runtime.Serialization.EnumMember] KombiniertMutterkuehe = 9,
        [System.Runtime.Serialization.EnumMember] KombiniertVeredlung = 10,
        [System.Runtime.Serialization.EnumMember] KombiniertAndere = 11
    }
}
