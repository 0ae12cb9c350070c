/*
 * Data contract for a cost unit: account number, a decimal State and a description.
 */
using System.Runtime.Serialization;

namespace ELNOVAN.Common.WinBiz
{
    [DataContract]
    public class WinBizCostUnit
    {
        [DataMember]
        public string AccountNumber { get; set; }

        [DataMember]
        public decimal State { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
