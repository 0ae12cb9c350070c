/*
 * Saves one payment booking through the banking service, reloads all bookings of the payment and,
 * when requested, also stores a booking template built from the saved entry. It then rebuilds the
 * view model's list and balances. After that it either shows the returned entry with its errors or
 * moves on to a fresh entry whose kind and date follow the saved one. The fields
 * currentAccountEntry and createNewAfterSaving only affect the first run, because the finally
 * block resets them; later runs save the view model's current entry and always create a new one.
 * An optional action runs last, after the busy flag is cleared.
 */
using ELNOVAN.Common;
using ELNOVAN.CP.Banking;
using ELNOVAN.UI.Banking.ViewModels.AccountingData;
using ELNOVAN.UI.Common.Model;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.CP.Cashbook;
using log4net;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Banking.Commands.AccountingData
{
    using Cashbook = ELNOVAN.CP.Cashbook.Cashbook;
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    public class SaveAccountEntryCommand : BaseAsyncCommand
    {
        #region Fields
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private AccountingDataViewModel viewModel;
        /// <summary>
        /// Entry passed to the constructor; when it is null, the view model's current entry at
        /// execution time is saved instead.
        /// </summary>
        private ZahlungBuchung currentAccountEntry;
        /// <summary>
        /// Start time of the last accepted run; calls that come within two seconds of it are
        /// dropped.
        /// </summary>
        DateTime lastExecution = DateTime.MinValue;

        /// <summary>
        /// True when no entry was passed in; only then is a fresh entry created after a save
        /// without errors.
        /// </summary>
        private bool createNewAfterSaving;
        /// <summary>
        /// Invoked with the same parameter once the save has finished without throwing; it is
        /// skipped when the two-second guard drops the run.
        /// </summary>
        private Action<object> additionalAction;
        #endregion

        public SaveAccountEntryCommand(AccountingDataViewModel viewModel, ZahlungBuchung currentAccountEntry = null, Action<object> additionalAction = null)
        {
            this.viewModel = viewModel;
            this.createNewAfterSaving = currentAccountEntry == null;
            this.currentAccountEntry = currentAccountEntry;
            this.additionalAction = additionalAction;
        }

        public override bool CanExecute(object parameter)
        {
            // Entries from payment runs, import or EBD banking cannot be saved here; unlike
            // delete, new entries are allowed.
            return this.viewModel != null && this.viewModel.CurrentAccountEntry != null && this.viewModel.CurrentAccountEntry.BuchungsVorgang != BuchungsVorgang.PaymentRun && this.viewModel.CurrentAccountEntry.BuchungsVorgang != BuchungsVorgang.Import
                && this.viewModel.CurrentAccountEntry.BuchungsVorgang != BuchungsVorgang.EBDBanking;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            DateTime now = DateTime.Now;
            // The two seconds are measured from the start of the previous run. If it started at
            // 10:00:00, a call at 10:00:01.5 sees 10:00:00 > 09:59:59.5 and returns without
            // touching the busy flag or running the extra action.
            if (this.lastExecution > now.AddSeconds(-2)) 
                return;
                
            // This is set before any await, so a second trigger that arrives during a slow save is
            // also dropped for the first two seconds.
            this.lastExecution = now;

            this.viewModel.ModuleViewModel.IsBusy = true;
            try
            {
            // The flag is cleared here and set again in finally, so every run ends with a
            // false-to-true change of the date focus flag.
            this.viewModel.IsAccountEntryDateFocused = false;

            SaveAccoungEntryCommandResult result = new SaveAccoungEntryCommandResult();

            if (this.currentAccountEntry == null)
                this.currentAccountEntry = this.viewModel.CurrentAccountEntry;

            // The account and the entry kind are taken from the view model just before saving and
            // overwrite whatever the entry held.
            this.currentAccountEntry.Konto = this.viewModel.FinancialAccount.SachkontoNr;
            this.currentAccountEntry.AccountEntryKind = this.viewModel.SelectedAccountEntryKind.AccountEntryKind;

            ELNOVAN.CP.Banking.Banking banking = new ELNOVAN.CP.Banking.Banking();
            result.AccountEntry = await banking.SaveZahlungBuchungAsync(SecurityUserCache.Current, this.currentAccountEntry, this.viewModel.Zahlung.PaymentType, this.viewModel.Zahlung!.PaymentId);
            // The whole list is read again instead of being patched locally, and it replaces
            // AccountingEntries further down; both calls use the payment's id.
            result.AccountEntries = await banking.GetAllZahlungBuchungAsync(SecurityUserCache.Current, this.viewModel.Zahlung.PaymentId);

            if (this.viewModel.ShouldCreateNewBookingTemplate)
            {
                var cashbook = new Cashbook();
                var bookingTemplate = new BuchungVorlage();
                var accountEntry = this.currentAccountEntry;
                // Every template gets a new id, so saving the same entry twice with the flag set
                // yields two templates.
                bookingTemplate.BuchungVorlageID = Guid.NewGuid();
                bookingTemplate.AccountEntryKind = accountEntry.AccountEntryKind;
                bookingTemplate.Buchungstext = accountEntry.Buchungstext;
                bookingTemplate.CurrentFinanzkonto = accountEntry.CurrentFinanzkonto;
                bookingTemplate.Gegenkonto = accountEntry.Gegenkonto;
                bookingTemplate.Journal = accountEntry.Journal;
                // Cost unit and VAT fields are copied only when the current Mandant has
                // ShowCostUnit or ShowVatCode set; otherwise the template keeps its defaults for
                // them.
                if (SecurityUserCache.Current.CurrentMandant!.ShowCostUnit)
                    bookingTemplate.Kostenträger = accountEntry.Kostenträger;
                bookingTemplate.MandantID = accountEntry.MandantID;
                bookingTemplate.Saldobuchung = accountEntry.Saldobuchung;
                if (SecurityUserCache.Current.CurrentMandant.ShowVatCode)
                {
                    bookingTemplate.SteuerArt = accountEntry.SteuerArt;
                    bookingTemplate.SteuerCode = accountEntry.SteuerCode;
                    bookingTemplate.SteuerSatz = accountEntry.SteuerSatz;
                }
                bookingTemplate.TimeStamp = accountEntry.TimeStamp;

                if (this.viewModel.Zahlung != null && this.viewModel.Zahlung.PaymentAddress != null)
                {
                    // The address id goes to a different field depending on the runtime payment
                    // type; a payment of any other type sets neither field.
                    if (this.viewModel.Zahlung is ELNOVAN.Common.Banking.Zahlung)
                        bookingTemplate.ZahlungsverbindungId = this.viewModel.Zahlung.PaymentAddress.Id;
                    else if (this.viewModel.Zahlung is ELNOVAN.Common.Banking.QrPayment)
                        bookingTemplate.QrPaymentAddressId = this.viewModel.Zahlung.PaymentAddress.Id;

                    // For the red and orange payment slip types the IBAN is stored; every other
                    // type stores the slip account number.
                    if (this.viewModel.Zahlung.PaymentType != ZahlungsArt.Einzahlungsschein_rot && this.viewModel.Zahlung.PaymentType != ZahlungsArt.Einzahlungsschein_orange)
                        bookingTemplate.ZahlungKontoNr = this.viewModel.Zahlung.PaymentAddress.PaymentSlipAccountNumber;
                    else
                        bookingTemplate.ZahlungKontoNr = this.viewModel.Zahlung.PaymentAddress.Iban;
                }

                // Both template calls go through Task.Run, so they run on a thread-pool thread
                // rather than on the caller's thread.
                await Task.Run(() => cashbook.SaveBookingTemplate(bookingTemplate, SecurityUserCache.Current));
                result.BookingTemplates = await Task.Run(() => cashbook.GetBookingTemplates(SecurityUserCache.Current.CurrentMandantID));
                // Setting the shared cache to null means it no longer holds the template list from
                // before this save.
                AccountsCache.AllBookingTemplates = null;

            }

            log.Debug($"{nameof(SaveAccountEntryCommand)} => Start completion action.");
            if (result != null)
            {
                if (this.viewModel.CurrentAccountEntry != null)
                {
                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Resetting changes of the current account entry.");
                    // ResetChanges runs before the list is replaced, so it acts on the instance
                    // that was edited, not on the reloaded copies.
                    this.viewModel.CurrentAccountEntry.ResetChanges();
                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished resetting changes of the current account entry.");
                }
                if (result.AccountEntries != null)
                {
                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Start to clear account entries.");
                    // The flag is raised only around Clear and is lowered before the reloaded
                    // entries are added.
                    this.viewModel.IgnoreUpdatingCurrentAccountEntry = true;
                    this.viewModel.AccountingEntries.Clear();
                    this.viewModel.IgnoreUpdatingCurrentAccountEntry = false;
                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished clearing account entries. Start to add the new account entries.");
                result.AccountEntries.ForEach(b => this.viewModel.AccountingEntries.Add(b));
                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished adding the new account entries. Start to calculate the rest balance.");
                // The balance is computed first and the remaining balance after it, both with the
                // new list already in place.
                await this.viewModel.CalculateBalanceAsync();
                this.viewModel.CalculateRestBalance();
                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished calculating the rest balance.");
                }
                // An entry returned with errors becomes the current entry so that its errors can
                // be shown on it; no new entry is created in that case.
                if (result.AccountEntry != null && result.AccountEntry.HasErrors)
                {
                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Errors found in the saved account entry. Set the current entry again.");
                    this.viewModel.CurrentAccountEntry = result.AccountEntry;
                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished setting the current entry again.");

                    if (result.AccountEntry.BusinessErrors != null && result.AccountEntry.BusinessErrors.ContainsKey(nameof(this.viewModel.CurrentAccountEntry.IsTransistoryBooking)))
                    {
                        string message = string.Empty;
                        // All messages under the IsTransistoryBooking key are joined with no
                        // separator into a single alert.
                        result.AccountEntry.BusinessErrors[nameof(this.viewModel.CurrentAccountEntry.IsTransistoryBooking)].ForEach(b => message += b);
                        DialogService.Current.Alert(message, BankingLocalization.TransitoryAccountNotFoundTitle, false);
                    }
                }
                else
                {
                    if (result.AccountEntry != null && result.AccountEntries != null)
                    {
                        log.Debug($"{nameof(SaveAccountEntryCommand)} => Search for the last account entry.");
                        // LastAccountEntry becomes the reloaded copy that has the saved BuchungID,
                        // or null if that id is not in the list; it is the source the repeat
                        // command copies values from.
                        this.viewModel.LastAccountEntry = result.AccountEntries.ToList().Find(b => b.BuchungID == result.AccountEntry?.BuchungID);
                        log.Debug($"{nameof(SaveAccountEntryCommand)} => Last account entry found: {this.viewModel.LastAccountEntry}, ID: {this.viewModel.LastAccountEntry?.BuchungID}");
                    }
                    if (this.createNewAfterSaving)
                    {
                        log.Debug($"{nameof(SaveAccountEntryCommand)} => Start to create a new account entry.");
                        var newAccountEntry = this.viewModel.CreateNewAccountEntry();
                        log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished creating a new account entry.");
                        if (this.viewModel.CurrentAccountEntry != null)
                        {
                            log.Debug($"{nameof(SaveAccountEntryCommand)} => Start to set buchungsdatum of the current account entry to {this.viewModel.Zahlung?.ExecutionDate}.");
                            // The current entry's date is reset to the payment's execution date
                            // and then copied to the new entry, so every new entry starts on that
                            // date.
                            this.viewModel.CurrentAccountEntry.Buchungsdatum = this.viewModel.Zahlung?.ExecutionDate;
                            log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished setting buchungsdatum of the current account entry to {this.viewModel.CurrentAccountEntry.Buchungsdatum}.");
                            // A saved Einnahme leads to an Ausgabe next, and any other kind is
                            // carried over. For example, saving an Ausgabe gives a new Ausgabe,
                            // and saving an Einnahme also gives an Ausgabe.
                            if (this.viewModel.CurrentAccountEntry.AccountEntryKind != AccountEntryKind.Einnahme && newAccountEntry != null)
                            {
                                log.Debug($"{nameof(SaveAccountEntryCommand)} => Start to set AccountEntryKind of the new account entry to {this.viewModel.CurrentAccountEntry.AccountEntryKind}.");
                                newAccountEntry.AccountEntryKind = this.viewModel.CurrentAccountEntry.AccountEntryKind;
                                log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished setting AccountEntryKind of the new account entry to {newAccountEntry.AccountEntryKind}.");
                            }
                            else if (newAccountEntry != null)
                            {
                                log.Debug($"{nameof(SaveAccountEntryCommand)} => Start to set AccountEntryKind of the new account entry to {AccountEntryKind.Ausgabe}.");
                                newAccountEntry.AccountEntryKind = AccountEntryKind.Ausgabe;
                                log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished setting AccountEntryKind of the new account entry to {newAccountEntry.AccountEntryKind}.");
                            }

                            if (newAccountEntry != null)
                            {
                                log.Debug($"{nameof(SaveAccountEntryCommand)} => Start to set Buchungsdatum of the new account entry to {this.viewModel.CurrentAccountEntry.Buchungsdatum}.");
                                newAccountEntry.Buchungsdatum = this.viewModel.CurrentAccountEntry.Buchungsdatum;
                                log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished setting AccountEntryKind of the new account entry to {newAccountEntry.AccountEntryKind}.");
                            }
                            log.Debug($"{nameof(SaveAccountEntryCommand)} => Start to set IgnoreUpdatingCurrentAccountEntryOnce to false.");
                            this.viewModel.IgnoreUpdatingCurrentAccountEntryOnce = false;
                            log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished to set IgnoreUpdatingCurrentAccountEntryOnce to false.");
                        }
                        log.Debug($"{nameof(SaveAccountEntryCommand)} => Start to set current account entry to the new created account entry.");
                        // The new entry becomes current even when there was no current entry
                        // before; in that case its kind and date were not set above.
                        this.viewModel.CurrentAccountEntry = newAccountEntry;
                        log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished to set current account entry to the new created account entry. Setting the account entry kind.");
                        // The kind selector is matched to the new entry's kind; it becomes null if
                        // the list is null or has no matching kind.
                        this.viewModel.SelectedAccountEntryKind = this.viewModel.AccountEntryKinds?.Find(b => b.AccountEntryKind == newAccountEntry?.AccountEntryKind);
                        log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished to set the account entry kind.");
                    }
                }
                // ShouldCreateNewBookingTemplate is cleared only here. If AllBookingTemplates is
                // null, the flag stays set and the next save stores another template.
                if (result.BookingTemplates != null && this.viewModel.ShouldCreateNewBookingTemplate && this.viewModel.AllBookingTemplates != null)
                {
                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Started to load booking templates.");
                    this.viewModel.ShouldCreateNewBookingTemplate = false;
                    this.viewModel.AllBookingTemplates.Clear();
                    result.BookingTemplates.ForEach(b => this.viewModel.AllBookingTemplates.Add(b));
                    log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished to load booking templates.");
                }
            }

            }
            finally
            {
            log.Debug($"{nameof(SaveAccountEntryCommand)} => Finishing up.");
            // Resetting these fields means an entry supplied to the constructor is used for one
            // run only; later runs behave like a command built without an entry.
            this.currentAccountEntry = null;
            this.createNewAfterSaving = true;
            // The busy flag is cleared even if an awaited call above throws.
            this.viewModel.ModuleViewModel.IsBusy = false;
            this.viewModel.IsAccountEntryDateFocused = true;
            log.Debug($"{nameof(SaveAccountEntryCommand)} => End of finishing up.");
            }

            // This runs after finally, so an exception during the save skips the action, although
            // the busy flag is still cleared.
            if (this.additionalAction != null)
            {
                log.Debug($"{nameof(SaveAccountEntryCommand)} => Start to execute additional action.");
                this.additionalAction.Invoke(parameter);
                log.Debug($"{nameof(SaveAccountEntryCommand)} => Finished to execute additional action.");
            }
        }
    }

    class SaveAccoungEntryCommandResult
    {
        public ZahlungBuchung AccountEntry { get; set; }
        public List<ZahlungBuchung> AccountEntries { get; set; }
        public List<BuchungVorlage> BookingTemplates { get; set; }
    }
}
