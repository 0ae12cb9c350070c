/*
 * Abstract base for view models that need the owning ManagementViewModel. Subclasses pass it to
 * the constructor, which stores it through the property so the assignment goes through the
 * inherited Set helper.
 */
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Management.ViewModels.Common
{
    /// <summary>
    /// Basisklasse des Management-Fensters
    /// </summary>
    public abstract class ManagementViewModelBase : BaseViewModel
    {
        #region Fields

        private ManagementViewModel managementViewModel;

        #endregion Fields

        #region Constructors

        public ManagementViewModelBase( ManagementViewModel managementViewModel )
        {
            this.ManagementViewModel = managementViewModel;
        }

        #endregion Constructors

        #region Properties

        public ManagementViewModel ManagementViewModel
        {
            get { return this.managementViewModel; }
            // The setter is private and only the constructor calls it, so the reference stays
            // fixed for the instance's lifetime.
            private set { this.Set( ref this.managementViewModel, value, false, "ManagementViewModel" ); }
        }

        #endregion Properties
    }
}
