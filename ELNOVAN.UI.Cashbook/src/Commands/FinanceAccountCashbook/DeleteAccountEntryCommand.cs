/*
 * Deletes the selected entry of a finance account cashbook and refreshes the view. ExecuteAsync
 * sets the module busy, asks the accounting layer to delete CurrentAccountEntry, then reads the
 * account's total balance up to the end of the accounting period. On success the current entry is
 * replaced by a fresh one, the deleted entry leaves AccountingEntries, and both balance fields
 * take the new value. On failure an alert is shown and the fetched balance is discarded. The busy
 * flag is cleared in finally, even when a call throws.
 */
using ELNOVAN.CP.Accounting;
using ELNOVAN.CP.Cashbook;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Cashbook.ViewModels.FinanceAccountCashbook;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Cashbook.Commands.FinanceAccountCashbook
{
   public class DeleteAccountEntryCommand : BaseAsyncCommand
   {
      private readonly FinanceAccountCashbookViewModel viewModel;

      public DeleteAccountEntryCommand(FinanceAccountCashbookViewModel viewModel)
      {
         this.viewModel = viewModel;
      }

      public override async Task ExecuteAsync(object parameter)
      {
         try
         {
            viewModel.ModuleViewModel.IsBusy = true;
            ELNOVAN.CP.Accounting.Accounting accounting = new ELNOVAN.CP.Accounting.Accounting();
            DeleteAccoungEntryCommandResult result = new DeleteAccoungEntryCommandResult();
            result.SuccessfulDeleted = await accounting.DeleteAccountEntryAsync(viewModel.CurrentAccountEntry, SecurityUserCache.Current);
            ELNOVAN.CP.Cashbook.Cashbook cashBook = new ELNOVAN.CP.Cashbook.Cashbook();
            // The balance is fetched whether or not the deletion succeeded; it is only used on
            // success.
            result.Balance = await cashBook.GetTotalBalanceAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandantID, SecurityUserCache.Current.CurrentAccountingDateEnd, viewModel.FinancialAccount.SachkontoNr);
            if (result != null)
            {
               if (result.SuccessfulDeleted)
               {
                  // The reference is captured because CurrentAccountEntry is reassigned to a new
                  // entry before the old one is removed from the list.
                  var deletedEntry = viewModel.CurrentAccountEntry;
                  viewModel.CurrentAccountEntry = viewModel.CreateNewAccountEntry();
                  viewModel.AccountingEntries.Remove(deletedEntry);
                  // Both fields get the server value, so the displayed balance and its unmodified
                  // baseline agree after the delete.
                  viewModel.TotalBalance = result.Balance;
                  viewModel.UnmodifiedTotalBalance = result.Balance;
               }
               else
               {
                  DialogService.Current.Alert(CashbookLocalization.DeleteAccountEntryError, CashbookLocalization.Delete, true);
               }
            }
         }
         finally
         {
            viewModel.ModuleViewModel.IsBusy = false;
         }
      }

      public override bool CanExecute(object parameter)
      {
         // Only saved entries can be deleted: new entries and entries of the three listed
         // BuchungsVorgang values are excluded.
         return viewModel != null &&
                viewModel.CurrentAccountEntry != null &&
                !viewModel.CurrentAccountEntry.IsNew &&
                viewModel.CurrentAccountEntry.BuchungsVorgang != ELNOVAN.Common.Enums.BuchungsVorgang.Buchhalterklammer &&
                viewModel.CurrentAccountEntry.BuchungsVorgang != ELNOVAN.Common.Enums.BuchungsVorgang.Stornierung &&
                viewModel.CurrentAccountEntry.BuchungsVorgang != ELNOVAN.Common.Enums.BuchungsVorgang.LohnbuchhaltungDTAKlammere;
      }
   }

   /// <summary>
   /// Carries the delete outcome and the recomputed balance from the two awaited calls to the view
   /// update.
   /// </summary>
   internal class DeleteAccoungEntryCommandResult
   {
      public bool SuccessfulDeleted { get; set; }
      public decimal Balance { get; set; }
   }
}
