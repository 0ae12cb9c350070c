/*
 * Holds the side menu entries in a collection created once and never replaced, so bindings to it
 * stay valid while ControllingViewModel refills it.
 */
using System.Collections.ObjectModel;
using ELNOVAN.Common;
using ELNOVAN.UI.Controlling.Model;
using log4net;

namespace ELNOVAN.UI.Controlling.ViewModels.Menu
{
  public class SideMenuViewModel : BindableBase
  {
    public ObservableCollection<ControllingSideMenuItem> SideMenuItems { get; } =
               new ObservableCollection<ControllingSideMenuItem>();

    public SideMenuViewModel()
    {
    }
  }
}
