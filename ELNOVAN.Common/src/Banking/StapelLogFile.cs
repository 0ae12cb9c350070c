using System;
using System.Runtime.Serialization;
using ELNOVAN.Common.Management;

namespace ELNOVAN.Common.Banking
{
    /// <summary>
    /// object that represents a log file of Stapel
    /// </summary>
    [Serializable]
    [DataContract]
    public class StapelLogFile : DeleteableBusinessObject
    {
        private Guid stapelLogFileId;

        /// <summary>
        /// Id of the item
        /// </summary>
        [DataMember]
        public Guid StapelLogFileId
        {
            get { return stapelLogFileId; }
            set { Set(ref stapelLogFileId, value); }
        }

        /// <summary>
        /// The log content is stored as raw bytes, with no encoding assumed.
        /// </summary>
        private byte[] fileContents;

        /// <summary>
        /// content of the log file
        /// </summary>
        [DataMember]
        public byte[] FileContents
        {
            get { return fileContents; }
            set { Set(ref fileContents, value); }
        }

        private Guid stapelId;

        /// <summary>
        /// Id of the Stapel
        /// </summary>
        [DataMember]
        public Guid StapelId
        {
            get { return stapelId; }
            set { Set(ref stapelId, value); }
        }

        /// <summary>
        /// Stapel, MandantId and Mandant have no DataMember attribute. Over the data contract, only
        /// the id, the contents and StapelId are transferred.
        /// </summary>
        private Stapel stapel;

        /// <summary>
        /// property for eager loading
        /// </summary>
        public Stapel Stapel
        {
            get { return stapel; }
            set { Set(ref stapel, value); }
        }

        private Guid mandantId;

        /// <summary>
        /// Id of the Mandant
        /// </summary>
        public Guid MandantId
        {
            get { return mandantId; }
            set { Set(ref mandantId, value); }
        }

        private Mandant mandant;

        /// <summary>
        /// The Mandant of the log file
        /// </summary>
        public Mandant Mandant
        {
            get { return mandant; }
            set { Set(ref mandant, value); }
        }

        /// <summary>
        /// Each new log file gets its own id.
        /// </summary>
        public StapelLogFile()
        {
            StapelLogFileId = Guid.NewGuid();
        }
    }
}
