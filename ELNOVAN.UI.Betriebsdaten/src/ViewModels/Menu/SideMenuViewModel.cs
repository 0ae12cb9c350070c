/*
 * Keeps the side menu's items in one observable collection created with the view model and never
 * replaced, so bindings see later additions and removals.
 */
using System.Collections.ObjectModel;
using ELNOVAN.Common;
using ELNOVAN.UI.Betriebsdaten.Model;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.Menu
{
    public class SideMenuViewModel : BindableBase
    {
        private ObservableCollection<BetriebsdatenSideMenuItem> sideMenuItems = new ObservableCollection<BetriebsdatenSideMenuItem>();
        public ObservableCollection<BetriebsdatenSideMenuItem> SideMenuItems
        {
            get { return sideMenuItems; }
        }
    }
}
