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

        SuperAdmin = 16,

        // Functions without an office level of their own
        Support = 32,
        ModuleSupport = 64,
        OrderMgt = 128,
        AgriProSetup = 256,
        TelefoneDepartment = 512,
        Advisor = 1024,

        // Names the modules use for the roles above
        Client = Mandant,
        FarmdataTwin = Mandant,
        SimpleUser = OfficeSimpleUser,
        REGULARUSER = OfficeSimpleUser,
        ProfiUser = OfficeProfiUser,
        Manager = OfficeProfiUser,
        Administrator = OfficeAdmin,
        Admin = OfficeAdmin,
        // Agency keeps to offices and users and never selects a client: it holds no bit of the
        // administrators, who select clients and import or export them.
        Agency = OfficeSimpleUser | OfficeProfiUser,
        TAM = OfficeAdmin,
        MandantAdministrator = OfficeAdmin,
        MANDANTADMINISTRATOR = OfficeAdmin,
        ADMIN_MGT = OfficeAdmin,
        USERADMINISTRATION = OfficeAdmin,
        BetriebsdatenAdministration = OfficeAdmin,
        FinanceAdministration = OfficeAdmin,
        Owner = SuperAdmin,
        GlobalAdmin = SuperAdmin,
    }
}
