namespace ELNOVAN.Common.Enums
{
    /// <summary>
    /// ID representing every app available
    /// </summary>
    public enum AppIdentification
    {
        /// <summary>
        /// The values identify each app and must stay stable.
        /// </summary>
        AppStart = 0,
        AppManagement = 1,
        AppCash = 2,
        AppBanking = 3,
        AppBetriebsdaten = 4,
        AppTaltanor = 5,
    }
}
