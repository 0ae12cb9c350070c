/*
 * Data contract for the operational data of a WinBizDataPoolEntity, with every member held as int.
 * Members that are never set serialize as 0, so 0 cannot be told apart from a missing value.
 */
using System.Runtime.Serialization;

namespace ELNOVAN.Common.WinBiz
{
    [DataContract]
    public class WinBizOperationalData
    {
        [DataMember]
        public int Language { get; set; }

        [DataMember]
        public int Canton { get; set; }

        [DataMember]
        public int LegalForm { get; set; }

        [DataMember]
        public int OwnershipType { get; set; }

        [DataMember]
        public int RentalValue { get; set; }

        [DataMember]
        public int Coefficient { get; set; }

        [DataMember]
        public int ResidenceDeduction { get; set; }

        [DataMember]
        public int OfficeNumber { get; set; }
    }
}
