/*
 * Data contract for a cash flow entry, made up of a decimal index and a Fond string.
 */
using System;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.WinBiz
{
    [DataContract]
    public class WinBizCashflow
    {
        [DataMember]
        public decimal Index { get; set; }
        
        [DataMember]
        public string Fond { get; set; }
    }
}
