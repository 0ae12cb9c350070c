/*
 * Builds the list of finance accounts offered when creating a new finance account cashbook.
 * BeforeExecute marks the cashbook view model busy and switches it to the create view.
 * ExecuteAsync fetches every financial account of the current mandant on the background worker.
 * ExecuteAsyncCompleted clears the busy flag and refills AllFinanceAccounts with the fetched
 * accounts whose AccountText is not yet a sub item of the finance accounts side menu entry, sorted
 * by SachkontoNr.
 */
using ELNOVAN.Common;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Cashbook.Model;
using ELNOVAN.UI.Cashbook.ViewModels;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ELNOVAN.UI.Cashbook.Commands.FinanceAccountCashbook
{
   public class CreateNewFinanceAccountCommand : BaseBackgroundWorkerCommand
   {
      private readonly CashbookViewModel viewModel;

      public CreateNewFinanceAccountCommand(CashbookViewModel viewModel)
      {
         this.viewModel = viewModel;
      }

      public override Boolean CanExecute(Object parameter)
      {
         // The nested view model is required because the completion step writes into its
         // AllFinanceAccounts.
         return viewModel != null && viewModel.CreateNewFinanceAccountViewModel != null;
      }

      public override void BeforeExecute(Object parameter)
      {
         this.viewModel.IsBusy = true;
         this.viewModel.CashbookViewType = CashbookViewType.CreateNewFinanceAccount;
      }

      public override void ExecuteAsync(Object parameter, DoWorkEventArgs eventArgs)
      {
         ELNOVAN.CP.Cashbook.Cashbook cashbook = new ELNOVAN.CP.Cashbook.Cashbook();
         // Unlike the side menu load, all finance accounts are listed, used or not.
         eventArgs.Result = cashbook.GetFinancialAccounts(SecurityUserCache.Current.CurrentMandantID, SecurityUserCache.Current.CurrentAccountingDateBegin, showOnlyUsedAccounts: false);
      }

      public override void ExecuteAsyncCompleted(Object parameter, RunWorkerCompletedEventArgs e)
      {
         this.viewModel.IsBusy = false;

         // Cleared before the result is checked, so a failed or non-list result leaves the
         // selection empty rather than stale.
         this.viewModel.CreateNewFinanceAccountViewModel.AllFinanceAccounts.Clear();

         // Reading Result when Error is set would rethrow the worker's exception, so the error
         // case is turned into null instead.
         List<Sachkonto> list = e.Error == null ? e.Result as List<Sachkonto> : null;
         if (list != null)
         {
            // The side menu entry is found by its localized display name; if it is missing or has
            // no sub items, nothing is offered.
            CashbookSideMenuItem financeAccountMenuItem = this.viewModel.SideMenuViewModel.SideMenuItems.ToList().Find(c => c.Name == CashbookLocalization.FinanceAccounts);
            if (financeAccountMenuItem != null && financeAccountMenuItem.SubItems != null)
            {
               // Matching is by AccountText, not number: with fetched accounts 1020 "Bank" and
               // 1000 "Kasse" and a menu already showing "Kasse", only 1020 is added.
               list.Where(s => !financeAccountMenuItem.SubItems.Any(sub => sub.Name == s.AccountText)).OrderBy(s => s.SachkontoNr).ToList().ForEach(s =>
               {
                  this.viewModel.CreateNewFinanceAccountViewModel.AllFinanceAccounts.Add(s);
               });
            }
         }
      }
   }
}
