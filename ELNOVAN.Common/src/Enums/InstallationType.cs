namespace ELNOVAN.Common.Enums
{
    /// <summary>
    /// Kind of installation: at an office (Treuhandstelle) or at the VLFiles host.
    /// </summary>
    public enum InstallationType
    {
        Office,
        VLFiles
    }
}
