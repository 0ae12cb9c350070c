/*
 * Exposes one observable list of side menu items; the constructor adds nothing, so the list starts
 * empty and other code must fill it through the getter.
 */
using System.Collections.ObjectModel;
using ELNOVAN.Common;
using ELNOVAN.UI.Taltanor.Model;

namespace ELNOVAN.UI.Taltanor.ViewModels.Menu
{
    public class SideMenuViewModel : BindableBase
    {
        public ObservableCollection<TaltanorSideMenuItem> SideMenuItems
        {
            get { return sideMenuItems; }
        }
        private ObservableCollection<TaltanorSideMenuItem> sideMenuItems = new ObservableCollection<TaltanorSideMenuItem>();

        public SideMenuViewModel()
        {

        }
    }
}
