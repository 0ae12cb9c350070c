/*
 * Shows the offices overview report. Each activation clears
 * OfficesOverviewReportManager.OfficesOverview, empties the shared menu and assigns a
 * TypeReportSource for the report class.
 */
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Extensions;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.Reports;
using Telerik.Reporting;

namespace ELNOVAN.UI.Management.ViewModels.Reporting
{
    public class OfficesOverviewReportingViewModel : Common.ManagementViewModelBase
    {
        private ReportSource reportSource;

        public OfficesOverviewReportingViewModel(ManagementViewModel managementViewModel) : base(managementViewModel)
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
            // The field is reset on every activation, so overview data from an earlier showing
            // does not stay in it when the new report source is assigned.
            OfficesOverviewReportManager.OfficesOverview = null;
            ManagementViewModel.Menu.Clear();
            SetReportSource();
        }

        public override void Deactivated()
        {
            base.Deactivated();
        }

        private void SetReportSource()
        {
            // The assembly-qualified name is only resolved at run time, so a wrong name is not
            // caught by the compiler.
            TypeReportSource report = new TypeReportSource()
            {
                TypeName = "ELNOVAN.UI.Management.Reports.OfficesOverviewReport, ELNOVAN.UI.Management",
            };

            ReportSource = report;

        }




    }

}
