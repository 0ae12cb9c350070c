/*
 * Extends the partner-and-protocols data contract with one extra serializable string member,
 * Token, and inherits everything else unchanged.
 */
using System;
using System.Runtime.Serialization;
using ELNOVAN.Common.NovaPrivateService;

namespace ELNOVAN.Common.Banking.ClxNova
{
    [Serializable]
    [DataContract]
    public class ExtendedPartnerAndProtocolsDto : PartnerAndProtocolsDTO
    {
        [DataMember]
        public string Token { get; set; }
    }
}
