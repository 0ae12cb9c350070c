/*
 * Records the outcome of importing one invoice: its error and warning messages, the index of the
 * file it came from, the invoice number and date, and a success flag. The constructor assigns
 * every value unchanged, including a null error list, and all values are serialized as data
 * contract members.
 */
using ELNOVAN.Common.Localization;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Taltanor
{
    [DataContract]
    public class TaltanorImportFakturaResult
    {
        public TaltanorImportFakturaResult(List<TaltanorImportError> taltanorImportErrors, int fileIndex, string fakturaNummer, DateTime fakturaDatum, bool successful)
        {
            TaltanorImportErrors = taltanorImportErrors;
            FileIndex = fileIndex;
            FakturaNummer = fakturaNummer;
            FakturaDatum = fakturaDatum;
            Successful = successful;
        }

        [DataMember]
        public List<TaltanorImportError> TaltanorImportErrors { get; set; }

        [DataMember]
        public int FileIndex { get; set; }

        [DataMember]
        public string FakturaNummer { get; set; }

        [DataMember]
        public DateTime FakturaDatum { get; set; }

        [DataMember]
        public bool Successful { get; set; }
    }
}
