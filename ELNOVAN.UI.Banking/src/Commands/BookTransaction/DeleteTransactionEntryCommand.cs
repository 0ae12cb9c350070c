/*
 * Deletes the pending payment booking selected in the booking screen and rebuilds that screen's
 * state around the removal. On success, a fresh entry dated on the statement line's transaction
 * date replaces the selection. The deleted entry is also removed from AccountingEntries, and both
 * balance fields are recomputed from the entries that remain. A failed delete only raises an
 * alert, and the module busy flag covers the whole call until the finally block clears it.
 */
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.BookTransaction;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common.Enums;
namespace ELNOVAN.UI.Banking.Commands.BookTransaction
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    public class DeleteTransactionEntryCommand : BaseAsyncCommand
    {
        private readonly BookTransactionViewModel viewModel;

        public DeleteTransactionEntryCommand(BookTransactionViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            // Only saved entries can be deleted, and entries whose BuchungsVorgang is one of the
            // three listed kinds are excluded.
            return viewModel != null &&
                   viewModel.CurrentAccountEntry != null &&
                   !viewModel.CurrentAccountEntry.IsNew &&
                   viewModel.CurrentAccountEntry.BuchungsVorgang != BuchungsVorgang.Haptbuchfonds &&
                   viewModel.CurrentAccountEntry.BuchungsVorgang != BuchungsVorgang.Hauftrag &&
                   viewModel.CurrentAccountEntry.BuchungsVorgang != BuchungsVorgang.Hfonds;
        }


        public override async Task ExecuteAsync(object parameter)
        {
            // CanExecute is not checked again here, so CurrentAccountEntry must be non-null when
            // this runs.
            viewModel.ModuleViewModel.IsBusy = true;

            try
            {
            var bankingService = new CP.Banking.Banking();
            // The result object is always constructed, so the null check below never fails;
            // Balance is taken from the entries left once the deleted one is removed.
            var result = new DeleteTransactionEntryCommandResult
            {
                SuccessfulDeleted =
                    await
                        bankingService.DeleteZahlungBuchungAsync(SecurityUserCache.Current,
                            viewModel.CurrentAccountEntry.BuchungID)
            };

            if (result != null)
            {
                if (result.SuccessfulDeleted)
                {
                    // The old entry is kept in a local before the selection is replaced, so it can
                    // still be removed from the list.
                    var deletedAccountEntry = viewModel.CurrentAccountEntry;
                    viewModel.CurrentAccountEntry = viewModel.CreateNewAccountEntry();
                    viewModel.CurrentAccountEntry.Buchungsdatum = viewModel.Kontoabgleich.TransactionDate.Date;
                    viewModel.AccountingEntries.Remove(deletedAccountEntry);
                    // Soll minus Haben, with null treated as zero, summed over the remaining
                    // entries; entries (Soll 100) and (Haben 30) give 70.
                    result.Balance = viewModel.AccountingEntries.Sum(a => a.Soll.GetValueOrDefault() - a.Haben.GetValueOrDefault());
                    // Both balance fields receive the same value.
                    viewModel.TotalBalance = result.Balance;
                    viewModel.UnmodifiedTotalBalance = result.Balance;
                }
                else
                {
                    DialogService.Current.Alert(BankingLocalization.DeleteAccountEntryError,
                        BankingLocalization.Delete,
                        true);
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
    /// Carries the delete outcome and the recomputed balance within one execution.
    /// </summary>
    internal class DeleteTransactionEntryCommandResult
    {
        public bool SuccessfulDeleted { get; set; }
        public decimal Balance { get; set; }
    }
}
