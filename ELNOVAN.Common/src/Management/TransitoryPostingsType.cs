namespace ELNOVAN.Common.Management
{
    /// <summary>
    /// Type of a entry in the list of active transitory postings
    /// </summary>
    public enum TransitoryPostingsType
    {
        /// <summary>
        /// None is the default value.
        /// </summary>
        None,
        ExpensesPreviousYear,
        ExpensesSubsequentYear,
        IncomePreviousYear,
        IncomeSubsequentYear,

        // Names used by the booking conversion for the values above
        AssetYearBefore = ExpensesPreviousYear,
        LiabilityYearBefore = IncomePreviousYear,
        AssetYearAfter = ExpensesSubsequentYear,
        LiabilityYearAfter = IncomeSubsequentYear,
    }
}
