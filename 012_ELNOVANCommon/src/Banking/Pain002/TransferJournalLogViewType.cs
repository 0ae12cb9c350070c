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
        PartialAccepted = 4
    }
}
