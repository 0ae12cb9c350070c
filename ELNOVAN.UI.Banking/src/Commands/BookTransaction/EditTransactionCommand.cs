/*
 * Opens the booking screen for the selected statement line and prepares it for entry. If the
 * line's referenced bookings have no statement link yet, the user is warned first. The command
 * then fills the account and template caches, loads the line's pending payment bookings and the
 * templates found by regex for its texts, and copies them into the BookTransactionViewModel
 * reached through BankingViewModel. The balance of the loaded entries decides whether the first
 * entry is selected or a new one is started. When the line has no entries, the matched templates
 * are offered: one is applied directly, several go through a selection dialog.
 */
using ELNOVAN.CP.Banking;
using ELNOVAN.UI.Banking.ViewModels;
using ELNOVAN.UI.Banking.ViewModels.BookTransaction;
using ELNOVAN.UI.Banking.ViewModels.Kontoabgleich;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;

namespace ELNOVAN.UI.Banking.Commands.BookTransaction
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    public class EditTransactionCommand : BaseAsyncCommand
    {
        private readonly KontoabgleichViewModel viewModel;

        public EditTransactionCommand(KontoabgleichViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            // Both a statement line and a nominal account must be selected; the account is later
            // looked up in the cache by KontoNr.
            return viewModel != null &&
                viewModel.SelectedKontoabgleich != null &&
                viewModel.SelectedSachkonto != null;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            if (CanExecute(parameter))
            {
                // The warning appears only when the line has referenced bookings and none of them
                // carries a KontoauszugID. An empty list, or any linked booking, skips it.
                if (this.viewModel.SelectedKontoabgleich.ReferencedBookingList.Count > 0)
                {
                    // Any dialog result other than Confirm returns before the busy flag is raised.
                    if(this.viewModel.SelectedKontoabgleich.ReferencedBookingList.All(k => !k.KontoauszugID.HasValue) &&
                        DialogService.Current.ConfirmOrCancel(Localization.BankingLocalization.BookTransactionWarnDescription, Localization.BankingLocalization.BookTransactionWarnTitle) != ELNOVAN.UI.Common.DialogService.ConfirmOrCancelDialog.ConfirmOrCancelDialogResult.Confirm)
                    {
                        return;
                    }
                }
                
                this.viewModel.BankingViewModel.IsBusy = true;
                try
                {

                #region Caching

                
                // The five cache loads are awaited one after another before any booking data is
                // fetched or AccountsCache is read below.
                await CacheHelper.LoadAllActiveNominalAccountsAsync();
                await CacheHelper.LoadAllActiveCostUnitsAsync();
                await CacheHelper.LoadAllActiveVatCodesAsync();

                await CacheHelper.LoadAllActiveBookingTemplatesAsync();
                await CacheHelper.LoadAllActiveBookingTemplatesWithRegexAsync();

                #endregion Caching

                var result = new EditTransactionDataResult();
                var banking = new CP.Banking.Banking();
                var cashbook = new CP.Cashbook.Cashbook();

                // The synchronous service calls run through Task.Run so that the awaiting UI code
                // is not blocked while they load.
                result.ZahlungBuchungList =
                    await
                        Task.Run(
                            () =>
                                banking.GetAllZahlungBuchungByKontoabgleich(SecurityUserCache.Current,
                                    this.viewModel.SelectedKontoabgleich.KontoauszugID));

                var kontoabgleich = this.viewModel.SelectedKontoabgleich;
                // If no line were selected, BuchungVorlageList would stay null, which the template
                // step treats as no templates.
                if (kontoabgleich != null)
                {
                    result.BuchungVorlageList = await Task.Run(
                        () => cashbook.FindBookingTemplatesByRegex(
                            SecurityUserCache.Current,
                            kontoabgleich.Buchungstext,
                            kontoabgleich.Zusatztext));
                }
                var accountingEntriesResult = result.ZahlungBuchungList;

                // This local shadows the field. From here, viewModel is the booking screen's view
                // model, while this.viewModel is still the reconciliation view model.
                var viewModel = this.viewModel.BankingViewModel.BookTransactionViewModel;

                // SelectFirstEntry stays false unless the balance check below selects the first
                // entry.
                viewModel.SelectFirstEntry = false;
                if (accountingEntriesResult != null)
                {
                    // The ignore flag is raised only while the list is cleared and refilled. A
                    // null result leaves the previous entries in place.
                    viewModel.IgnoreUpdatingCurrentAccountEntry = true;

                    viewModel.AccountingEntries.Clear();
                    accountingEntriesResult.ForEach(viewModel.AccountingEntries.Add);

                    viewModel.IgnoreUpdatingCurrentAccountEntry = false;
                }

                viewModel.Kontoabgleich = this.viewModel.SelectedKontoabgleich;

                // The account is taken from the cache by number, so an account missing from
                // AllActiveNominalAccounts leaves FinancialAccount null.
                viewModel.FinancialAccount =
                    AccountsCache.AllActiveNominalAccounts.Find(
                        s => s.KontoNr == this.viewModel.SelectedSachkonto.KontoNr);

                // Nullable sums skip null amounts; entries with Soll 150 and Haben 50 give a
                // TotalBalance of 100.
                var totalDebit = viewModel.AccountingEntries.Sum(a => a.Soll);
                var totalCredit = viewModel.AccountingEntries.Sum(a => a.Haben);

                viewModel.TotalBalance = totalDebit - totalCredit ?? 0;
                viewModel.UnmodifiedTotalBalance = totalDebit - totalCredit ?? 0;

                
                // The view switches to the booking screen before the current entry and templates
                // are set up.
                this.viewModel.BankingViewModel.BankingViewType = BankingViewType.BookTransaction;
                // The first entry is selected only when the entries exactly offset the statement
                // amount. For example, with Gutschrift 200 and no Belastung, Haben must exceed
                // Soll by 200, so the balance is -200 and the product is 200.
                if (viewModel.AccountingEntries.Any() &&
                    (viewModel.UnmodifiedTotalBalance*decimal.MinusOne) ==
                    ((viewModel.Kontoabgleich.Belastung ?? 0) + (viewModel.Kontoabgleich.Gutschrift ?? 0)))
                {
                    viewModel.SelectFirstEntry = true;

                    viewModel.CurrentAccountEntry = viewModel.AccountingEntries.FirstOrDefault();
                }
                else
                {
                    // Otherwise a new entry dated on the line's transaction date becomes current,
                    // even when entries were loaded.
                    viewModel.CurrentAccountEntry = viewModel.CreateNewAccountEntry();
                    viewModel.CurrentAccountEntry.Buchungsdatum = viewModel.Kontoabgleich.TransactionDate.Date;
                }

                #region book transaction

                // filter booking templates
                viewModel.FilteredBuchungVorlageList.Clear();

                // Templates are offered only when the line has no existing entries; a null list
                // counts as none.
                if ((result.ZahlungBuchungList == null || !result.ZahlungBuchungList.Any()) && result.BuchungVorlageList != null &&
                    result.BuchungVorlageList.Any())
                {
                    // Every matched template is listed in the screen before one may be applied.
                    result.BuchungVorlageList.ForEach(viewModel.FilteredBuchungVorlageList.Add);
                    // buchung vorlage direkt vergeben, wenn nur eine vorlage gefunden wurde. 
                    if (result.BuchungVorlageList.Count == 1 && viewModel.CurrentAccountEntry != null &&
                        viewModel.RestBalance != 0)
                    {
                        // Soll and Haben are kept across SetBookingTemplate and written back, so
                        // the entry ends with the amounts it had before. The template's Gegenkonto
                        // is set explicitly afterwards. This happens only while RestBalance is
                        // non-zero.
                        var userSoll = viewModel.CurrentAccountEntry.Soll;
                        var userHaben = viewModel.CurrentAccountEntry.Haben;

                        viewModel.SelectedBookingTemplate = result.BuchungVorlageList.FirstOrDefault();
                        ELNOVAN.UI.Common.Helper.BookingTemplateHelper.SetBookingTemplate(viewModel);

                        viewModel.CurrentAccountEntry.Soll = userSoll;
                        viewModel.CurrentAccountEntry.Haben = userHaben;

                        viewModel.CurrentAccountEntry.Gegenkonto =
                            result.BuchungVorlageList.FirstOrDefault()?.Gegenkonto;
                    }
                    else if (result.BuchungVorlageList.Count > 0 && viewModel.CurrentAccountEntry != null &&
                        viewModel.RestBalance != 0)
                    {
                        var userSoll = viewModel.CurrentAccountEntry.Soll;
                        var userHaben = viewModel.CurrentAccountEntry.Haben;

                        // Besides the matched templates, the dialog receives every cached
                        // template, with the regex templates placed before the others.
                        var list = new List<BuchungVorlage>();
                            list.AddRange(AccountsCache.AllBookingTemplatesWithRegex);
                            list.AddRange(AccountsCache.AllBookingTemplates);

                        // The callback hands the chosen template to the template editor view model
                        // and switches BankingViewType to that editor.
                        var selectedTemplate = DialogService.Current.SelectFilteredBookingTemplate(result.BuchungVorlageList, list, async b =>
                        {
                            this.viewModel.BankingViewModel.KontoabgleichEditBookingTemplateViewModel.BuchungVorlage = b;
                            this.viewModel.BankingViewModel.BankingViewType = BankingViewType.KontoabgleichEditBookingTemplate;
                        });

                        // A null selection leaves the new entry unchanged. Otherwise the template
                        // is applied with the same amount preservation as the single-template
                        // case.
                        if (selectedTemplate != null)
                        {
                            viewModel.SelectedBookingTemplate = selectedTemplate;
                            ELNOVAN.UI.Common.Helper.BookingTemplateHelper.SetBookingTemplate(viewModel);

                            viewModel.CurrentAccountEntry.Soll = userSoll;
                            viewModel.CurrentAccountEntry.Haben = userHaben;

                            viewModel.CurrentAccountEntry.Gegenkonto =
                                selectedTemplate?.Gegenkonto;
                        }
                    }
                }
                #endregion book transaction

                }
                finally
                {
                    // The busy flag is cleared even when a cache or service call throws.
                    this.viewModel.BankingViewModel.IsBusy = false;
                }
            }
        }
    }

    /// <summary>
    /// Bundles the pending bookings and the regex-matched templates loaded in one execution. Either
    /// list can be null, and the code above checks both before use.
    /// </summary>
    internal class EditTransactionDataResult
    {
        public List<ZahlungBuchung> ZahlungBuchungList { get; set; }
        public List<BuchungVorlage> BuchungVorlageList { get; set; }
    }
}
