/*
 * Shows the mandants overview report. Each activation hands the management view's mandant overview
 * list view model to MandantsOverviewReportManager and clears that manager's stored mandant and
 * office overview data. It then empties the menu and sets a TypeReportSource naming the report
 * class.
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
    public class MandantsOverviewReportingViewModel : Common.ManagementViewModelBase
    {
        private ReportSource reportSource;

        public MandantsOverviewReportingViewModel(ManagementViewModel managementViewModel) : base(managementViewModel)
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
            // These assignments happen before ReportSource is assigned, so the manager holds the
            // current list view model and no earlier overview data when the source changes.
            MandantsOverviewReportManager.MandantOverviewListViewModel = ManagementViewModel.MandantOverviewListViewModel;
            MandantsOverviewReportManager.MandantsOverview = null;
            MandantsOverviewReportManager.OfficesOverview = null;
            ManagementViewModel.Menu.Clear();
            SetReportSource();
        }

        public override void Deactivated()
        {
            // Deactivation leaves the manager fields as they are; they are only reset on the next
            // activation.
            base.Deactivated();
        }

        private void SetReportSource()
        {
            TypeReportSource report = new TypeReportSource()
            {
                TypeName = "ELNOVAN.UI.Management.Reports.MandantsOverviewReport, ELNOVAN.UI.Management",
            };

            ReportSource = report;

        }




    }

}
