/*
 * Shows the TreuhandstelleAppsUsageInvoice report. Like the management overview view model,
 * activation resets no report manager fields. It only clears the shared menu and assigns a
 * parameterless TypeReportSource naming the report class.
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
    public class TreuhandstelleAppsUsageInvoiceReportingViewModel : Common.ManagementViewModelBase
    {
        private ReportSource reportSource;

        public TreuhandstelleAppsUsageInvoiceReportingViewModel(ManagementViewModel managementViewModel) : base(managementViewModel)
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
            ManagementViewModel.Menu.Clear();
            SetReportSource();
        }

        public override void Deactivated()
        {
            base.Deactivated();
        }

        private void SetReportSource()
        {
            // No parameters are added, so the report receives no values from this view model.
            TypeReportSource report = new TypeReportSource()
            {
                TypeName = "ELNOVAN.UI.Management.Reports.TreuhandstelleAppsUsageInvoiceReport, ELNOVAN.UI.Management",
            };

            ReportSource = report;

        }




    }

}
