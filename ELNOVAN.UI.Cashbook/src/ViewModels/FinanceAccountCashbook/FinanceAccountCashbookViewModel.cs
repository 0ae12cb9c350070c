/*
 * Edits the cashbook entries of one financial account. Activated builds the commands and the
 * module menu, refills the lookup lists from AccountsCache, builds the account entry kinds and
 * subscribes to user, mandant and editing events. Cancel and save both reset the form afterwards:
 * cancel replaces the entry with a new one, and save resets its change tracking or shows the entry
 * that has errors. SaveAndSwitchBooking saves the current entry on a BackgroundWorker, can reload
 * the account's entries, and applies the result on completion. SetSelectedSideMenuEntry keeps the
 * side menu selection in step with activation and deactivation.
 */
using ELNOVAN.CP.Accounting;
using ELNOVAN.CP.Cashbook;
using ELNOVAN.UI.Cashbook.Localization;
using ELNOVAN.UI.Cashbook.Model;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Cashbook.Commands.FinanceAccountCashbook;
using System.Linq;
using ELNOVAN.Common;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;
using System.ComponentModel;
using System.Reflection;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Common.Model;
using ConfirmOrDenyDialog = ELNOVAN.UI.Common.DialogService.ConfirmOrDenyDialog;

namespace ELNOVAN.UI.Cashbook.ViewModels.FinanceAccountCashbook
{
    public class FinanceAccountCashbookViewModel : AccountViewModelBase<Buchung, CashbookViewModel>
    {
        /// <summary>
        /// Static logger for the declaring type, used mainly by the step-by-step debug trace in
        /// SaveAndSwitchBooking.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public FinanceAccountCashbookViewModel(CashbookViewModel cashbookViewModel) : base(cashbookViewModel)
        {
        }

        /// <summary>
        /// Exposes the base class's ModuleViewModel under the cashbook-specific type.
        /// </summary>
        public CashbookViewModel CashbookViewModel => ModuleViewModel;

        #region UI-Controling-Properties

        /// <summary>
        /// Always false, so any UI bound to it stays hidden in this view.
        /// </summary>
        public bool IsRegexVisible => false;

        #endregion

        /// <summary>
        /// The balance is always shown for a financial account, unlike views where the base
        /// decides.
        /// </summary>
        public override bool ShowSaldo => true;

