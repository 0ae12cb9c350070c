/*
 * Summarizes a whole import: the per-invoice results plus an overall error message, a warning
 * message and a success flag. Every constructor parameter is optional, so a parameterless call
 * gives a successful result with a null result list and no messages.
 */
using ELNOVAN.Common.Localization;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Taltanor
{
    [DataContract]
    public class TaltanorImportGlobalResult
    {
        public TaltanorImportGlobalResult(List<TaltanorImportFakturaResult> taltanorImportFakturaResults = null, string errorMessage = null, string warningMessage = null, bool successful = true)
        {
            TaltanorImportFakturaResults = taltanorImportFakturaResults;
            ErrorMessage = errorMessage;
            WarningMessage = warningMessage;
            Successful = successful;
        }

        [DataMember]
        public List<TaltanorImportFakturaResult> TaltanorImportFakturaResults { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public string WarningMessage { get; set; }

        [DataMember]
        public bool Successful { get; set; }
    }
}
