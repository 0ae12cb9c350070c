using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using ELNOVAN.Common.Banking.DTA;
using ELNOVAN.Common.Banking.EZAG;
using ELNOVAN.Common.Enums;

namespace ELNOVAN.Common.Banking
{
    /// <summary>
    /// Class for an error message when transferring to the bank
    /// </summary>
    [DataContract]
    public class ZahlungUebermittlungError
    {
        /// <summary>
        /// Error message
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
        /// <summary>
        /// standard constructor
        /// </summary>
        /// <param name="errorMessage">Errormessage</param>
        public ZahlungUebermittlungError(string errorMessage)
        {
            // The message is kept as given, and null is not rejected.
            ErrorMessage = errorMessage;
        }
    }
}
