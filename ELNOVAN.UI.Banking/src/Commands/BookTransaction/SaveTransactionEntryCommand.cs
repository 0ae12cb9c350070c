/*
 * Saves the payment booking being edited in the booking view model against the current statement,
 * then reloads that statement's bookings into AccountingEntries and recalculates the rest balance.
 * If the save returns errors, the returned entry becomes the current one and a transitory-account
 * error is shown as an alert. Otherwise the saved entry becomes LastAccountEntry, and a fresh
 * entry with the statement's transaction date is prepared unless a specific entry was given at
 * construction. The module view model stays busy during the save, and an optional callback runs
 * afterwards.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

using ELNOVAN.CP.Banking;

using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;

using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.BookTransaction;

using Telerik.ReportViewer.Common;


namespace ELNOVAN.UI.Banking.Commands.BookTransaction
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    public class SaveTransactionEntryCommand: BaseAsyncCommand
    {
        #region Fields
        private BookTransactionViewModel viewModel;
        /// <summary>
        /// Entry given at construction; when it is null, the view model's current entry is saved
        /// instead.
        /// </summary>
        ZahlungBuchung currentAccountEntry;
        /// <summary>
        /// True only when no entry was given, so saving a passed-in entry does not open a new one.
        /// </summary>
        bool createNewAfterSaving;
        Action<object> additionalAction;
        #endregion

        #region Constructors
        public SaveTransactionEntryCommand(BookTransactionViewModel viewModel, ZahlungBuchung currentAccountEntry = null, Action<object> additionalAction = null)
            : base()
        {
            this.viewModel = viewModel;
            this.createNewAfterSaving = currentAccountEntry == null;
            this.currentAccountEntry = currentAccountEntry;
            this.additionalAction = additionalAction;
        }
        #endregion

        #region Methods
        public async override Task ExecuteAsync(object parameter)
        {
            viewModel.ModuleViewModel.IsBusy = true;
            try
            {
            viewModel.IsAccountEntryDateFocused = false;

            if (currentAccountEntry == null)
            {
                currentAccountEntry = viewModel.CurrentAccountEntry;
            }

            // Account and kind are copied from the view model before saving; when no kind is
            // selected, the enum default is used.
            currentAccountEntry.Konto = viewModel?.FinancialAccount?.SachkontoNr;
            currentAccountEntry.AccountEntryKind = viewModel?.SelectedAccountEntryKind?.AccountEntryKind ?? default(ELNOVAN.Common.Enums.AccountEntryKind);

            var banking = new ELNOVAN.CP.Banking.Banking();
            var accountEntry = await banking.SaveZahlungBuchungAsync(SecurityUserCache.Current, currentAccountEntry, null, null, viewModel?.Kontoabgleich?.KontoauszugID);

            // Without a KontoauszugID an empty list is used, so AccountingEntries ends up empty;
            // the synchronous fetch runs on a worker thread.
            var accountingEntries = viewModel?.Kontoabgleich?.KontoauszugID != null ?
                    await Task.Run(() => { return banking.GetAllZahlungBuchungByKontoabgleich(SecurityUserCache.Current, viewModel.Kontoabgleich.KontoauszugID); })
                : new List<ZahlungBuchung>();

            viewModel.CurrentAccountEntry?.ResetChanges();
            // The ignore flag is raised only around Clear and lowered again before the list is
            // refilled.
            viewModel.IgnoreUpdatingCurrentAccountEntry = true;
            viewModel.AccountingEntries.Clear();
            viewModel.IgnoreUpdatingCurrentAccountEntry = false;
            if (accountingEntries != null)
            {
                accountingEntries.ForEach(b =>
                {
                    viewModel.AccountingEntries.Add(b);
                });

                viewModel.CalculateRestBalance();
            }

            // An entry with errors becomes the current entry so it can be corrected, and no new
            // entry is prepared in this case.
            if (accountEntry != null && accountEntry.HasErrors)
            {
                viewModel.CurrentAccountEntry = accountEntry;

                if (accountEntry.BusinessErrors.ContainsKey("IsTransistoryBooking"))
                {
                    string message = string.Empty;
                    // All messages under that key are joined without separators into a single
                    // alert.
                    accountEntry.BusinessErrors["IsTransistoryBooking"].ForEach(b => { message += b; });
                    DialogService.Current.Alert(message, BankingLocalization.TransitoryAccountNotFoundTitle);
                }
            }
            else
            {
                if (accountEntry != null && accountingEntries != null)
                {
                    // Taken from the reloaded list by BuchungID, so it reflects the stored state;
                    // it is null when no match exists.
                    viewModel.LastAccountEntry = accountingEntries.ToList().Find(b => { return b.BuchungID == accountEntry.BuchungID; });
                }

                if (createNewAfterSaving)
                {
                    var buchung = viewModel.CreateNewAccountEntry();
                    viewModel.CurrentAccountEntry.Buchungsdatum = viewModel.Kontoabgleich.TransactionDate.Date;

                    // A new entry keeps the previous kind, except Cash, which becomes Bank.
                    if (viewModel.CurrentAccountEntry.AccountEntryKind != ELNOVAN.Common.Enums.AccountEntryKind.Cash)
                    {
                        buchung.AccountEntryKind = viewModel.CurrentAccountEntry.AccountEntryKind;
                    }
                    else
                    {
                        buchung.AccountEntryKind = ELNOVAN.Common.Enums.AccountEntryKind.Bank;
                    }

                    buchung.Buchungsdatum = viewModel.CurrentAccountEntry.Buchungsdatum;

                    // Cleared so the prepared values do not count as user edits.
                    buchung.ResetChanges();

                    viewModel.IgnoreUpdatingCurrentAccountEntryOnce = false;
                    viewModel.CurrentAccountEntry = buchung;
                    viewModel.SelectedAccountEntryKind = viewModel.AccountEntryKinds.Find(b=>{ return b.AccountEntryKind == buchung.AccountEntryKind; });
                }
            }

            // After this reset, later runs use the view model's current entry and prepare a new
            // one, so a passed-in entry is saved only by the first run; the reset is skipped if
            // the save throws.
            currentAccountEntry = null;
            createNewAfterSaving = true;
            }
            finally
            {
                viewModel.ModuleViewModel.IsBusy = false;
            }
            // Reached only when no exception escapes, after busy has been cleared.
            viewModel.IsAccountEntryDateFocused = true;

            additionalAction?.Invoke(parameter);
        }

        public override bool CanExecute(object parameter)
        {
            // This checks the view model's current entry, not the stored field; entries whose
            // BuchungsVorgang is Child, Sendung or Closed cannot be saved with this command.
            return viewModel != null &&
                    viewModel.CurrentAccountEntry != null &&
                    (viewModel.CurrentAccountEntry.BuchungsVorgang != ELNOVAN.Common.Enums.BuchungsVorgang.Child && viewModel.CurrentAccountEntry.BuchungsVorgang != ELNOVAN.Common.Enums.BuchungsVorgang.Sendung && viewModel.CurrentAccountEntry.BuchungsVorgang != ELNOVAN.Common.Enums.BuchungsVorgang.Closed);
        }
        #endregion
    }
}
