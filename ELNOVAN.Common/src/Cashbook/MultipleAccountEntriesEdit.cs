/*
 * Carries a bulk edit of bookings between client and service: the caller fills
 * AccoungEntriesToEdit and sets the Is...Checked flag beside each value it wants applied. The
 * outcome comes back as MultipleAccountEntriesEditResult, which splits the bookings into edited
 * and failed ones. Both classes are data contracts, so only members marked DataMember travel.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ELNOVAN.Common.Cashbook
{
    /// <summary>
    /// Changes to make on several bookings at once: each value is applied only where its flag is
    /// set.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MultipleAccountEntriesEdit
    {
        /// <summary>
        /// The list starts empty so a caller can add bookings at once; a data contract deserializer
        /// does not run this constructor, so on the receiving side the list is what the message
        /// held.
        /// </summary>
        public MultipleAccountEntriesEdit()
        {
            AccoungEntriesToEdit = new List<Buchung>();
        }

        [DataMember]
        public bool IsAccountChecked { get; set; }

        [DataMember]
        public bool IsContraAccountChecked { get; set; }

        [DataMember]
        public bool IsCostUnitChecked { get; set; }

        [DataMember]
        public bool IsVatCodeChecked { get; set; }

        [DataMember]
        public bool IsTransistoryBookingChecked { get; set; }

        [DataMember]
        public Sachkonto Account { get; set; }

        [DataMember]
        public Sachkonto ContraAccount { get; set; }

        [DataMember]
        public Kostenkonto CostUnit { get; set; }

        [DataMember]
        public Mehrwertsteuer VatCode { get; set; }

        [DataMember]
        public decimal VatRounding { get; set; }

        /// <summary>
        /// The three transitory amounts are nullable, so any year can be left without an amount;
        /// they go with IsTransistoryBookingChecked.
        /// </summary>
        [DataMember]
        public decimal? TransistoryBookingYearBefore { get; set; }

        [DataMember]
        public decimal? TransistoryBookingCurrentYear { get; set; }

        [DataMember]
        public decimal? TransistoryBookingYearAfter { get; set; }

        [DataMember]
        public List<Buchung> AccoungEntriesToEdit { get; set; }
    }

    /// <summary>
    /// The bookings that were changed and those that could not be.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MultipleAccountEntriesEditResult
    {
        /// <summary>
        /// Both lists start empty, so a result with no bookings in either list is still complete.
        /// </summary>
        public MultipleAccountEntriesEditResult()
        {
            SuccessfullyEditedAccountEntries = new List<Buchung>();
            FailedToEditAccountEntries = new List<Buchung>();
        }

        [DataMember]
        public List<Buchung> SuccessfullyEditedAccountEntries { get; set; }

        [DataMember]
        public List<Buchung> FailedToEditAccountEntries { get; set; }
    }
}
