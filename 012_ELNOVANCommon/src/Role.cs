namespace ELNOVAN.Common
{
    public enum Role
    {
        /// <summary>
        /// Values are distinct powers of two, so each role has its own bit.
        /// </summary>
        Mandant = 1,

        OfficeSimpleUser = 2,

        OfficeProfiUser = 4,

        OfficeAdmin = 8,

        SuperAdmin = 16
    }
}
