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
        LicenseTaltanorFakturaImport = 3,

        // The names are the keys of the user settings, so each value has one name only.
        DataManagement = 4,
        Reports = 5,
    }
}
