/*
 * Holds one import message and whether it is only a warning; isWarningOnly defaults to false, so a
 * message counts as an error unless stated otherwise.
 */
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Taltanor
{
    [DataContract]
    public class TaltanorImportError
    {
        public TaltanorImportError(string errorMessage, bool isWarningOnly = false)
        {
            ErrorMessage = errorMessage;
            IsWarningOnly = isWarningOnly;
        }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public bool IsWarningOnly { get; set; }
    }
}
