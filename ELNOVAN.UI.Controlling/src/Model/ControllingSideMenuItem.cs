using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Controlling.Commands.Menu;
using ELNOVAN.UI.Controlling.ViewModels;

namespace ELNOVAN.UI.Controlling.Model
{
    /// <summary>
    /// An entry of the module's side menu. Selecting it runs an OpenSideMenuCommand, which switches
    /// the module to the entry's view type.
    /// </summary>
    public class ControllingSideMenuItem : SideMenuItemBase
    {
        public ControllingSideMenuItem(ControllingViewModel controllingViewModel, string name, ControllingViewType controllingViewType)
            : base(name, false)
        {
            Action = new OpenSideMenuCommand(controllingViewModel, this, controllingViewType);
        }
    }
}
