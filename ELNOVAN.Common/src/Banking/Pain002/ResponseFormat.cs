namespace ELNOVAN.Common.Banking.Pain002
{
    /// <summary>
    /// Format of an bank response
    /// </summary>
    public enum ResponseFormat
    {
        /// <summary>
        /// Invalid is the default value, so a response whose format is never set is treated as
        /// invalid.
        /// </summary>
        Invalid,
        Pain002,
        Postfinance
    }
}
