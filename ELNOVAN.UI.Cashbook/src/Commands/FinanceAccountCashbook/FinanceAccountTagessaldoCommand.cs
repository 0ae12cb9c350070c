/*
 * Shows, in a dialog, the balance of the open finance account at the end of the booking day of the
 * selected entry. ExecuteAsync sets the module busy, and only when CurrentAccountEntry has a
 * Buchungsdatum does it fetch the balance, add the account description from AccountsCache and mark
 * the result successful. A successful result produces a formatted balance message; otherwise the
 * user is asked to select an entry. The busy flag is cleared in finally.
 */
using ELNOVAN.Common;
using System;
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
   public class FinanceAccountTagessaldoCommand : BaseAsyncCommand
   {
      private readonly FinanceAccountCashbookViewModel viewModel;


      public FinanceAccountTagessaldoCommand(FinanceAccountCashbookViewModel viewModel)
      {
         this.viewModel = viewModel;
      }

      public override bool CanExecute(object parameter)
      {
         // An entry without a booking date still passes here; ExecuteAsync handles it by showing
         // the second alert.
         return viewModel != null && viewModel.CurrentAccountEntry != null;
      }

      public override async Task ExecuteAsync(object parameter)
      {
         try
         {
            viewModel.ModuleViewModel.IsBusy = true;
            ELNOVAN.CP.Accounting.Accounting accounting = new ELNOVAN.CP.Accounting.Accounting();
            FinanceAccountTagessaldoCommandResult result = new FinanceAccountTagessaldoCommandResult();
            ELNOVAN.CP.Cashbook.Cashbook cashBook = new ELNOVAN.CP.Cashbook.Cashbook();

            // Without a date, Success stays false and only the hint dialog appears.
            if (viewModel.CurrentAccountEntry.Buchungsdatum != null)
            {
               result.TagessaldoDatum = viewModel.CurrentAccountEntry.Buchungsdatum.Value.Date;
               result.TagessaldoKonto = viewModel.FinancialAccount.SachkontoNr;
               // The cut-off is the last second of the booking day: a booking at 14:30 gives
               // 23:59:59 that same day, so every entry of that day counts and none of the next.
               result.Tagessaldo = await cashBook.GetTotalBalanceAsync(SecurityUserCache.Current,
                                              SecurityUserCache.Current.CurrentMandantID,
                                              result.TagessaldoDatum.AddDays(1).AddSeconds(-1),
                                              result.TagessaldoKonto);
               // The balance query above used the bare account number; only afterwards is
               // TagessaldoKonto turned into a display text, with the description appended when
               // the number is found in the cache.
               Sachkonto s = AccountsCache.AllActiveNominalAccounts.Find(a => a.KontoNr == result.TagessaldoKonto);
               result.TagessaldoKonto = result.TagessaldoKonto + (s != null ? " " + s.Description : string.Empty); 
               result.Success = true;
            }
            if (result != null)
            {
               if (result.Success)
               {
                  // The date is shown as dd.MM.yyyy and the balance with format n2, which uses the
                  // current culture's separators and two decimals.
                  DialogService.Current.Alert(
                     $"Der Tagessaldo am <b>{result.TagessaldoDatum:dd.MM.yyyy}</b><br />vom Konto <b>{result.TagessaldoKonto}</b><br />ist <b>{result.Tagessaldo:n2}</b> Fr.", CashbookLocalization.MenuTagessaldo, true);
               }
               else
               {
                  DialogService.Current.Alert("Bitte auf eine Buchung positionieren, damit das Tagesdatum bekannt wird.", CashbookLocalization.MenuTagessaldo, true);
               }
            }
         }
         finally
         {
            viewModel.ModuleViewModel.IsBusy = false;
         }
      }
   }

   /// <summary>
   /// Collects the values shown in the balance dialog; TagessaldoKonto ends up as number plus
   /// optional description.
   /// </summary>
   internal class FinanceAccountTagessaldoCommandResult
   {
      public Boolean Success { get; set; }

      public Decimal Tagessaldo { get; set; }

      public DateTime TagessaldoDatum { get; set; }

      public String TagessaldoKonto { get; set; }
   }
}
