/*
 * Data contract reporting an inventory write: a Successful flag and the WebApiResult of the write.
 */
using ELNOVAN.Common.DataPool;

namespace ELNOVAN.Common.WinBiz
{
    using System.Runtime.Serialization;

    [DataContract]
    public class WriteInventoriesResult
    {
        [DataMember]
        public bool Successful { get; set; }

        [DataMember]
        public WebApiResult WriteInventoryDataResult { get; set; }
    }
}
