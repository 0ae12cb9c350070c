namespace ELNOVAN.Common.Banking.PaymentArchive
{
    /// <summary>
    /// Represents the state of the booking of payment archive entry
    /// </summary>
    public enum BookingEntryState
    {
        /// <summary>
        /// No state
        /// </summary>
        None,
        /// <summary>
        /// Booking is not created (active) and there is no archive booking
        /// </summary>
        NotCreatedBookingData,
        /// <summary>
        /// There is a booking but the data belongs to an archive
        /// </summary>
        NotUpdatedBookingData,
        /// <summary>
        /// There is a booking which is updated correctly (booking and archive are the same)
        /// </summary>
        UpdatedBookingData
    }
}
