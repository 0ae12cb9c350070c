/*
 * Data contract reporting a data pool transfer: an overall Successful flag plus one WebApiResult
 * for each part sent. Successful is a separate field, and nothing here derives it from the parts.
 */
using ELNOVAN.Common.DataPool;

namespace ELNOVAN.Common.WinBiz
{
    using System.Runtime.Serialization;

    [DataContract]
    public class WinBizDataPoolResult
    {
        [DataMember]
        public bool Successful { get; set; }

        [DataMember]
        public WebApiResult OperationalDataResult { get; set; }

        [DataMember]
        public WebApiResult JournalResult { get; set; }

        [DataMember]
        public WebApiResult CostJournalResult { get; set; }

        [DataMember]
        public WebApiResult NominalAccountsResult { get; set; }

        [DataMember]
        public WebApiResult CostUnitsResult { get; set; }

        [DataMember]
        public WebApiResult FixedAssetsResult { get; set; }
    }
}
