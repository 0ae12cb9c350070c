namespace ELNOVAN.Common.Cashbook
{
    /// <summary>
    /// None comes first, so an uninitialized field defaults to it rather than to Saved.
    /// </summary>
    public enum AsyncBookingSavingState
    {
        None,
        Saved,
        Saving,
        Failed,

        // Name used by the controlling screens
        SavingFailed = Failed
    }
}
