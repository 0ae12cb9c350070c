/*
 * Opens the cashbook of the single account given at construction. ExecuteAsync first sets the view
 * type to None and continues only if CouldDeactivateLastView allows it. It then marks the view
 * model busy, loads four caches one after another, fetches the account's entries for the
 * accounting period and its total balance at period end, and refills the finance account view
 * model. After the busy flag is cleared, the view type switches to the finance account cashbook
 * and a fresh current entry is set. If deactivation is refused, the view type stays None.
 */
using ELNOVAN.Common;
using ELNOVAN.UI.Cashbook.ViewModels;
using ELNOVAN.UI.Cashbook.ViewModels.FinanceAccountCashbook;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Cashbook.Commands.FinanceAccountCashbook
{
   public class OpenFinanceAccountCommand : BaseAsyncCommand
   {
      private readonly CashbookViewModel viewModel;
      /// <summary>
      /// Fixed per instance; the side menu creates one command per account item.
      /// </summary>
      private readonly Sachkonto sachkonto;

      public OpenFinanceAccountCommand(CashbookViewModel viewModel, Sachkonto sachkonto)
      {
         this.viewModel = viewModel;
         this.sachkonto = sachkonto;
      }

      public override bool CanExecute(object parameter)
      {
         return viewModel != null;
      }

      public override async Task ExecuteAsync(object parameter)
      {
         // Set before the check, so a refused deactivation leaves no view selected.
         this.viewModel.CashbookViewType = CashbookViewType.None;
         if (viewModel.CouldDeactivateLastView)
         {
            viewModel.IsBusy = true;
            try
            {

            // The four cache loads are awaited in sequence, before the entries are fetched.
            await CacheHelper.LoadAllActiveNominalAccountsAsync();
            await CacheHelper.LoadAllActiveCostUnitsAsync();
            await CacheHelper.LoadAllActiveVatCodesAsync();
            await CacheHelper.LoadAllActiveBookingTemplatesAsync();

            ELNOVAN.CP.Cashbook.Cashbook cashBook = new ELNOVAN.CP.Cashbook.Cashbook();
            OpenFinanceAccountCommandResult result = new OpenFinanceAccountCommandResult();
            result.AccountEntries = await Task.Run(() => cashBook.GetAccountEntries(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandantID, SecurityUserCache.Current.CurrentAccountingDateBegin, SecurityUserCache.Current.CurrentAccountingDateEnd, this.sachkonto.SachkontoNr));
            // Task.Run with an async delegate unwraps the inner task, so the awaited value is the
            // decimal balance at the end of the accounting period.
            result.Balance = await Task.Run(() => cashBook.GetTotalBalanceAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandantID, SecurityUserCache.Current.CurrentAccountingDateEnd, this.sachkonto.SachkontoNr));
            viewModel.FinanceAccountCashbookViewModel.FinancialAccount = this.sachkonto;
            viewModel.FinanceAccountCashbookViewModel.TotalBalance = result.Balance;
            // Both fields start equal to the fetched balance.
            viewModel.FinanceAccountCashbookViewModel.UnmodifiedTotalBalance = result.Balance;

            // The collection is cleared and refilled in place rather than replaced.
            viewModel.FinanceAccountCashbookViewModel.AccountingEntries.Clear();

            if (result.AccountEntries.Count > 0)
            {
               result.AccountEntries.ForEach(a =>
               {
                  this.viewModel.FinanceAccountCashbookViewModel.AccountingEntries.Add(a);
               });
            }

            // Runs once the entries and both balance fields are set.
            await viewModel.FinanceAccountCashbookViewModel.CalculateBalanceAsync();

            }
            finally
            {
               viewModel.IsBusy = false;
            }
            // These steps follow the finally block, so when anything above throws they are skipped
            // and the view type stays None.
            viewModel.CashbookViewType = CashbookViewType.FinanceAccountCashbook;
            viewModel.FinanceAccountCashbookViewModel.CurrentAccountEntry = viewModel.FinanceAccountCashbookViewModel.CreateNewAccountEntry();
            // Set right after the new current entry is assigned.
            viewModel.FinanceAccountCashbookViewModel.IgnoreUpdatingCurrentAccountEntryOnce = true;
         }
      }
   }

   internal class OpenFinanceAccountCommandResult
   {
      public List<Buchung> AccountEntries { get; set; }
      public decimal Balance { get; set; }
   }
}
