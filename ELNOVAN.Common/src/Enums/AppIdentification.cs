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

        Controlling = 6,
        All = 7,
        UsagesReport = 8,

        // Names the modules and the usage statistics use for the apps above
        ADMINISTRATION = AppManagement,
        FINANCEMANAGEMENT = AppStart,
        BANKING = AppCash,
        ONLINEBANKING = AppBanking,
        ELNOVANBanking = AppBanking,
        BETRIEBSDATEN = AppBetriebsdaten,
        Betriebsdaten = AppBetriebsdaten,
        TALTANOR = AppTaltanor,
    }
}
