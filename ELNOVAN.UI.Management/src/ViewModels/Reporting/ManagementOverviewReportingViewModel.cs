/*
 * Shows the management overview report. Activation clears the shared menu, leaving the report view
 * with no menu entries of its own, and assigns a parameterless TypeReportSource naming the report
 * class. Deactivation only forwards to the base class.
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
    public class ManagementOverviewReportingViewModel : Common.ManagementViewModelBase
    {
        private ReportSource reportSource;

        public ManagementOverviewReportingViewModel(ManagementViewModel managementViewModel) : base(managementViewModel)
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
            // The menu is cleared before the report source is set, so no entries from the previous
            // view remain while the report is shown.
            ManagementViewModel.Menu.Clear();
            SetReportSource();
        }

        public override void Deactivated()
        {
            base.Deactivated();
        }

        private void SetReportSource()
        {
            // The assembly-qualified type name is resolved only at run time; a wrong name is not
            // caught by the compiler.
            TypeReportSource report = new TypeReportSource()
            {
                TypeName = "ELNOVAN.UI.Management.Reports.ManagementOverviewReport, ELNOVAN.UI.Management",
            };

            ReportSource = report;

        }




    }

}
