namespace ELNOVAN.Common.Banking
{
    public enum KontoauszugImportStatus
    {
        /// <summary>
        /// None is first, so it is 0 and the default status.
        /// </summary>
        None,
        Successful,
        NoFileDownloaded,
        ImportNotSuccessful
    }
}
