namespace ELNOVAN.Common
{
    public enum Role
    {
        /// <summary>
        /// Each level and function has its own power-of-two bit; only Agency holds two of them.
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
        // Agency ranks between the administrators and Owner: it holds the administrator's bit,
        // but an administrator's value does not contain Agency's, so administrators are not
        // offered Agency and select clients, which Agency does not.
        Agency = OfficeAdmin | OfficeProfiUser,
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
