/*
 * View model with no members of its own; it only hands the ManagementViewModel to the base class,
 * which keeps it.
 */
using ELNOVAN.Common;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Common;

namespace ELNOVAN.UI.Management.ViewModels.Mandants
{
    public class NoMandantViewModel : ManagementViewModelBase
    {
        public NoMandantViewModel( ManagementViewModel managementViewModel )
            : base( managementViewModel )
        {
        }
    }
}
