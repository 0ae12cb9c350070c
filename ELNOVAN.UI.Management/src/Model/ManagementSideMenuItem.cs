using System.Windows.Input;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Management.Commands.Menu;
using ELNOVAN.UI.Management.ViewModels;

namespace ELNOVAN.UI.Management.Model
{
    /// <summary>
    /// Side-menu entry of the administration area: selecting it switches to its MainViewType, or
    /// runs the extra command when one is given.
    /// </summary>
    public class ManagementSideMenuItem : SideMenuItemBase
    {
        private MainViewType mainViewType;

        public ManagementSideMenuItem(ManagementViewModel managementViewModel, string name, MainViewType mainViewType, ICommand additionalCommand = null)
            : base(name, false)
        {
            MainViewType = mainViewType;
            Action = new OpenSideMenuCommand(managementViewModel, this, mainViewType, additionalCommand);
        }

        public MainViewType MainViewType
        {
            get { return mainViewType; }
            set { Set(() => MainViewType, ref mainViewType, value); }
        }
    }
}
