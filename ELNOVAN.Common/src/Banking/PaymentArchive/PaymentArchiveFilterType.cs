namespace ELNOVAN.Common.Banking.PaymentArchive
{
    /// <summary>
    /// Type of the filter in the payment archive
    /// </summary>
    public enum PaymentArchiveFilterType
    {
        /// <summary>
        /// No filter set; this is the default value.
        /// </summary>
        None,
        /// <summary>
        /// When a date range is set for the filter
        /// </summary>
        DateRange,
        /// <summary>
        /// When a payment stack is set for the filter
        /// </summary>
        PaymentStack,
        /// <summary>
        /// When a book entry / list of book entry is set for the filter
        /// </summary>
        BookEntries,
        /// <summary>
        /// When a receiver is set for the filter
        /// </summary>
        Receiver,

        // Names used by the payment archive screen
        Interval = DateRange,
        Stack = PaymentStack,
        BookingState = BookEntries
    }
}
