using System;

namespace ELNOVAN.Datapool.Common
{
    /// <summary>
    /// Contains ERROR_CODE, ERROR_DESCRIPTION and SUCCEDED
    /// </summary>
    [Serializable]
    public class ReceiverResult
    {
        /// <summary>
        /// bool Succedded bool
        /// </summary>
        public ReceiverResult(bool succedded, int errorCode, string errorDescription)
        {
            // No check links the values, so a result can claim success and still carry a non-zero
            // error code.
            Succedded = succedded;
            ErrorCode = errorCode;
            ErrorDescription = errorDescription;
        }

        /// <summary>
        /// Standard constructor for serialization and deserialization
        /// </summary>
        public ReceiverResult()
        {

        }

        /// <summary>
        /// Gets and sets the Succedded
        /// </summary>
        public bool Succedded
        {
            // Public setters and the parameterless constructor let serializers rebuild the object
            // from its properties.
            set;
            get;
        }
        
        /// <summary>
        /// Gets and sets the ERROR_CODE
        /// </summary>
        public int ErrorCode
        {
            set;
            get;
        }

        /// <summary>
        /// Gets and sets the ERROR_DESCRIPTION
        /// </summary>
        public string ErrorDescription
        {
            set;
            get;
        }
    }
}
