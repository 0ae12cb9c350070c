/*
 * Finishes adding the finance account selected in the create-account view. For most accounts a
 * confirmation dialog returns whether OK was pressed and an optional opening balance, and a
 * non-zero balance is saved as a balance booking built by CreateAccountBalanceAccountEntry. After
 * OK, a side-menu entry for the account is inserted under the finance accounts menu, and its
 * action is executed to open the account.
 */
using ELNOVAN.CP.Accounting;
using ELNOVAN.Common;
using ELNOVAN.Common.Helper;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Cashbook.Model;
using ELNOVAN.UI.Cashbook.ViewModels;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.DialogService.ConfirmNewFinanceAccountDialog;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Cashbook.Commands.FinanceAccountCashbook
{
  public class SelectNewFinanceAccountCommand : BaseAsyncCommand
  {
    #region Fields
    private readonly CashbookViewModel viewModel;
    /// <summary>
    /// Overwritten on each run, either by the dialog or by the fixed result for settlement
    /// accounts.
    /// </summary>
    private ConfirmNewFinanceAccountDialogResult dialogResult;
    #endregion

    #region Constructor
    public SelectNewFinanceAccountCommand(CashbookViewModel viewModel)
    {
      this.viewModel = viewModel;
    }
    #endregion
    #region Implementation of BaseAsyncCommand

    public override bool CanExecute(object parameter)
    {
      return viewModel != null && viewModel.CreateNewFinanceAccountViewModel != null && viewModel.CreateNewFinanceAccountViewModel.SelectedFinanceAccount != null;
    }

    /// <summary>
    /// Builds a balance booking dated at the start of the current accounting year, taken from the
    /// current mandant's financial year settings; the sign of the balance picks the side.
    /// </summary>
    public static Buchung CreateAccountBalanceAccountEntry(string sachKontoNr, decimal accountBalance)
    {
      Buchung newEntry = new Buchung()
      {
        MandantID = SecurityUserCache.Current.CurrentMandantID,
        Buchungsdatum = AccountingYear.GetCurrentAccountingDateStart(
                                SecurityUserCache.Current.CurrentYear,
                                SecurityUserCache.Current.CurrentMandant.StartFinancialYear,
                                SecurityUserCache.Current.CurrentMandant.DurationMonthsFirstFinancialYear),
        Buchungstext = CashbookLocalization.AccountBalance,
        Konto = sachKontoNr,
        Saldobuchung = true
      };

      // A negative balance goes to Haben as its absolute value and a positive one goes to Soll;
      // for example, -250 gives Haben 250 and 400 gives Soll 400. A balance of zero sets neither
      // side.
      if (accountBalance < 0)
      {
        newEntry.Haben = Math.Abs(accountBalance);
      }
      else if (accountBalance > 0)
      {
        newEntry.Soll = accountBalance;
      }

      return newEntry;
    }

    public override async Task ExecuteAsync(object parameter)
    {
      // Accounts 107/108/109 - no account balance confirm dialog for settlement accounts.
      if (viewModel.CreateNewFinanceAccountViewModel.SelectedFinanceAccount.SachkontoNr.StartsWith("107") ||
            viewModel.CreateNewFinanceAccountViewModel.SelectedFinanceAccount.SachkontoNr.StartsWith("108") ||
            viewModel.CreateNewFinanceAccountViewModel.SelectedFinanceAccount.SachkontoNr.StartsWith("109"))
      {
        // Account numbers are matched by prefix, so "1070" and "10899" both take this branch. With
        // a balance of 0 no booking is saved, but the account is still added.
        this.dialogResult = new ConfirmNewFinanceAccountDialogResult(true, 0); // Hard Coding the OK to TRUE and saldo to 0.
      }
      else //All Others then Settlement Accounts, Show The confirm Dialog.
      {
        this.dialogResult = DialogService.Current.ConfirmNewFinanceAccount(
                                      viewModel.CreateNewFinanceAccountViewModel.SelectedFinanceAccount.SachkontoNr,
                                      viewModel.CreateNewFinanceAccountViewModel.SelectedFinanceAccount.Description);
      }

      // A cancelled dialog, a missing balance or a balance of exactly 0 saves no booking.
      if (this.dialogResult != null && this.dialogResult.HasOkPressed && this.dialogResult.Saldo.HasValue && this.dialogResult.Saldo != 0)
      {
        Accounting accounting = new Accounting();
        await accounting.SaveAccountEntryAsync(CreateAccountBalanceAccountEntry(viewModel.CreateNewFinanceAccountViewModel.SelectedFinanceAccount.SachkontoNr, this.dialogResult.Saldo.Value), 
          SecurityUserCache.Current, false, false, false, false);
      }

      if (this.dialogResult != null && this.dialogResult.HasOkPressed)
      {
        viewModel.CashbookViewType = CashbookViewType.None;

        var switchCommand = new OpenFinanceAccountCommand(viewModel, viewModel.CreateNewFinanceAccountViewModel.SelectedFinanceAccount);
        // The parent menu is found by comparing item names with the localized finance accounts
        // label.
        var financeAccountSubMenu = viewModel.SideMenuViewModel.SideMenuItems.ToList().Find(c => c.Name == CashbookLocalization.FinanceAccounts);
        var newFinanceAccountMenuItem = new FinanceAccountCashbookSideMenuItem(
          viewModel, viewModel.CreateNewFinanceAccountViewModel.SelectedFinanceAccount.AccountText, CashbookViewType.FinanceAccountCashbook, viewModel.CreateNewFinanceAccountViewModel.SelectedFinanceAccount, switchCommand);
        // Inserting at Count - 1 keeps the existing last sub-item at the end; with three
        // sub-items, the new one becomes the third and the former third moves to fourth.
        financeAccountSubMenu.SubItems.Insert(financeAccountSubMenu.SubItems.Count - 1, newFinanceAccountMenuItem);
        newFinanceAccountMenuItem.Action.Execute(null);
      }
    }
    #endregion
  }
}
