/*
 * Narrows a payment list to one booking state. The constructor passes the BookEntries filter type
 * to the base and fixes State, and GetMatchingList then picks payments by their booked and
 * booking-data flags.
 */
using System.Collections.Generic;
using System.Linq;

namespace ELNOVAN.Common.Banking.PaymentArchive
{
    /// <summary>
    /// Filter for booking entry state.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    [System.Serializable]
    public class BookEntriesFilter : PaymentArchiveFilterBase
    {
        public BookEntriesFilter(BookingEntryState state) : base(PaymentArchiveFilterType.BookEntries)
        {
            State = state;
        }

        [System.Runtime.Serialization.DataMember]
        public BookingEntryState State { get; private set; }

        public override List<IPayment> GetMatchingList(List<IPayment> zahlungList)
        {
            switch (State)
            {
                case BookingEntryState.NotCreatedBookingData:
                    {
                        // Needs both flags to be false, so these payments are a subset of the
                        // NotUpdatedBookingData result.
                        return zahlungList.Where(zahlung => !zahlung.IsBookedToBooking && !zahlung.IsBookingInformationCorrect).ToList();
                    }
                case BookingEntryState.NotUpdatedBookingData:
                    {
                        return zahlungList.Where(zahlung => !zahlung.IsBookedToBooking).ToList();
                    }
                case BookingEntryState.UpdatedBookingData:
                    {
                        return zahlungList.Where(zahlung => zahlung.IsBookedToBooking).ToList();
                    }
                // Any other state returns the input list itself, not a copy.
                default:
                    return zahlungList;
            }
        }
    }
}
