/*
 * Deletes the selected payment booking through the banking service and, on success, updates the
 * view model's list and balances locally instead of reloading them. CanExecute keeps new entries
 * and entries from payment runs, EBD banking or import out of this path, but ExecuteAsync does not
 * check it again. The module busy flag is set for the whole call.
 */
using System;
using System.Linq;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Kontoabgleich;
using ELNOVAN.UI.Banking.ViewModels.AccountingData;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System.Windows;
using Telerik.Windows.Diagrams.Core;
using ELNOVAN.Common;
using ELNOVAN.CP.Banking;
using ELNOVAN.Common.Banking;
using System.Threading.Tasks;
using ELNOVAN.UI.Banking.ViewModels;
using ELNOVAN.UI.Common.Model;
using ELNOVAN.CP.Cashbook;
using ELNOVAN.Common.Enums;

namespace ELNOVAN.UI.Banking.Commands.AccountingData
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    public class DeleteAccountEntryCommand : BaseAsyncCommand
    {
        private readonly AccountingDataViewModel viewModel;

        public DeleteAccountEntryCommand(AccountingDataViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            // True only for an existing entry (IsNew false) whose BuchungsVorgang is not
            // PaymentRun, EBDBanking or Import; a null view model or a null current entry also
            // gives false.
            return this.viewModel != null && this.viewModel.CurrentAccountEntry != null && !this.viewModel.CurrentAccountEntry.IsNew && this.viewModel.CurrentAccountEntry.BuchungsVorgang != BuchungsVorgang.PaymentRun && this.viewModel.CurrentAccountEntry.BuchungsVorgang != BuchungsVorgang.EBDBanking && this.viewModel.CurrentAccountEntry.BuchungsVorgang != BuchungsVorgang.Import;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            this.viewModel.ModuleViewModel.IsBusy = true;

            try
            {
            ELNOVAN.CP.Banking.Banking banking = new ELNOVAN.CP.Banking.Banking();

            // Only SuccessfulDeleted is filled from the call; Balance is taken from the entries
            // left once the deleted one is removed.
            DeleteAccoungEntryCommandResult result = new DeleteAccoungEntryCommandResult
            {
                SuccessfulDeleted = await banking.DeleteZahlungBuchungAsync(SecurityUserCache.Current, this.viewModel.CurrentAccountEntry.BuchungID),
            };

            if (result != null)
            {
                if (result.SuccessfulDeleted)
                {
                    // The deleted entry is kept in a local because CurrentAccountEntry is replaced
                    // with a blank entry, dated to the payment's execution date, before it is
                    // removed from the list.
                    var lastAccountEntry = this.viewModel.CurrentAccountEntry;
                    this.viewModel.CurrentAccountEntry = this.viewModel.CreateNewAccountEntry();
                    this.viewModel.CurrentAccountEntry.Buchungsdatum = this.viewModel.Zahlung.ExecutionDate;
                    this.viewModel.AccountingEntries.Remove(lastAccountEntry);
                    // A null Soll or Haben counts as 0. For example, entries (Soll 100, Haben 30)
                    // and (Soll null, Haben 50) give 70 + (-50) = 20.
                    result.Balance = this.viewModel.AccountingEntries.Sum(a => a.Soll.GetValueOrDefault() - a.Haben.GetValueOrDefault());

                    this.viewModel.TotalBalance = result.Balance;
                    // The working total and the unmodified total get the same value, so they agree
                    // right after a delete.
                    this.viewModel.UnmodifiedTotalBalance = result.Balance;
                }
                else
                {
                    // When the delete returns false, nothing in the view model changes and only
                    // the alert is shown.
                    DialogService.Current.Alert(BankingLocalization.DeleteAccountEntryError, BankingLocalization.Delete, true);
                }
            }

            }
            finally
            {
                // The busy flag is cleared even if the delete call throws.
                this.viewModel.ModuleViewModel.IsBusy = false;
            }
        }
    }

    /// <summary>
    /// Holds the outcome of one delete; it is built, read and dropped inside a single ExecuteAsync
    /// run.
    /// </summary>
    class DeleteAccoungEntryCommandResult
    {
        public bool SuccessfulDeleted { get; set; }
        public decimal Balance { get; set; }
    }
}
