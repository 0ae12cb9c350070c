/*
 * Stores one export run as a logically deletable record keyed by ExportBuchungRunId, with the
 * Mandant it belongs to, the time of the export and the booking-date bounds FromDate and ToDate.
 * Each property writes its field through the inherited Set with a lambda naming the property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Management
{
    /// <summary>
    /// One export of bookings of a Mandant: when it ran and the booking dates it covered. The
    /// exported bookings point at it through ExportBuchungRunId.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    public class ExportBuchungRun : DeleteableBusinessObject
    {
        private Guid exportBuchungRunId;
        private Guid mandantId;
        private DateTime exportBuchungDate;
        private DateTime fromDate;
        private DateTime toDate;

        /// <summary>
        /// A new run gets its key here, so the key exists before the run is saved and bookings can
        /// be linked to it; a loader that assigns ExportBuchungRunId afterwards replaces this
        /// value.
        /// </summary>
        public ExportBuchungRun()
        {
            ExportBuchungRunId = Guid.NewGuid();
        }

        [Key]
        [DataMember]
        public Guid ExportBuchungRunId
        {
            get { return exportBuchungRunId; }
            set { Set(() => ExportBuchungRunId, ref exportBuchungRunId, value); }
        }

        [DataMember]
        public Guid MandantId
        {
            get { return mandantId; }
            set { Set(() => MandantId, ref mandantId, value); }
        }

        [DataMember]
        public DateTime ExportBuchungDate
        {
            get { return exportBuchungDate; }
            set { Set(() => ExportBuchungDate, ref exportBuchungDate, value); }
        }

        [DataMember]
        public DateTime FromDate
        {
            get { return fromDate; }
            set { Set(() => FromDate, ref fromDate, value); }
        }

        [DataMember]
        public DateTime ToDate
        {
            get { return toDate; }
            set { Set(() => ToDate, ref toDate, value); }
        }
    }
}
