/*
 * Shows the users without mandant overview report. On activation it prepares the report manager,
 * clears the shared menu so that this view has no menu entries, and hands the viewer a type-based
 * report source naming the report class.
 */
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.ViewModels.Common;
using Telerik.Reporting;

namespace ELNOVAN.UI.Management.ViewModels.Reporting
{
    /// <summary>
    /// Reporting view model
    /// </summary>
    public class UsersWithoutMandantOverviewReportingViewModel : ManagementViewModelBase
    {
        #region Private Fields

        private ReportSource reportSource;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="UsersWithoutMandantOverviewReportingViewModel"/> class.
        /// </summary>
        /// <param name="managementViewModel">Management view model</param>
        public UsersWithoutMandantOverviewReportingViewModel(ManagementViewModel managementViewModel) : base(managementViewModel)
        {
            
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets report source
        /// </summary>
        public ReportSource ReportSource
        {
            get => reportSource;
            set => Set(() => ReportSource, ref reportSource, value);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Activate
        /// </summary>
        public override void Activated()
        {
            base.Activated();

            // The report manager receives the users overview list from the shared
            // ManagementViewModel. Its two overview values are reset to null, so nothing from an
            // earlier activation carries over. This runs before SetReportSource, so the values are
            // in place when the new source is assigned.
            Reports.UsersOverviewReportManager.UsersOverviewListViewModel = ManagementViewModel.UsersOverviewListViewModel;
            Reports.UsersOverviewReportManager.UsersOverview = null;
            Reports.UsersOverviewReportManager.OfficesOverview = null;

            // Set menu
            ManagementViewModel.Menu.Clear();

            SetReportSource();
        }

        /// <summary>
        /// Deactivated
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();
        }

        #endregion

        #region Private Methods

        private void SetReportSource()
        {
            // The assembly-qualified type name string must match the report class and its assembly
            // exactly. It is only resolved at run time, so a renamed or moved report class fails
            // only when the report is shown.
            TypeReportSource typeReportSource = new TypeReportSource
            {
                TypeName = "ELNOVAN.UI.Management.Reports.UsersWithoutMandantOverviewReport, ELNOVAN.UI.Management"
            };

            ReportSource = typeReportSource;
        }

        #endregion
    }
}
