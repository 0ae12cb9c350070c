/*
 * Defines a side menu entry that stores its target view type and builds its own
 * OpenSideMenuCommand as its Action, passing itself so the command can mark it selected.
 */
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Taltanor.Commands;
using ELNOVAN.UI.Taltanor.ViewModels;

namespace ELNOVAN.UI.Taltanor.Model
{
    public class TaltanorSideMenuItem : SideMenuItemBase
    {
        private TaltanorViewType taltanorViewType;

        public TaltanorSideMenuItem(TaltanorViewModel taltanorViewModel, string name, TaltanorViewType taltanorViewType, System.Windows.Input.ICommand additionalAction = null)
            : base(name, false)
        {
            TaltanorViewType = taltanorViewType;
            // The command receives the constructor's view type as a copy. Later changes to the
            // TaltanorViewType property do not change which view the command opens.
            Action = new OpenSideMenuCommand(taltanorViewModel, this, taltanorViewType, additionalAction);
        }

        public TaltanorViewType TaltanorViewType
        {
            get { return taltanorViewType; }
            set { Set(() => TaltanorViewType, ref taltanorViewType, value); }
        }
    }
}
