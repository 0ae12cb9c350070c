using System;
using System.Runtime.Serialization;
using ELNOVAN.Common.NovaPrivateService;

namespace ELNOVAN.Common.Banking.ClxNova
{
    [DataContract]
    public class TransmissionResultDto
    {
        /// <summary>
        /// Id used to query status of current job from WebsystemTransmission
        /// </summary>
        [DataMember]
        public Guid JobId { get; set; }

        /// <summary>
        /// Cotaining batch guid when successfully
        /// </summary>
        [DataMember]
        public Guid BatchId { get; set; }

        /// <summary>
        /// Job has started successfully on the server 
        /// </summary>
        [DataMember]
        public bool HasSuccessfullyStarted { get; set; }

        /// <summary>
        /// Data contract for the result of starting a transmission job; JobId is used for later
        /// status queries.
        /// </summary>
        [DataMember]
        public SessionTypeDTO FileType { get; set; }

        [DataMember]
        public string Token { get; set; }

        /// <summary>
        /// The exception when is thrown as soon as the job starts
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
    }

}
