/*
 * Data contract for a nominal account: account number, description, and three decimal codes,
 * State, NominalAccountClass and PlaClass.
 */
using System.Runtime.Serialization;

namespace ELNOVAN.Common.WinBiz
{
    [DataContract]
    public class WinBizNominalAccount
    {
        [DataMember]
        public string AccountNumber { get; set; }

        [DataMember]
        public decimal State { get; set; }

        [DataMember]
        public decimal NominalAccountClass { get; set; }

        [DataMember]
        public decimal PlaClass { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
