/*
 * Rebuilds the sub items of the finance accounts side menu entry and opens the first one.
 * ExecuteAsync fetches the used accounts on the thread pool, finds the menu entry by its localized
 * name and replaces its sub items with one item per account, sorted by SachkontoNr, each bound to
 * its own OpenFinanceAccountCommand. A create-new item is appended last. After the busy flag is
 * cleared, the first sub item's action runs and the entry is expanded.
 */
using ELNOVAN.Common;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Cashbook.Model;
using ELNOVAN.UI.Cashbook.ViewModels;
using ELNOVAN.UI.Cashbook.ViewModels.FinanceAccountCashbook;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Cashbook.Commands.FinanceAccountCashbook
{
   public class LoadFinanceAccountsCommand : BaseAsyncCommand
   {
      private readonly CashbookViewModel viewModel;

      public LoadFinanceAccountsCommand(CashbookViewModel viewModel)
      {
         this.viewModel = viewModel;
      }

      public override bool CanExecute(object parameter)
      {
         return viewModel != null;
      }

      public override async Task ExecuteAsync(object parameter)
      {
         this.viewModel.IsBusy = true;
         // Declared outside the try block because it is used after the finally block.
         CashbookSideMenuItem financeAccountMenuItem;
         try
         {

         ELNOVAN.CP.Cashbook.Cashbook cashbook = new ELNOVAN.CP.Cashbook.Cashbook();
         // Only the accounts in use are listed in the menu.
         var list = await Task.Run(() => cashbook.GetFinancialAccounts(SecurityUserCache.Current.CurrentMandantID, SecurityUserCache.Current.CurrentAccountingDateBegin, showOnlyUsedAccounts: true));
         financeAccountMenuItem = this.viewModel.SideMenuViewModel.SideMenuItems.ToList().Find(c => c.Name == CashbookLocalization.FinanceAccounts);
         if (financeAccountMenuItem == null)
         {
            // Returning here clears the busy flag in the finally block.
            return;
         }

         // Clearing first keeps repeated loads from duplicating menu items.
         financeAccountMenuItem.SubItems.Clear();

         if (list != null)
         {
            // Accounts 1020 and 1000 give the sub items 1000, 1020 and then the create-new item.
            list.OrderBy(s => s.SachkontoNr).ToList().ForEach(s =>
            {
               financeAccountMenuItem.SubItems.Add(
                  new FinanceAccountCashbookSideMenuItem(this.viewModel,
                                                                              s.AccountText,
                                                                              CashbookViewType.FinanceAccountCashbook,
                                                                              s,
                                                                              new OpenFinanceAccountCommand(this.viewModel, s)));
            });
         }

         // Appended after the accounts, so the list always has at least this item once the entry
         // was found.
         financeAccountMenuItem.SubItems.Add(CashbookSideMenuItem.CreateNewFinanceAccountMenuItem(viewModel));

         }
         finally
         {
            // Clear the flag before opening the first sub item, whose command manages it itself.
            viewModel.IsBusy = false;
         }

         if (financeAccountMenuItem.SubItems != null && financeAccountMenuItem.SubItems.Count > 0)
         {
            // The first item is the lowest-numbered account, or the create-new item when no used
            // account was returned.
            financeAccountMenuItem.SubItems[0].Action.Execute(null);
            financeAccountMenuItem.IsExpanded = true;
         }

        }
    }
}
