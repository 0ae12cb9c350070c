/*
 * Saves the cash book entry being edited and then refreshes the finance account view from the
 * stored data. Clicks that come within two seconds of the previous run are ignored. The entry is
 * sent to the accounting layer, and the account's entries and total balance are reloaded for the
 * current accounting period. If requested, a booking template is stored too. All results are
 * collected in one SaveAccoungEntryCommandResult and then applied to the view model. Depending on
 * the outcome, the view shows the faulty entry again, starts a fresh entry, or stays on the saved
 * one, and the side menu gets an item for a newly used matching contra account.
 */
using ELNOVAN.CP.Cashbook;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.Common;
using ELNOVAN.UI.Common.Model;
using ELNOVAN.UI.Cashbook.Model;
using ELNOVAN.UI.Cashbook.ViewModels;
using ELNOVAN.UI.Cashbook.ViewModels.FinanceAccountCashbook;
using ELNOVAN.UI.Cashbook.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common.Enums;
using Telerik.ReportViewer.Common;
using ELNOVAN.CP.Accounting;
using System.Reflection;
using log4net;

namespace ELNOVAN.UI.Cashbook.Commands.FinanceAccountCashbook
{
    public class SaveAccountEntryCommand : BaseAsyncCommand
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Time of the last accepted run. MinValue lets the first execution always pass the
        /// two-second throttle.
        /// </summary>
        private DateTime lastExecution = DateTime.MinValue;
        private FinanceAccountCashbookViewModel viewModel;
        /// <summary>
        /// Entry to save. If none is passed in, the view model's current entry is taken at
        /// execution time, and the field is set back to null after a run completes, so later runs
        /// use the view model again.
        /// </summary>
        private Buchung currentAccountEntry;
        /// <summary>
        /// Taken from IsNew before saving, because it decides afterwards whether a fresh entry
        /// replaces the saved one.
        /// </summary>
        private bool createNewAfterSaving;

        public SaveAccountEntryCommand(FinanceAccountCashbookViewModel viewModel, Buchung currentAccountEntry = null)
        {
            this.viewModel = viewModel;
            this.createNewAfterSaving = false;
            this.currentAccountEntry = currentAccountEntry;
        }

