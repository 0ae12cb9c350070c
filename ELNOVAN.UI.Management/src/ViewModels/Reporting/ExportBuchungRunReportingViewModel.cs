/*
 * Shows the report for one ExportBuchungRun. The caller sets ExportBuchungRunId and FileName, and
 * Activated then replaces the menu with a single Close entry. It also builds a TypeReportSource
 * that carries both values as named report parameters.
 */
using System;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Extensions;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.Reports;
using Telerik.Reporting;

namespace ELNOVAN.UI.Management.ViewModels.Reporting
{
    public class ExportBuchungRunReportingViewModel : Common.ManagementViewModelBase
    {
        private ReportSource reportSource;
        private Guid exportBuchungRunId;
        private string fileName;

        public ExportBuchungRunReportingViewModel(ManagementViewModel managementViewModel) : base(managementViewModel)
        {
        }

        public ReportSource ReportSource
        {
            get { return this.reportSource; }
            set { this.Set(() => this.ReportSource, ref this.reportSource, value); }
        }

        public Guid ExportBuchungRunId
        {
            get { return exportBuchungRunId; }
            set { this.Set(ref this.exportBuchungRunId, value); }
        }

        public string FileName
        {
            get { return fileName; }
            set { this.Set(ref this.fileName, value); }
        }

        /// <summary>
        /// ExportBuchungRunId and FileName must be set before this runs; changing them afterwards
        /// does not rebuild the report source.
        /// </summary>
        public override void Activated()
        {
            base.Activated();

            ManagementViewModel.Menu.Clear();
            ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Close, new RelayCommand(p =>
            {
                // Close only switches the main view to the mandant overview list; it leaves
                // ReportSource and the stored run id as they are.
                ManagementViewModel.MainView = MainViewType.MandantOverviewList;
            })));

            SetReportSource();

        }


        private void SetReportSource()
        {
            TypeReportSource report = new TypeReportSource()
            {
                TypeName = "ELNOVAN.UI.Management.Reports.ExportBuchungRunReport, ELNOVAN.UI.Management",
            };
            report.Parameters.Clear();
            // The id is passed as a string in the default hyphenated Guid format under the
            // parameter name ExportBuchungRunId; FileName is passed as is, null included.
            report.Parameters.Add("ExportBuchungRunId", ExportBuchungRunId.ToString());
            report.Parameters.Add("FileName", FileName);

            ReportSource = report;

        }




    }

}
