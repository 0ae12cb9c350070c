/*
 * Data contract returned when receiving transactions finishes. It bundles a success flag, the
 * statement run record, the files of that run and the import status.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Banking.ClxNova
{
    [DataContract]
    public class FinishedReceivingTransactionsResult
    {
        [DataMember]
        public bool Result { get; set; }

        [DataMember]
        public KontoauszugDurchlauf KontoauszugDurchlauf { get; set; }

        /// <summary>
        /// Starts as an empty list, so callers can add files without a null check; deserialization
        /// may still replace it.
        /// </summary>
        [DataMember]
        public List<KontoauszugDurchlaufFile> KontoauszugDurchlaufFiles { get; set; } = new List<KontoauszugDurchlaufFile>();

        [DataMember]
        public KontoauszugImportStatus ImportStatus { get; set; }
    }
}
