/*
 * Binds one target view at construction and, when run, assigns it to the view model's MainView,
 * doing nothing if no view model was given.
 */
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Management.ViewModels;

namespace ELNOVAN.UI.Management.Commands
{
    /// <summary>
    /// Switches the administration main area to the given view.
    /// </summary>
    public class SwitchManagementViewCommand : BaseCommand
    {
        private readonly ManagementViewModel managementViewModel;
        private readonly MainViewType mainViewType;

        public SwitchManagementViewCommand(ManagementViewModel managementViewModel, MainViewType mainViewType)
        {
            this.managementViewModel = managementViewModel;
            this.mainViewType = mainViewType;
        }

        public override bool CanExecute(object parameter)
        {
            return managementViewModel != null;
        }

        public override void Execute(object parameter)
        {
            // Rechecks CanExecute, so a direct call with a null view model returns quietly instead
            // of throwing a NullReferenceException.
            if (CanExecute(parameter))
            {
                managementViewModel.MainView = mainViewType;
            }
        }
    }
}
