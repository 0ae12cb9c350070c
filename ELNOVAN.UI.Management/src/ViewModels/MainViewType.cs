/*
 * Names each main screen of the management view: overview, create and edit views for mandants,
 * users, user groups, user alarms, offices and transitory postings, and several reporting views.
 * None is the first member, so it is the default value 0.
 */
namespace ELNOVAN.UI.Management.ViewModels
{
    public enum MainViewType
    {
        None,
        MandantOverviewList,
        NoMandantFoundView,
        CreateMandantView,
        EditMandantView,
        UsersOverviewList,
        CreateUserView,
        EditUserView,
        EditPasswordView,
        UserGroupsOverview,
        CreateUserGroup,
        EditUserGroup,
        UserAlarmsOverview,
        CreateUserAlarm,
        EditUserAlarm,
        OfficesOverviewList,
        CreateOfficeView,
        EditOfficeView,
        TransitoryPostingsOverview,
        TransitoryPostingsNew,
        TransitoryPostingsEdit,
        OfficesOverviewReporting,
        UsersOverviewReporting,
        MandantsOverviewReporting,
        AppsUsagesReporting,
        TreuhandstelleAppsUsageInvoiceReporting,
        ManagementOverviewReporting,
        ExportBuchungRunReporting
    }
}
