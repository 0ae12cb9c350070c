namespace ELNOVAN.Common.Enums
{
    /// <summary>
    /// Types of files which can be downloaded from a <see cref="Hausbank"/>
    /// </summary>
    public enum HausbankDownloadFileType
    {
        /// <summary>
        /// None is 0 and means no file type.
        /// </summary>
        None = 0,
        /// <summary>
        /// The downloaded file type is a camt053
        /// </summary>
        Camt053 = 1,
        /// <summary>
        /// The downloaded file type is a mt940
        /// </summary>
        Mt940 = 2,

        // Names used by the banking screens
        NotSet = None,
        CAMT053 = Camt053,
        MT940 = Mt940
    }
}
