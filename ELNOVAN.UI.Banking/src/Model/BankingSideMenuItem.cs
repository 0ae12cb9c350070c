/*
 * A side menu entry for the banking area. It records which banking view it stands for and creates
 * its own OpenSideMenuCommand as its Action. The command receives the banking view model, the item
 * itself, the view type and an optional extra command, which may be null.
 */
using System.Windows.Input;

using ELNOVAN.UI.Banking.Commands.Menu;
using ELNOVAN.UI.Banking.ViewModels;
using ELNOVAN.UI.Common.Base;

namespace ELNOVAN.UI.Banking.Model
{
    public class BankingSideMenuItem : SideMenuItemBase
    {
        private BankingViewType bankingViewType;

        public BankingSideMenuItem(BankingViewModel bankingViewModel, string name, BankingViewType bankingViewType, ICommand additionalAction = null) : base(name, true)
        {
            BankingViewType = bankingViewType;
            Action = new OpenSideMenuCommand(bankingViewModel, this, bankingViewType, additionalAction);
        }

        public BankingViewType BankingViewType
        {
            get => bankingViewType;
            set => Set(() => BankingViewType, ref bankingViewType, value);
        }
    }
}
