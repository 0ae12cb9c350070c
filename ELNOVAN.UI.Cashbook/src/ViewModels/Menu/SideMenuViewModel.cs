/*
 * Holds the cashbook side menu entries in one observable collection, created with the object and
 * exposed through a getter-only property, so views bound to it see items added or removed in
 * place.
 */
using System.Collections.ObjectModel;
using ELNOVAN.Common;
using ELNOVAN.UI.Cashbook.Model;

namespace ELNOVAN.UI.Cashbook.ViewModels.Menu
{
    public class SideMenuViewModel : BindableBase
    {
        #region Implementation of INPCBase

        public ObservableCollection<CashbookSideMenuItem> SideMenuItems
        {
            get
            {
                return sideMenuItems;
            }
        }

        #endregion

        #region Constructors

        public SideMenuViewModel()
        {
        }

        #endregion

        #region Lokal Fields

        private ObservableCollection<CashbookSideMenuItem> sideMenuItems =
            new ObservableCollection<CashbookSideMenuItem>();

        #endregion
    }
}