        /// <summary>
        /// Calls base.Activated first. Commands and menu entries are only built when the module and
        /// its menu exist, but the lookup lists, entry kinds and subscriptions are set up on every
        /// activation.
        /// </summary>
        public override void Activated()
        {
            base.Activated();

            SaldoViewType = SaldoViewType.Konto;

            if (ModuleViewModel != null && ModuleViewModel.Menu != null)
            {
                // The focus flag is cleared first and set last, so it always changes to true even
                // if it was already true, and the date field is focused again on the fresh entry.
                NewCommand = new RelayCommand(p =>
                {
                    IsAccountEntryDateFocused = false;
                    CurrentAccountEntry = CreateNewAccountEntry();
                    SelectedCostUnit = null;
                    SelectedCostUnitNr = string.Empty;
                    ContraAccountText = string.Empty;
                    IsAccountEntryDateFocused = true;
                });

                SaveCommand = new SaveAccountEntryCommand(this, null);
                DeleteCommand = new DeleteAccountEntryCommand(this);

                // The command can execute only while an entry exists. The confirmation and reset
                // happen only for an editable, valid entry with unsaved changes, so an entry with
                // errors is kept as it is.
                CancelCommand = new RelayCommand(p =>
                    {
                        if (CurrentAccountEntry != null && CurrentAccountEntry.HasChanges && !IsReadOnly && !CurrentAccountEntry.HasErrors)
                        {
                            if (
                                DialogService.Current.ConfirmOrDeny(CommonLocalization.ConfirmCancelDescription, CommonLocalization.ConfirmCancelTitel)
                                == ConfirmOrDenyDialog.ConfirmOrDenyDialogResult.Yes)
                            {
                                // Undo restores the tracked values, then ResetChanges clears the
                                // change state so HasChanges is false for the restored values.
                                CurrentAccountEntry.UndoAllChanges();
                                CurrentAccountEntry.ResetChanges();

                                // The selections are re-synced from the restored numbers. Find
                                // returns null when a number is not in the lists loaded further
                                // down, which clears the selection.
                                if (!string.IsNullOrEmpty(CurrentAccountEntry.Gegenkonto))
                                {
                                    SelectedContraAccount = AllAccounts.ToList().Find(a => a.SachkontoNr == CurrentAccountEntry.Gegenkonto);
                                }
                                else
                                {
                                    SelectedContraAccount = null;
                                }

                                if (!string.IsNullOrEmpty(CurrentAccountEntry.Kostenträger))
                                {
                                    SelectedCostUnit = AllCostUnits.ToList().Find(c => c.KostenkontoNr == CurrentAccountEntry.Kostenträger);
                                    SelectedCostUnitNr = CurrentAccountEntry.Kostenträger;
                                }
                                else
                                {
                                    SelectedCostUnit = null;
                                    SelectedCostUnitNr = string.Empty;
                                }

                                if (!string.IsNullOrEmpty(CurrentAccountEntry.SteuerCode))
                                {
                                    SelectedVat = AllVatCodes.ToList().Find(v => v.Code == CurrentAccountEntry.SteuerCode);
                                }
                                else
                                {
                                    SelectedVat = null;
                                }

                                // After the sync, the form still moves on to a new blank entry, so
                                // the restored entry is not kept as the current one.
                                CurrentAccountEntry = CreateNewAccountEntry();
                            }
                        }
                    },
                    p => CurrentAccountEntry != null);

                // IsBookingTemplateDialogShown is true only while the template selection call
                // runs, and the current booking text is passed to it.
                ShowBookingTemplatesCommand =
                    new RelayCommand(p =>
                    {
                        IsBookingTemplateDialogShown = true;
                        DialogService.Current.SelectBookingTemplate(this, CurrentAccountEntry.Buchungstext);
                        IsBookingTemplateDialogShown = false;
                    });

                ClearVatSelectionCommand =
                    new RelayCommand(o =>
                    {
                        SelectedVat = null;
                    });

                // Copies data from the previous entry into the current one.
                RepeatDataFromLastAccountEntryCommand = new RepeatDataFromLastAccountEntryCommand(this);

                IsNewBookingTemplateVisible = true;

                #region Menu-Commands

                // The menu is cleared first, so repeated activations don't add duplicate entries.
                // The shortcut strings are passed to each menu entry as display text.
                ModuleViewModel.Menu.Clear();
                ModuleViewModel.Menu.Add(new MenuViewModel(    CashbookLocalization.New,
                                                            NewCommand,
                                                            "Ctrl+N"));
                ModuleViewModel.Menu.Add(new MenuViewModel(   CashbookLocalization.Save,
                                                            SaveCommand,
                                                            "Ctrl+S  Ctrl+Enter")
                                                            { Tag = CommonLocalization.Save });
                ModuleViewModel.Menu.Add(new MenuViewModel(   CashbookLocalization.Delete,
                                                            DeleteCommand,
                                                            "Ctrl+D"));
                ModuleViewModel.Menu.Add(new MenuViewModel(   CashbookLocalization.Cancel,
                                                            CancelCommand,
                                                            "Esc"));
                #endregion

                #region Export-Commands

                // The export entry uses fixed text rather than a localized resource, and its
                // command awaits the Excel export.
                ModuleViewModel.Menu.Add(new MenuViewModel("Export als Excel", new RelayCommand(async p =>
                    {
                        await ExportAsExcelAsync();
                    })));
                #endregion
            }

            // Each lookup list is cleared and refilled from AccountsCache on every activation, so
            // later cache changes show up. Accounts, cost units and VAT codes are the active ones,
            // but booking templates are all templates.
            AllAccounts.Clear();
            AccountsCache.AllActiveNominalAccounts.ForEach(n => AllAccounts.Add(n));

            AllCostUnits.Clear();
            AccountsCache.AllActiveCostUnits.ForEach(n => AllCostUnits.Add(n));

            AllVatCodes.Clear();
            AccountsCache.AllActiveVatCodes.ForEach(n => AllVatCodes.Add(n));

            AllBookingTemplates.Clear();
            AccountsCache.AllBookingTemplates.ForEach(n => AllBookingTemplates.Add(n));

            // Each kind pairs an AccountEntryKind with a predicate over an account's flags.
            // Because the AccountBalance predicate always returns false, no account matches that
            // kind. For example, an account with IsKontoErfolg set matches EarningsExpenses.
            AccountEntryKinds.Clear();
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.Unspecified, CommonLocalization.AccountEntryTypeUnspecified,
                s => s.IsKontoUnbestimmt || s.IsTitleUnbestimmt));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.AccountBalance, CommonLocalization.AccountEntryTypeAccountBalance,
                s => false));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.EarningsExpenses, CommonLocalization.AccountEntryTypeEarningsExpenses,
                s => s.IsKontoErfolg || s.IsTitleErfolg));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.PrivateExpenses, CommonLocalization.AccountEntryTypePrivateExpenses,
                s => s.IsKontoPrivat || s.IsTitlePrivat));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.FinancialTransactions, CommonLocalization.AccountEntryTypeFinancialTransactions,
                s => s.IsKontoFinanz || s.IsTitleFinanz));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.Investigations, CommonLocalization.AccountEntryTypeInvestigations,
                s => s.IsKontoInvestition || s.IsTitleInvestition));

            // Runs only after the kinds list is rebuilt, so the selection is made from the fresh
            // list.
            SelectCurrentAccountEntryKind();

            // Marks this account's side menu item as selected and records it as the current action
            // name.
            SetSelectedSideMenuEntry(true);
            SecurityUserCache.Current.PropertyChanged += OnSecurityUserPropertyChanged;
            SecurityUserCache.Current.CurrentMandant.PropertyChanged += OnCurrentMandantPropertyChanged;

            // Booking dates stay editable in this view, and OnFinishedEditing reacts when
            // RaiseEditingFinished is called.
            CanEditBookingDate = true;
            FinishedEditing += OnFinishedEditing;
        }

        public override void Deactivated()
        {
            // Unselects the side menu item before the base deactivation runs.
            SetSelectedSideMenuEntry(false);
            base.Deactivated();
        }
		
		/// <summary>
		/// DoWork runs on a thread-pool thread and only builds a SaveAccoungEntryCommandResult.
		/// RunWorkerCompleted applies that result to the bound collections and current entry.
		/// </summary>
		protected override void SaveAndSwitchBooking()
        {
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += (s, args) =>
            {
                Accounting accounting = new Accounting();
                SaveAccoungEntryCommandResult result = new SaveAccoungEntryCommandResult();

                log.Debug("SaveAndSwitchBooking => Async part started.");
                if (CurrentAccountEntry != null)
                {
                    log.Debug($"SaveAndSwitchBooking => Setting account to {FinancialAccount?.SachkontoNr}.");
                    // Before saving, the entry is bound to this view's financial account and the
                    // selected entry kind, so the saved entry always carries both.
                    CurrentAccountEntry.Konto = FinancialAccount?.SachkontoNr;
                    log.Debug($"SaveAndSwitchBooking => Finished setting account to {CurrentAccountEntry.Konto}.");
                    CurrentAccountEntry.AccountEntryKind = SelectedAccountEntryKind.AccountEntryKind;
                    log.Debug("SaveAndSwitchBooking => Finished setting account entry kind.");
                }

                log.Debug($"{nameof(SaveAndSwitchBooking)} => Start saving account entry. Id: {CurrentAccountEntry.Id}, ShowAccountKind: {ShowAccountKind}, ShowCostUnit: {ShowCostUnit}, ShowVatCode: {ShowVatCode}");
                // The async save is waited on synchronously, which blocks the worker thread rather
                // than the UI thread.
                result.AccountEntry = accounting.SaveAccountEntryAsync(CurrentAccountEntry, SecurityUserCache.Current, ShowAccountKind, ShowCostUnit, ShowVatCode, false).GetAwaiter().GetResult();
                log.Debug($"{nameof(SaveAndSwitchBooking)} => Finished saving account entry. Id: {CurrentAccountEntry.Id}, ShowAccountKind: {ShowAccountKind}, ShowCostUnit: {ShowCostUnit}, ShowVatCode: {ShowVatCode}");

                // Entries are reloaded only when CurrentAccountEntryTemp is set. They are read for
                // the current mandant, the user's accounting period and this account's
                // SachkontoNr.
                if (CurrentAccountEntryTemp != null)
                {
                    ELNOVAN.CP.Cashbook.Cashbook cb = new ELNOVAN.CP.Cashbook.Cashbook();
                    log.Debug("SaveAndSwitchBooking => Start getting account entries.");
                    result.AccountEntries = cb.GetAccountEntries(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandantID,
                        SecurityUserCache.Current.CurrentAccountingDateBegin, SecurityUserCache.Current.CurrentAccountingDateEnd, FinancialAccount.SachkontoNr);
                    log.Debug($"{nameof(SaveAndSwitchBooking)} => Finished getting account entries. Count: {result.AccountEntries?.Count}");
                }
                log.Debug("SaveAndSwitchBooking => Setting result and finishing async part.");
                args.Result = result;
            };
            // An exception thrown in DoWork arrives here as args.Error. It is logged and shown in
            // an alert, and the method returns without touching the list or the current entry.
            bw.RunWorkerCompleted += (s, args) =>
            {
                log.Debug("SaveAndSwitchBooking => Async part completed.");
                if (args.Error != null)
                {
                    log.Error("SaveAndSwitchBooking => Saving or reloading account entries failed.", args.Error);
                    DialogService.Current.Alert(args.Error.Message, string.Empty, false);
                    return;
                }
                if (args.Result is SaveAccoungEntryCommandResult result)
                {
                    if (result.AccountEntries != null)
                    {
                        log.Debug("SaveAndSwitchBooking => Start ignoring updating current account entry.");
                        // The ignore flag is true only while the list is cleared, and it is reset
                        // before the reloaded entries are added.
                        IgnoreUpdatingCurrentAccountEntry = true;
                        log.Debug("SaveAndSwitchBooking => Clearing account entries.");
                        AccountingEntries.Clear();
                        IgnoreUpdatingCurrentAccountEntry = false;
                        log.Debug("SaveAndSwitchBooking => End ignoring updating current account entry.");
                        result.AccountEntries.ForEach(b => AccountingEntries.Add(b));
                        log.Debug("SaveAndSwitchBooking => Finished adding new account entries.");
                    }

                    log.Debug("SaveAndSwitchBooking => Checking if current entry has errors.");
                    // If the saved entry has errors and the list was reloaded, the matching
                    // reloaded entry (by BuchungID) becomes current; Find yields null when none
                    // matches. Without a reload, the returned entry with errors is used directly.
                    // Otherwise the current entry's changes are reset.
                    if (result.AccountEntry != null && result.AccountEntries != null && result.AccountEntry.HasErrors)
                    {
                        log.Debug("SaveAndSwitchBooking => Setting current entry with errors.");
                        SetCurrentAccountEntry(result.AccountEntries.ToList().Find(b => b.BuchungID == result.AccountEntry.BuchungID));
                        log.Debug("SaveAndSwitchBooking => Finished setting current entry with errors.");
                    }
                    else if (result.AccountEntry != null && result.AccountEntry.HasErrors)
                    {
                        log.Debug("SaveAndSwitchBooking => Setting current entry with errors2.");
                        SetCurrentAccountEntry(result.AccountEntry);
                        log.Debug("SaveAndSwitchBooking => Finished setting current entry with errors2.");
                    }
                    else if (CurrentAccountEntry != null)
                    {
                        log.Debug("SaveAndSwitchBooking => Resetting current entry with changes.");
                        CurrentAccountEntry.ResetChanges();
                        log.Debug("SaveAndSwitchBooking => Finished resetting current entry.");
                    }

                    if (result.AccountEntry != null)
                    {
                        log.Debug("SaveAndSwitchBooking => Raising editing finished.");
                        // Passes true only when the saved entry has no errors, so listeners can
                        // tell a successful save from a failed one.
                        RaiseEditingFinished(result != null && !result.AccountEntry.HasErrors);
                        log.Debug("SaveAndSwitchBooking => Finished raising editing finished.");
                    }
                }
            };
            bw.RunWorkerAsync();
        }

        /// <summary>
        /// Finds the finance accounts group by its localized name, then the sub item whose Name
        /// equals FinancialAccount.AccountText. If either is missing, nothing changes.
        /// </summary>
        private void SetSelectedSideMenuEntry(bool isSelected)
        {           
            var financeAccounts = ModuleViewModel.SideMenuViewModel.SideMenuItems.ToList().Find(c => c.Name == CashbookLocalization.FinanceAccounts) as CashbookSideMenuItem;

            if (financeAccounts != null)
            {
                var item = financeAccounts.SubItems.ToList().Find(c => c.Name == FinancialAccount.AccountText) as SideMenuItemBase;

                if (item != null)
                {
                    item.IsSelected = isSelected;

                    if (isSelected)
                    {
                        // Only selecting records the action name; unselecting leaves
                        // CurrentActionName as it was.
                        SecurityUserCache.Current.CurrentActionName = item.Name;
                    }
                }
            }
        }
    }
}
