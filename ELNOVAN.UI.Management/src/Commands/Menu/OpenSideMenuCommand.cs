/*
 * Selects a side-menu entry and switches the management view. When the view type is not None, the
 * item is marked selected and its name is recorded as the current action in the security user
 * cache. Then either the optional extra command runs with the same parameter, or, if there is
 * none, the management view model's MainView is set to the view type.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Management.ViewModels;
using System.Windows.Input;

namespace ELNOVAN.UI.Management.Commands.Menu
{
    public class OpenSideMenuCommand : BaseCommand
    {
		#region // FIELDS

		private ManagementViewModel managementViewModel;
        private SideMenuItemBase item;
        private MainViewType viewType;
        /// <summary>
        /// Optional. When set, it runs in place of the MainView switch, and it runs even when the
        /// view type is None.
        /// </summary>
        private ICommand additionalCommand;

        #endregion

        public OpenSideMenuCommand(ManagementViewModel managementViewModel, SideMenuItemBase item, MainViewType viewType, ICommand additionalCommand = null)
        {
            this.managementViewModel = managementViewModel;
            this.item = item;
            this.viewType = viewType;
            this.additionalCommand = additionalCommand;
        }

        public override bool CanExecute(object parameter)
        {
            return item != null && managementViewModel != null;
        }

        public override void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                if (viewType != MainViewType.None)
                {
                    item.IsSelected = true;
                    ELNOVAN.UI.Common.Cache.SecurityUserCache.Current.CurrentActionName = item.Name;
                }
                if (additionalCommand == null)
                {
                    if (viewType != MainViewType.None)
                    {
                        managementViewModel.MainView = viewType;
                    }
                }
                else
                {
                    additionalCommand.Execute(parameter);
                }
            }
        }
    }
}
