namespace ELNOVAN.Common.Banking.Pain002
{
    /// <summary>
    /// The explicit values let stored or transmitted numbers keep their meaning if members are
    /// reordered.
    /// </summary>
    public enum TransferJournalLogViewType
    {
        None = 0,
        SuccessfulWithLog = 1,
        SuccessfulWithoutLog = 2,
        Unsuccessful = 3,
        PartialAccepted = 4,

        /// <summary>
        /// Verdicts on a bank response: all orders accepted, some rejected, all rejected; a
        /// consolidated (PostFinance) protocol without errors; no response at all.
        /// </summary>
        ValidOrders = 5,
        PartiallyValidProcessingErrorsAndOrders = 6,
        NotValidProcessingErrorsAndOrders = 7,
        Konsolidiert = 8,
        KeineAntwort = 9
    }
}
