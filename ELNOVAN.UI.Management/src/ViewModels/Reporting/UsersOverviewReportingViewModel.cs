/*
 * Shows the users overview report. Each activation gives UsersOverviewReportManager the management
 * view's users overview list view model and clears its stored users and offices overview data. It
 * then empties the menu and assigns a TypeReportSource naming the report class. Deactivation only
 * calls the base class and leaves the manager fields in place.
 */
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Extensions;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.Reports;
using Telerik.Reporting;

namespace ELNOVAN.UI.Management.ViewModels.Reporting
{
    public class UsersOverviewReportingViewModel : Common.ManagementViewModelBase
    {
        private ReportSource reportSource;

        public UsersOverviewReportingViewModel(ManagementViewModel managementViewModel) : base(managementViewModel)
        {
        }

        public ReportSource ReportSource
        {
            get { return this.reportSource; }
            set { this.Set(() => this.ReportSource, ref this.reportSource, value); }
        }

        public override void Activated()
        {
            base.Activated();
            // The order matters: these manager fields are set before ReportSource changes, so they
            // are in place when the new source is assigned.
            UsersOverviewReportManager.UsersOverviewListViewModel = ManagementViewModel.UsersOverviewListViewModel;
            UsersOverviewReportManager.UsersOverview = null;
            UsersOverviewReportManager.OfficesOverview = null;
            ManagementViewModel.Menu.Clear();
            SetReportSource();
        }

        public override void Deactivated()
        {
            base.Deactivated();
        }

        private void SetReportSource()
        {
            TypeReportSource report = new TypeReportSource()
            {
                TypeName = "ELNOVAN.UI.Management.Reports.UsersOverviewReport, ELNOVAN.UI.Management",
            };

            ReportSource = report;

        }




    }

}
