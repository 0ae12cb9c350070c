/*
 * Shows the mandants without client user overview report. Activation clears the shared menu, which
 * leaves this view with no menu entries. It then hands the viewer a type-based report source that
 * names the report class.
 */
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.ViewModels.Common;
using Telerik.Reporting;

namespace ELNOVAN.UI.Management.ViewModels.Reporting
{
    /// <summary>
    /// Reporting view model
    /// </summary>
    public class MandantsWithoutClientUserOverviewReportingViewModel : ManagementViewModelBase
    {
        #region Private Fields

        private ReportSource reportSource;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="MandantsWithoutClientUserOverviewReportingViewModel"/> class.
        /// </summary>
        /// <param name="managementViewModel">Management view model</param>
        public MandantsWithoutClientUserOverviewReportingViewModel(ManagementViewModel managementViewModel) : base(managementViewModel)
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
            // Uses the Set overload that takes a property expression, so bound controls are told
            // when a new source is assigned.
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
            // The type is given as an assembly-qualified name string: the class name, then the
            // assembly name. Telerik resolves it by name when the report is built, so renaming or
            // moving the report class is not caught at compile time and must be changed here too.
            // Each activation builds a fresh source object.
            TypeReportSource typeReportSource = new TypeReportSource
            {
                TypeName = "ELNOVAN.UI.Management.Reports.MandantWithoutClientUserOverviewReport, ELNOVAN.UI.Management"
            };

            ReportSource = typeReportSource;
        }

        #endregion
    }
}