        /// <summary>
        /// Saving is offered only when a current entry exists and has no validation errors. It is
        /// blocked for entries whose process is Storno, Korrektur or SkontoNachträglich.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            return this.viewModel != null && this.viewModel.CurrentAccountEntry != null && !this.viewModel.CurrentAccountEntry.HasErrors
                && this.viewModel.CurrentAccountEntry.BuchungsVorgang != BuchungsVorgang.Storno && this.viewModel.CurrentAccountEntry.BuchungsVorgang != BuchungsVorgang.Korrektur
                && this.viewModel.CurrentAccountEntry.BuchungsVorgang != BuchungsVorgang.SkontoNachträglich;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            try
            {
                DateTime now = DateTime.Now;
                // Throttle: with lastExecution at 10:00:00, a run at 10:00:01 compares against
                // 09:59:59 and is skipped, while one at 10:00:02 passes. The time is stored before
                // any await, so a second click during a slow save is also dropped while within two
                // seconds.
                if (this.lastExecution <= now.AddSeconds(-2.0))
                {
                    this.lastExecution = now;

                    this.viewModel.ModuleViewModel.IsBusy = true;
                    this.viewModel.IsAccountEntryDateFocused = false;
                    SaveAccoungEntryCommandResult result = new SaveAccoungEntryCommandResult();

                    if (currentAccountEntry == null)
                    {
                        this.currentAccountEntry = this.viewModel.CurrentAccountEntry;
                    }
                    // Must be read before saving, since the returned entry may no longer count as
                    // new.
                    this.createNewAfterSaving = this.currentAccountEntry.IsNew;
                    // The account and the entry kind always come from the open finance account and
                    // the selected kind, overwriting what the entry held.
                    this.currentAccountEntry.Konto = this.viewModel.FinancialAccount.SachkontoNr;
                    this.currentAccountEntry.AccountEntryKind = this.viewModel.SelectedAccountEntryKind.AccountEntryKind;
                    bool showAccountType = this.viewModel.ShowAccountKind;
                    bool showCostUnit = this.viewModel.ShowCostUnit;
                    bool showSteuer = this.viewModel.ShowVatCode;

                    // Free text typed into the contra account and cost unit boxes is used only
                    // when no value was picked for the entry; blank text never overwrites.
                    if (string.IsNullOrEmpty(this.currentAccountEntry.Gegenkonto) && !string.IsNullOrWhiteSpace(this.viewModel.ContraAccountText))
                    {
                        this.currentAccountEntry.Gegenkonto = this.viewModel.ContraAccountText;
                    }

                    if (string.IsNullOrEmpty(this.currentAccountEntry.Kostenträger) && !string.IsNullOrWhiteSpace(this.viewModel.CostUnitText))
                    {
                        this.currentAccountEntry.Kostenträger = this.viewModel.CostUnitText;
                    }

                    CP.Accounting.Accounting accountingManager = new CP.Accounting.Accounting();
                    // The view model's visibility flags go along with the entry, and the returned
                    // entry is what later decides whether errors are shown.
                    result.AccountEntry = await accountingManager.SaveAccountEntryAsync(this.currentAccountEntry, SecurityUserCache.Current, showAccountType, showCostUnit, showSteuer, false);

                    CP.Cashbook.Cashbook cashbook = new CP.Cashbook.Cashbook();
                    // Reloads every entry of the open account between the accounting period's
                    // begin and end dates, so the list reflects the state after saving.
                    result.AccountEntries = await Task.Run(() => cashbook.GetAccountEntries(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandantID,
                                SecurityUserCache.Current.CurrentAccountingDateBegin, SecurityUserCache.Current.CurrentAccountingDateEnd, this.viewModel.FinancialAccount.SachkontoNr));
                    // The total balance is requested up to the period end date only.
                    result.Balance = await Task.Run(() => cashbook.GetTotalBalanceAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandantID,
                                SecurityUserCache.Current.CurrentAccountingDateEnd, this.viewModel.FinancialAccount.SachkontoNr));

                    // Save booking template
                    if (this.viewModel.ShouldCreateNewBookingTemplate)
                    {
                        Buchung tmpBooking = this.currentAccountEntry;
                        // The template copies the saved entry under a new ID. Cost unit and VAT
                        // fields are copied only when the current client shows them; these are the
                        // client's flags, not the view model flags used for saving.
                        BuchungVorlage bookingTemplate = new BuchungVorlage();
                        bookingTemplate.BuchungVorlageID = Guid.NewGuid();
                        bookingTemplate.AccountEntryKind = tmpBooking.AccountEntryKind;
                        bookingTemplate.Buchungstext = tmpBooking.Buchungstext;
                        bookingTemplate.CurrentFinanzkonto = tmpBooking.CurrentFinanzkonto;
                        bookingTemplate.Gegenkonto = tmpBooking.Gegenkonto;
                        bookingTemplate.Journal = tmpBooking.Journal;
                        if (SecurityUserCache.Current.CurrentMandant.ShowCostUnit)
                        {
                            bookingTemplate.Kostenträger = tmpBooking.Kostenträger;
                        }
                        bookingTemplate.MandantID = tmpBooking.MandantID;
                        bookingTemplate.Saldobuchung = tmpBooking.Saldobuchung;
                        if (SecurityUserCache.Current.CurrentMandant.ShowVatCode)
                        {
                            bookingTemplate.SteuerArt = tmpBooking.SteuerArt;
                            bookingTemplate.SteuerCode = tmpBooking.SteuerCode;
                            bookingTemplate.SteuerSatz = tmpBooking.SteuerSatz;
                        }
                        bookingTemplate.TimeStamp = tmpBooking.TimeStamp;

                        await Task.Run(() => cashbook.SaveBookingTemplate(bookingTemplate, SecurityUserCache.Current));
                        // Called directly on the current thread, unlike the save just before it.
                        result.BookingTemplates = cashbook.GetBookingTemplates(SecurityUserCache.Current.CurrentMandantID);
                        // Clears the shared cached template list after a new template was stored.
                        AccountsCache.AllBookingTemplates = null;
                    }

                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Start completion action in cashbook.");
                    if (result != null)
                    {
                        if (this.viewModel.CurrentAccountEntry != null)
                        {
                            log.Debug($"{nameof(SaveAccountEntryCommand)} => Resetting changes of the current account entry.");
                            this.viewModel.CurrentAccountEntry.ResetChanges();
                            log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished resetting changes of the current account entry.");
                        }

                        log.Debug($"{nameof(SaveAccountEntryCommand)} => Start to clear account entries.");
                        // The flag is true only while the list is cleared. The entries added back
                        // below are added with it false again.
                        this.viewModel.IgnoreUpdatingCurrentAccountEntry = true;
                        this.viewModel.AccountingEntries.Clear();
                        this.viewModel.IgnoreUpdatingCurrentAccountEntry = false;
                        log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished clearing account entries. Start to add the new account entries.");
                        if (result.AccountEntries != null)
                        {
                            result.AccountEntries.ForEach((b) =>
                            {
                                this.viewModel.AccountingEntries.Add(b);
                            });

                            log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished adding the new account entries. Start to calculate the rest balance.");
                            // Both balances start from the stored total, and CalculateBalanceAsync
                            // then works from the reloaded list. If no list came back, the list
                            // stays empty and the balances keep their old values.
                            this.viewModel.TotalBalance = result.Balance;
                            this.viewModel.UnmodifiedTotalBalance = result.Balance;
                            await this.viewModel.CalculateBalanceAsync();
                            log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished calculating the balance.");
                        }

                        // An entry returned with errors becomes the current entry again so the
                        // user can correct it, and no new entry is started.
                        if (result.AccountEntry != null && result.AccountEntry.HasErrors)
                        {
                            log.Debug($"{nameof(SaveAccountEntryCommand)} => Errors found in the saved account entry. Set the current entry again.");
                            // Errors found
                            this.viewModel.CurrentAccountEntry = result.AccountEntry;
                            log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished setting the current entry again.");

                            // Business error messages under this key are joined with no separator
                            // and shown in one alert under the transitory account title.
                            if (result.AccountEntry.BusinessErrors != null && result.AccountEntry.BusinessErrors.ContainsKey("IsTransistoryBooking"))
                            {
                                string message = string.Empty;
                                result.AccountEntry.BusinessErrors["IsTransistoryBooking"].ForEach(b =>
                                {
                                    message += b;
                                });

                                ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(message, CashbookLocalization.TransitoryAccountNotFoundTitle, false);
                            }
                        }
                        else
                        {
                            if (result.AccountEntry != null && result.AccountEntries != null) // Account entry inserted/updated, could find new account entry
                            {
                                log.Debug($"{nameof(SaveAccountEntryCommand)} => Search for the last account entry.");
                                // Marks the saved entry in the reloaded list by its ID.
                                // LastAccountEntry becomes null if the ID is not in the list.
                                this.viewModel.LastAccountEntry = result.AccountEntries.ToList().Find(b => b.BuchungID == result.AccountEntry.BuchungID);
                                log.Debug($"{nameof(SaveAccountEntryCommand)} => Last account entry found: {this.viewModel.LastAccountEntry}, ID: {this.viewModel.LastAccountEntry?.BuchungID}");
                            }

                            // The saved entry was new, so editing moves on to a fresh entry, and
                            // the selected contra account is cleared.
                            if (createNewAfterSaving) // Create new account entry
                            {
                                log.Debug($"{nameof(SaveAccountEntryCommand)} => Start to create a new account entry.");
                                Buchung newEntry = this.viewModel.CreateNewAccountEntry();
                                log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished creating a new account entry.");

                                this.viewModel.SelectedContraAccount = null;

                                // The fresh entry keeps the saved entry's kind, except that after
                                // an Einlage it falls back to
                                // BuchungOhneOCRUndotypInKasseoderBank.
                                if (this.viewModel.CurrentAccountEntry?.AccountEntryKind != AccountEntryKind.Einlage && newEntry != null)
                                {
                                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Start to set AccountEntryKind of the new account entry to {this.viewModel.CurrentAccountEntry.AccountEntryKind}.");
                                    newEntry.AccountEntryKind = this.viewModel.CurrentAccountEntry.AccountEntryKind;
                                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished setting AccountEntryKind of the new account entry to {newEntry.AccountEntryKind}.");
                                }
                                else if (newEntry != null) // BuchungOhneOCRUndotypInKasseoderBank
                                {
                                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Start to set AccountEntryKind of the new account entry to {AccountEntryKind.BuchungOhneOCRUndotypInKasseoderBank}.");
                                    newEntry.AccountEntryKind = AccountEntryKind.BuchungOhneOCRUndotypInKasseoderBank;
                                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished setting AccountEntryKind of the new account entry to {newEntry.AccountEntryKind}.");
                                }

                                if (newEntry != null && this.viewModel.CurrentAccountEntry != null)
                                {
                                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Start to set Buchungsdatum of the new account entry to {this.viewModel.CurrentAccountEntry.Buchungsdatum}.");
                                    // The booking date carries over, so consecutive entries on one
                                    // day need no date to be typed again.
                                    newEntry.Buchungsdatum = this.viewModel.CurrentAccountEntry.Buchungsdatum;

                                    this.viewModel.CurrentAccountEntry = newEntry;
                                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished to set current account entry to the new created account entry. Setting the account entry kind.");
                                    // Keeps the kind selector in step with the new entry. This is
                                    // null if the kind is missing from AccountEntryKinds.
                                    this.viewModel.SelectedAccountEntryKind = this.viewModel.AccountEntryKinds.Find(b => b.AccountEntryKind == newEntry.AccountEntryKind);
                                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished to set the account entry kind.");
                                }
                            }
                            else // Stay on this entry
                            {
                                // An existing entry was updated, so the stored version returned by
                                // the save replaces the edited one.
                                if (result.AccountEntry != null)
                                {
                                    this.viewModel.CurrentAccountEntry = result.AccountEntry;
                                }
                            }
                        }

                        // Replaces the visible template list with the reloaded one. Clearing
                        // ShouldCreateNewBookingTemplate means the next save stores no template
                        // unless it is requested again.
                        if (result.BookingTemplates != null && this.viewModel.ShouldCreateNewBookingTemplate && this.viewModel.AllBookingTemplates != null)
                        {
                            log.Debug($"{nameof(SaveAccountEntryCommand)} => Started to load booking templates.");
                            this.viewModel.ShouldCreateNewBookingTemplate = false;
                            this.viewModel.AllBookingTemplates.Clear();

                            result.BookingTemplates.ForEach((b) =>
                            {
                                this.viewModel.AllBookingTemplates.Add(b);
                            });
                            log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished to load booking templates.");
                        }

                        // Only contra accounts whose number begins with one of these prefixes are
                        // considered for the finance account side menu.
                        if (result.AccountEntry != null && !string.IsNullOrEmpty(result.AccountEntry.Gegenkonto) &&
                            (result.AccountEntry.Gegenkonto.StartsWith("100") || result.AccountEntry.Gegenkonto.StartsWith("101") ||
                            result.AccountEntry.Gegenkonto.StartsWith("102") || result.AccountEntry.Gegenkonto.StartsWith("103") ||
                            result.AccountEntry.Gegenkonto.StartsWith("210") || result.AccountEntry.Gegenkonto.StartsWith("107") ||
                            result.AccountEntry.Gegenkonto.StartsWith("108") || result.AccountEntry.Gegenkonto.StartsWith("109")))
                        {
                            log.Debug($"{nameof(SaveAccountEntryCommand)} => Started to search for finance accounts.");
                            // The finance account group is found by its localized caption. The
                            // contra account must be an active nominal account, and it is added
                            // only when no sub item already carries its text.
                            CashbookSideMenuItem financeAccounts = this.viewModel.CashbookViewModel.SideMenuViewModel.SideMenuItems.ToList().Find(c => c.Name == CashbookLocalization.FinanceAccounts);
                            log.Debug($"{nameof(SaveAccountEntryCommand)} => Started to search for specific finance account {result.AccountEntry.Gegenkonto}.");
                            Sachkonto gegenkonto = AccountsCache.AllActiveNominalAccounts.Find(n => n.SachkontoNr == result.AccountEntry.Gegenkonto);
                            log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished searching for specific finance account {result.AccountEntry.Gegenkonto}. Success: {gegenkonto != null}");
                            if (gegenkonto != null && !financeAccounts.SubItems.Any(s => s.Name == gegenkonto.AccountText))
                            {
                                log.Debug($"{nameof(SaveAccountEntryCommand)} => Started to find index.");
                                int index = 0;
                                // Finds the first sub item whose name sorts after the new text.
                                // For example, with Bank A and Kasse listed, Bank B compares
                                // greater than Bank A, stops at Kasse, and is inserted at index 1.
                                // If no name sorts after it, index equals Count and the item is
                                // appended.
                                for (index = 0; index < financeAccounts.SubItems.Count; index++)
                                {
                                    if (string.Compare(financeAccounts.SubItems[index].Name, gegenkonto.AccountText) > 0)
                                    {
                                        break;
                                    }
                                }

                                log.Debug($"{nameof(SaveAccountEntryCommand)} => Index found {index}. Start to insert new account to side menu.");
                                // The new menu item opens this contra account's own cash book
                                // through OpenFinanceAccountCommand.
                                financeAccounts.SubItems.Insert(index, new FinanceAccountCashbookSideMenuItem(this.viewModel.CashbookViewModel, gegenkonto.AccountText, CashbookViewType.FinanceAccountCashbook, gegenkonto, new OpenFinanceAccountCommand(this.viewModel.CashbookViewModel, gegenkonto)));
                                log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished inserting new account to side menu.");
                            }
                        }
                    }

                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Finishing up.");
                    this.currentAccountEntry = null;
                    this.viewModel.ModuleViewModel.IsBusy = false;
                    // The date field gets focus back only on success. After an exception it stays
                    // unfocused, as set at the start.
                    this.viewModel.IsAccountEntryDateFocused = true;
                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Command finished.");
                }
            }
            catch (Exception ex)
            {
                log.Error($"{nameof(SaveAccountEntryCommand)} => Saving the account entry failed.", ex);
                // Any failure during saving, reloading or updating the view is logged and shown to
                // the user with the exception message and an empty title.
                ELNOVAN.UI.Common.DialogService.DialogService.Current.Alert(ex.Message, string.Empty, false);
            }
            finally
            {
                // The busy flag is cleared in every case, including throttled runs and failures.
                this.viewModel.ModuleViewModel.IsBusy = false;
            }
        }
    }

    /// <summary>
    /// Collects everything fetched during saving, so the view model is updated in one block
    /// afterwards. Balance defaults to zero and BookingTemplates stays null unless a template was
    /// saved.
    /// </summary>
    class SaveAccoungEntryCommandResult
    {
        public Buchung AccountEntry { get; set; }
        public List<Buchung> AccountEntries { get; set; }
        public decimal Balance { get; set; }
        public List<BuchungVorlage> BookingTemplates { get; set; }
    }
}
