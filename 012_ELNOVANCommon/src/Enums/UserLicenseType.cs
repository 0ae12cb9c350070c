namespace ELNOVAN.Common.Enums
{
    public enum UserLicenseType
    {
        /// <summary>
        /// The values identify licences and must stay stable.
        /// </summary>
        LicenseCash = 0,
        LicenseEBanking = 1,
        LicenseEInventar = 2,
        LicenseTaltanorFakturaImport = 3
    }
}
