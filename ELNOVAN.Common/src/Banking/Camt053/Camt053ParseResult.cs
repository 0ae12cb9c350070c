namespace ELNOVAN.Common.Banking.Camt053
{
    public enum Camt053ParseResult
    {
        /// <summary>
        /// Unknown is first, so it is 0 and the default result.
        /// </summary>
        Unknown,
        Ok,
        InvalidFile,
        NoTransactions,

        // Names used by the bank statement import
        NotCamt053 = InvalidFile,
        NoEntries = NoTransactions
    }
}
