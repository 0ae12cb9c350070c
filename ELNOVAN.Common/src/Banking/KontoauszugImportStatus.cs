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
        ImportNotSuccessful,

        // Name used by the bank statement import
        CouldNotImport = ImportNotSuccessful
    }
}
