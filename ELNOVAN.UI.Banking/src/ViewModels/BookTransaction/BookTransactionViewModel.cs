/*
 * Books one bank statement line, held in Kontoabgleich, into accounting entries and keeps the
 * module menu and lookup lists in step with that work. Activated does the setup. It reloads the
 * bookings the statement line already references and derives the total amount from its Gutschrift
 * and Belastung. It builds the New, Save, Delete, Cancel, template and VAT commands and rebuilds
 * the menu. It refills the account, cost unit, VAT and template lists from AccountsCache and
 * subscribes to change events. CalculateRestBalance extends the base result with the already
 * booked entries, and Save acts only once that rest balance is exactly zero. Kontoabgleich has to
 * be assigned before Activated runs, because the booked entries, the total and the New/Save/Delete
 * menu entries all depend on it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Banking.Commands.BookTransaction;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Helper;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.Model;
using ELNOVAN.UI.Common.ViewModels;
using log4net;
using Telerik.ReportViewer.Common;
using Telerik.Windows.Diagrams.Core;


namespace ELNOVAN.UI.Banking.ViewModels.BookTransaction
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    using Kontoauszug = ELNOVAN.Common.Banking.Kontoauszug;
    /// <summary>
    /// Responsible class for all in relation with the book transaction process.
    /// </summary>
    /// <seealso cref="ELNOVAN.UI.Common.ViewModels.AccountViewModelBase{ELNOVAN.Common.Banking.ZahlungBuchung, ELNOVAN.UI.Banking.ViewModels.BankingViewModel}" />
    public class BookTransactionViewModel : AccountViewModelBase<ZahlungBuchung, BankingViewModel>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="BookTransactionViewModel" /> class.
        /// </summary>
        /// <param name="bankingViewModel">Represents the view model of the corresponding module.</param>
        public BookTransactionViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        { }

        #endregion

        #region Properties

        /// <summary>
        /// Backing field for the statement line being booked. It is read by Activated and by the
        /// New, Save and Cancel commands.
        /// </summary>
        private Kontoauszug kontoabgleich;
        /// <summary>
        /// Gets or sets the kontoabgleich account transaction.
        /// </summary>
        /// <value>
        /// The account transaction.
        /// </value>
        public Kontoauszug Kontoabgleich
        {
            get { return kontoabgleich; }
            // Assigning a new statement line reloads nothing by itself; booked entries, totals and
            // menu entries are only rebuilt by the next call to Activated.
            set { Set(() => Kontoabgleich, ref kontoabgleich, value); }
        }

        /// <summary>
        /// Contains all the matching booking patterns which ones has been found on the kontoabgleich.
        /// </summary>
        private readonly ObservableCollection<BuchungVorlage> filteredBuchungVorlageList = new ObservableCollection<BuchungVorlage>();

        /// <summary>
        /// Gets the filtered buchung vorlage list.
        /// </summary>
        /// <value>
        /// The filtered buchung vorlage list.
        /// </value>
        public ObservableCollection<BuchungVorlage> FilteredBuchungVorlageList
        {
            // The field is readonly, so this always returns the same collection instance and
            // bindings to it stay attached.
            get { return filteredBuchungVorlageList; }
        }

        /// <summary>
        /// Gets a value indicating whether [can show account balance].
        /// </summary>
        /// <value>
        /// <c>true</c> if [can show account balance]; otherwise, <c>false</c>.
        /// </value>
        public override Boolean CanShowAccountBalance
        {
            // Always false here, so this view never offers the account balance, whatever the base
            // class returns.
            get { return false; }
        }

        /// <summary>
        /// Gets the already booked account entries on the kontoauszug entry.
        /// </summary>
        /// <value>
        /// The booked account entries.
        /// </value>
        public ObservableCollection<Buchung> BookedAccountingEntries
        {
            // Filled in Activated from Kontoabgleich.ReferencedBookingList and summed by
            // CalculateRestBalance to net out what is already booked.
            get { return bookedAccountingEntries; }
        }

        // ReSharper disable once InconsistentNaming
        private readonly ObservableCollection<Buchung> bookedAccountingEntries =
            new ObservableCollection<Buchung>();

        /// <summary>
        /// Gets a value indicating whether [show booked account entries].
        /// </summary>
        /// <value>
        /// <c>true</c> if [show booked account entries]; otherwise, <c>false</c>.
        /// </value>
        public Boolean ShowBookedAccountEntries
        {
            // Derived from the collection and raises no notification of its own, so Activated
            // raises the change by hand after refilling the list.
            get { return BookedAccountingEntries.Any(); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Defines the callback action which is responsible for setting the new kontoabgleich entry which
        /// should be processed.
        /// </summary>
        public override void Activated()
        {
            base.Activated();

            log.Debug("BookTransactionViewModel.Activated => Started to clear booked account entries.");
            // Cleared on every activation so bookings of a previously shown statement line don't
            // carry over to this one.
            BookedAccountingEntries.Clear();
            log.Debug("BookTransactionViewModel.Activated => Finished to clear booked account entries.");

            if (Kontoabgleich != null)
            {
                log.Debug("BookTransactionViewModel.Activated => Adding referenced booking list.");
                // OfType keeps only the Buchung items of the referenced list, skipping nulls and
                // objects of other types.
                Kontoabgleich.ReferencedBookingList.OfType<Buchung>().ForEach(BookedAccountingEntries.Add);
                log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(Activated)} => Finished adding referenced booking list. Count: {BookedAccountingEntries?.Count}");
            }

            log.Debug("BookTransactionViewModel.Activated => Start property changed of property ShowBookedAccountEntries.");
            // ShowBookedAccountEntries is computed from the list just refilled, so its change has
            // to be announced explicitly for the view to update.
            OnPropertyChanged(GetPropertyName(() => ShowBookedAccountEntries));
            log.Debug("BookTransactionViewModel.Activated => Finished property changed of property ShowBookedAccountEntries.");

            TotalAmountChf = 0.00M;

            log.Debug("BookTransactionViewModel.Activated => Start to add property changed event handler.");
            // Hooks the handler below that adds or removes the Delete menu entry whenever
            // CurrentAccountEntry changes.
            PropertyChanged += OnPropertyChanged;
            log.Debug("BookTransactionViewModel.Activated => Finished to add property changed event handler.");

            SaldoViewType = SaldoViewType.InputTotalAmount;
            // Reset so a "create template" choice made for an earlier statement line doesn't
            // trigger template creation on this one's save.
            ShouldCreateNewBookingTemplate = false;

            log.Debug("BookTransactionViewModel.Activated => Start to calculate the total amount.");
            // Total is Belastung minus Gutschrift, and a missing value counts as 0; e.g.
            // Gutschrift 200 with no Belastung gives -200, and Belastung 50 with no Gutschrift
            // gives 50.
            TotalAmountChf = 0.00M;
            TotalAmountChf -= Kontoabgleich?.Gutschrift != null ? Kontoabgleich.Gutschrift.Value : 0;
            TotalAmountChf += Kontoabgleich?.Belastung != null ? Kontoabgleich.Belastung.Value : 0;
            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(Activated)} => Finished to calculate the total amount. Total Amount: {TotalAmountChf}");

            // The header text comes from the localized format string filled with the total just
            // calculated.
            TotalAmountHeader = String.Format(CommonLocalization.TotalAmountChf, TotalAmountChf);
            log.Debug($"BookTransactionViewModel.Activated => Finished to calculate the total amount header. Header: {TotalAmountHeader}");

            log.Debug("BookTransactionViewModel.Activated => Start to add the cancel button.");
            // CancelAsync only switches back to the Kontoabgleich view; unlike CancelCommand it
            // undoes nothing on the current entry.
            ModuleViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Cancel, new RelayCommand(async p => await CancelAsync(), null)));
            log.Debug("BookTransactionViewModel.Activated => Finished to add the cancel button.");

            // The commands and the rebuilt menu are only set up when both the module view model
            // and its menu exist.
            if (ModuleViewModel != null &&
                ModuleViewModel.Menu != null)
            {
                log.Debug("BookTransactionViewModel.Activated => Start to add the new command.");
                // New entry: dated on the statement line's TransactionDate, made current, then
                // given the freshly recalculated rest balance. It is only placed in the menu when
                // Kontoabgleich is set, which its direct TransactionDate read relies on.
                NewCommand = new RelayCommand(p =>
                    {
                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(NewCommand)} => Started.");
                        // The focus flag is turned off here and back on at the end, so the date
                        // field gets a fresh true value after the entry has been replaced.
                        IsAccountEntryDateFocused = false;

                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(NewCommand)} => Create new account entry.");
                        var newAccountEntry = CreateNewAccountEntry();
                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(NewCommand)} => Finished creating new account entry.");
                        
                        newAccountEntry.Buchungsdatum = Kontoabgleich.TransactionDate;
                        IgnoreUpdatingCurrentAccountEntryOnce = false;
                        CurrentAccountEntry = newAccountEntry;

                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(NewCommand)} => Calculate rest balance.");
                        // The rest balance, including already booked entries, is recalculated
                        // before SetRestBalance is called with the new entry.
                        CalculateRestBalance();
                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(NewCommand)} => Finished calculating rest balance. Start to set rest balance.");

                        SetRestBalance(newAccountEntry);
                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(NewCommand)} => Finished setting rest balance.");

                        IsAccountEntryDateFocused = true;
                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(NewCommand)} => Finished.");
                    }, null);
                log.Debug("BookTransactionViewModel.Activated => Finished to add the new command.");

                log.Debug("BookTransactionViewModel.Activated => Start to add the save command.");
                SaveCommand = new SaveTransactionEntryCommand(
                    this,
                    null,
                    p =>
                        {
                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(SaveCommand)} => Started.");
                            // Save does anything only at an exact zero rest balance; e.g. a total
                            // of 100 with 60 booked leaves 40 and the command just logs and
                            // returns.
                            if (RestBalance == 0.00M)
                            {
                                log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(SaveCommand)} => RestBalance is zero.");

                                // With template creation chosen, the create-template view is
                                // prefilled from the statement line and the last entry, then
                                // shown. The view switch happens even when Kontoabgleich or the
                                // target view model is null.
                                if (ShouldCreateNewBookingTemplate)
                                {
                                    log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(SaveCommand)} => Start to create new booking template.");
                                    if (Kontoabgleich != null)
                                    {
                                        if (ModuleViewModel?.KontoabgleichCreateBookingTemplateViewModel != null)
                                        {
                                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(SaveCommand)} => Start to create zuordnungskriterium.");

                                            // Statement text and additional text are joined by a
                                            // newline, and a null part concatenates as empty; e.g.
                                            // "Miete" and null give "Miete\n".
                                            var zuordnungskriterium = Kontoabgleich?.Buchungstext + "\n" +
                                                                      Kontoabgleich?.Zusatztext;
                                            ModuleViewModel.KontoabgleichCreateBookingTemplateViewModel.Zuordnungskriterium = zuordnungskriterium;
                                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(SaveCommand)} => Finished to create zuordnungskriterium: {zuordnungskriterium}");

                                            // The template copies the posting values of
                                            // LastAccountEntry. Fallbacks are
                                            // AccountEntryKind.None for the kind, an empty string
                                            // for the financial account and false for
                                            // Saldobuchung, and the mandant comes from the current
                                            // user cache.
                                            ModuleViewModel.KontoabgleichCreateBookingTemplateViewModel.BuchungVorlage =
                                                new BuchungVorlage
                                                    {
                                                        AccountEntryKind = SelectedAccountEntryKind?.AccountEntryKind ?? AccountEntryKind.None,
                                                        CurrentFinanzkonto = FinancialAccount != null ? FinancialAccount.KontoNr : string.Empty,
                                                        Buchungstext = LastAccountEntry?.Buchungstext,
                                                        Gegenkonto = LastAccountEntry?.Gegenkonto,
                                                        Haben = LastAccountEntry?.Haben,
                                                        Soll = LastAccountEntry?.Soll,
                                                        Journal = LastAccountEntry?.Journal,
                                                        Konto = LastAccountEntry?.Konto,
                                                        Kostenträger = LastAccountEntry?.Kostenträger,
                                                        MandantID = SecurityUserCache.Current.CurrentMandantID,
                                                        Mandant = SecurityUserCache.Current.CurrentMandant,
                                                        Saldobuchung = LastAccountEntry?.Saldobuchung ?? false,
                                                        SteuerArt = LastAccountEntry?.SteuerArt,
                                                        SteuerBetrag = LastAccountEntry?.SteuerBetrag,
                                                        SteuerCode = LastAccountEntry?.SteuerCode,
                                                        SteuerSatz = LastAccountEntry?.SteuerSatz
                                                    };

                                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(SaveCommand)} => Finished to initialize buchungsvorlage.");
                                        }
                                    }

                                    log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(SaveCommand)} => Switch to the kontoablgeich create booking template view.");
                                    ModuleViewModel.BankingViewType = BankingViewType.KontoabgleichCreateBookingTemplate;
                                    log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(SaveCommand)} => Finished to switch to the kontoablgeich create booking template view.");
                                }
                                else if (CancelCommand != null)
                                {
                                    log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(SaveCommand)} => Execute the cancel action.");
                                    CancelCommand.Execute(null);
                                    log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(SaveCommand)} => Finished to execute the cancel action.");
                                }
                            }
                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(SaveCommand)} => Finished.");
                        });
                log.Debug("BookTransactionViewModel.Activated => Finished to add the new button.");

                DeleteCommand = new DeleteTransactionEntryCommand(this);

                // Undoes and then resets the current entry's changes, realigns contra account,
                // cost unit and VAT selections to the restored values, and switches back. It can
                // only execute while a current entry exists.
                CancelCommand = new RelayCommand(p =>
                    {
                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Started.");
                        if (CurrentAccountEntry != null)
                        {
                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Start undoing all changes.");
                            CurrentAccountEntry.UndoAllChanges();
                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Finished undoing all changes. Start to reset all changes.");
                            CurrentAccountEntry.ResetChanges();
                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Finished resetting all changes.");

                            if (!String.IsNullOrEmpty(CurrentAccountEntry.Gegenkonto))
                            {
                                log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Start to select the contra account.");
                                // Find returns null when no active account has that number,
                                // leaving the selection empty while the number field still shows
                                // the entry's Gegenkonto.
                                SelectedContraAccount = AllAccounts.ToList().Find(a => a.SachkontoNr == CurrentAccountEntry.Gegenkonto);
                                SelectedContraAccountNr = CurrentAccountEntry.Gegenkonto;
                                log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Finished to select the contra account: {SelectedContraAccountNr}");
                            }
                            else
                            {
                                log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Start to select the contra account to nothing.");
                                SelectedContraAccount = null;
                                SelectedContraAccountNr = String.Empty;
                                log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Finished to select the contra account to nothing.");
                            }

                            if (!String.IsNullOrEmpty(CurrentAccountEntry.Kostenträger))
                            {
                                log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Start to select the cost unit.");
                                // As with the contra account, an unknown cost unit number yields a
                                // null selection but keeps the number text.
                                SelectedCostUnit = AllCostUnits.ToList().Find(c => c.KostenkontoNr == CurrentAccountEntry.Kostenträger);
                                SelectedCostUnitNr = CurrentAccountEntry.Kostenträger;
                                log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Finished to select the cost unit: {SelectedCostUnitNr}");
                            }
                            else
                            {
                                log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Start to select the cost unit to nothing.");
                                SelectedCostUnit = null;
                                SelectedCostUnitNr = String.Empty;
                                log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Finished to select the cost unit to nothing.");
                            }

                            if (!String.IsNullOrEmpty(CurrentAccountEntry.SteuerCode))
                            {
                                log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Start to select the vat code.");
                                // VAT has only an object selection, no separate number field; a
                                // null AllVatCodes or an unmatched code leaves SelectedVat null.
                                SelectedVat = AllVatCodes?.ToList().Find(v => v.Code == CurrentAccountEntry.SteuerCode);
                                log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Finished to select the vat code.");
                            }
                            else
                            {
                                log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Start to set the vat code to nothing.");
                                SelectedVat = null;
                                log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Finished to set the vat code to nothing.");
                            }

                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Switch to kontoabgleich.");
                            // The view only switches back when there was a current entry to
                            // restore; otherwise the command leaves the view unchanged.
                            ModuleViewModel.BankingViewType = BankingViewType.Kontoabgleich;
                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Finished to switch to kontoabgleich.");
                        }
                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(CancelCommand)} => Finished.");
                    },
                                                p => CurrentAccountEntry != null);

                // Offers booking templates in a dialog: the regex templates, then the plain ones,
                // are passed as the full list. Those whose text contains the current booking text
                // are passed as the matches. Soll and Haben are snapshotted first and written back
                // afterwards, so choosing a template doesn't replace amounts already typed in.
                ShowBookingTemplatesCommand = new RelayCommand(p =>
                    {
                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(ShowBookingTemplatesCommand)} => Started.");
                        var soll = CurrentBooking?.Soll;
                        var haben = CurrentBooking?.Haben;
                        var steuerBetrag = CurrentBooking?.SteuerBetrag;

                        //Add filtered and unfiltered AllBookingTemplates
                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(ShowBookingTemplatesCommand)} => Adding booking templates.");
                        var AllTmpBuchungVorlage = new List<BuchungVorlage>();
                        AllTmpBuchungVorlage.AddRange(AccountsCache.AllBookingTemplatesWithRegex);
                        AllTmpBuchungVorlage.AddRange(AccountsCache.AllBookingTemplates);
                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(ShowBookingTemplatesCommand)} => Finished adding booking templates. Select filtered list");

                        // Matching is a case-insensitive substring test; e.g. booking text "miete"
                        // matches a template text "Miete Büro". An empty booking text gives no
                        // matches, though the full list is still offered.
                        List<BuchungVorlage> matchingTemplates =
                            !string.IsNullOrEmpty(CurrentBooking?.Buchungstext)
                                ? AllTmpBuchungVorlage.Where(l =>
                                                                (l.Buchungstext ?? String.Empty).ToLower().Contains(CurrentBooking.Buchungstext.ToLower()))
                                                       .ToList()
                                : new List<BuchungVorlage>();
                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(ShowBookingTemplatesCommand)} => Finished selecting filtered list");

                        // Raised only while the dialog is open and cleared after it, whether or
                        // not a template was picked.
                        IsBookingTemplateDialogShown = true;

                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(ShowBookingTemplatesCommand)} => Starting dialog");
                        // The call returns the picked template, with null meaning the dialog was
                        // cancelled. The callback lets a template be edited instead of applied.
                        var bookingTemplate = DialogService.Current.SelectFilteredBookingTemplate(
                            matchingTemplates,
                            AllTmpBuchungVorlage,
                            async b =>
                                {
                                    // Editing a template hands it to the edit view model and
                                    // switches the module to the template edit view.
                                    ModuleViewModel.KontoabgleichEditBookingTemplateViewModel.BuchungVorlage = b;
                                    ModuleViewModel.BankingViewType = BankingViewType.KontoabgleichEditBookingTemplate;
                                },
                            true);
                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(ShowBookingTemplatesCommand)} => Finishing dialog");

                        if (bookingTemplate != null &&
                            CurrentBooking != null) //null means cancel
                        {
                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(ShowBookingTemplatesCommand)} => Set booking template");
                            SelectedBookingTemplate = bookingTemplate;
                            // SetBookingTemplate also keeps Soll and Haben, so the amounts survive
                            // both this call and the restore below.
                            SetBookingTemplate();
                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(ShowBookingTemplatesCommand)} => Finished setting booking template");
                        }

                        IsBookingTemplateDialogShown = false;

                        if (CurrentBooking != null)
                        {
                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(ShowBookingTemplatesCommand)} => Set soll/haben/vat amount");
                            // Puts back the amounts captured before the dialog opened, even when
                            // it was cancelled.
                            CurrentBooking.Soll = soll;
                            CurrentBooking.Haben = haben;
                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(ShowBookingTemplatesCommand)} => Finished setting soll/haben/vat amount");
                        }

                        log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(ShowBookingTemplatesCommand)} => Finished.");
                    }, null);

                ClearVatSelectionCommand = new RelayCommand(
                    o =>
                        {
                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(ClearVatSelectionCommand)} => Started.");
                            SelectedVat = null;
                            log.Debug($"{nameof(BookTransactionViewModel)}.{nameof(ClearVatSelectionCommand)} => Finished.");
                        }, null);

                // The flag is set whenever the commands are built.
                IsNewBookingTemplateVisible = true;

                log.Debug("BookTransactionViewModel.Activated => Start clearing menu entries.");
                // The menu is rebuilt from scratch. New, Save and Delete are only added for an
                // assigned statement line, while Cancel is always added.
                ModuleViewModel.Menu.Clear();

                if (Kontoabgleich != null)
                {
                    log.Debug("BookTransactionViewModel.Activated => Adding menu entries.");
                    ModuleViewModel.Menu.Add(new MenuViewModel(BankingLocalization.MenuNew, NewCommand,
                                                               "Ctrl+N"));
                    // The Tag carries the localized Save text alongside the menu's own header.
                    ModuleViewModel.Menu.Add(new MenuViewModel(BankingLocalization.MenuSave, SaveCommand,
                                                               "Ctrl+S  Ctrl+Enter") { Tag = CommonLocalization.Save });
                    ModuleViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Delete, DeleteCommand,
                                                               "Ctrl+D"));
                }
                ModuleViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Cancel, CancelCommand,
                                                               "Esc"));
                log.Debug("BookTransactionViewModel.Activated => Finished adding menu entries.");
            }

            log.Debug("BookTransactionViewModel.Activated => Start to set nominal accounts");
            // Lookup lists are refilled from AccountsCache on each activation; a null cache list
            // for accounts, cost units or VAT codes simply leaves that list empty.
            AllAccounts.Clear();
            AccountsCache.AllActiveNominalAccounts?.ForEach(n => AllAccounts.Add(n));
            log.Debug("BookTransactionViewModel.Activated => Finished to set nominal accounts");

            log.Debug("BookTransactionViewModel.Activated => Start to set cost units");
            AllCostUnits.Clear();
            AccountsCache.AllActiveCostUnits?.ForEach(n => AllCostUnits.Add(n));
            log.Debug("BookTransactionViewModel.Activated => Finished to set cost units");

            log.Debug("BookTransactionViewModel.Activated => Start to set vat codes");
            AllVatCodes.Clear();
            AccountsCache.AllActiveVatCodes?.ForEach(n => AllVatCodes.Add(n));
            log.Debug("BookTransactionViewModel.Activated => Finished to set vat codes");

            log.Debug("BookTransactionViewModel.Activated => Start to set booking templates");
            AllBookingTemplates.Clear();
            // Unlike the three lists above, AllBookingTemplates is read without a
            // null-conditional.
            AccountsCache.AllBookingTemplates.ForEach(n => AllBookingTemplates.Add(n));
            log.Debug("BookTransactionViewModel.Activated => Finished to set booking templates");

            log.Debug("BookTransactionViewModel.Activated => Adding property changed");
            // Listens for changes of the logged-in user and of the current mandant through
            // handlers defined outside this class.
            SecurityUserCache.Current.PropertyChanged += OnSecurityUserPropertyChanged;
            SecurityUserCache.Current.CurrentMandant.PropertyChanged += OnCurrentMandantPropertyChanged;
            log.Debug("BookTransactionViewModel.Activated => Finished adding property changed");

            log.Debug("BookTransactionViewModel.Activated => Adding on finished.");
            // Subscribes OnFinishedEditing, defined outside this class, to the FinishedEditing
            // event.
            FinishedEditing += OnFinishedEditing;
            log.Debug("BookTransactionViewModel.Activated => Finished adding on finished.");

            // The entry kinds are rebuilt each time; each pairs a kind, its localized label and a
            // test on an account's Konto or Title flag for that kind.
            AccountEntryKinds.Clear();
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.Unspecified,
                CommonLocalization.
                    AccountEntryTypeUnspecified,
                s => s.IsKontoUnbestimmt || s.IsTitleUnbestimmt));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.EarningsExpenses,
                CommonLocalization.
                    AccountEntryTypeEarningsExpenses,
                s => s.IsKontoErfolg || s.IsTitleErfolg));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.PrivateExpenses,
                CommonLocalization.
                    AccountEntryTypePrivateExpenses,
                s => s.IsKontoPrivat || s.IsTitlePrivat));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.FinancialTransactions,
                CommonLocalization.
                    AccountEntryTypeFinancialTransactions,
                s => s.IsKontoFinanz || s.IsTitleFinanz));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.Investigations,
                CommonLocalization.
                    AccountEntryTypeInvestigations,
                s => s.IsKontoInvestition || s.IsTitleInvestition));

            log.Debug("BookTransactionViewModel.Activated => Finished adding account entry kinds.");

            // Runs after the kind list is rebuilt so the selection is made against the current
            // items.
            SelectCurrentAccountEntryKind();

            log.Debug("BookTransactionViewModel.Activated => Finished selecting account entry kind.");

            // Tells bindings to re-read ShowVatCode after the VAT codes and account kinds were
            // reloaded.
            OnPropertyChanged(GetPropertyName(() => ShowVatCode));
        }

        /// <summary>
        /// Starts from the base rest balance, then subtracts all Haben and adds all Soll of the
        /// already booked entries. Sum over nullable decimals skips nulls and gives 0 for an empty
        /// list; e.g. base 100 with booked Soll 30 and Haben 10 yields 100 - 10 + 30 = 120.
        /// </summary>
        public override void CalculateRestBalance()
        {
            base.CalculateRestBalance();

            var somOfSollEntries = BookedAccountingEntries.Sum(b => b.Soll);
            var somOfHabenEntries = BookedAccountingEntries.Sum(b => b.Haben);

            if (somOfHabenEntries.HasValue)
                RestBalance -= somOfHabenEntries.Value;
            if (somOfSollEntries.HasValue)
                RestBalance += somOfSollEntries.Value;
        }

        /// <summary>
        /// Applies the selected template through BookingTemplateHelper but keeps the Soll and Haben
        /// captured before, so a template never overrides entered amounts.
        /// </summary>
        protected override void SetBookingTemplate()
        {
            //Backup manual entered values
            var soll = CurrentBooking?.Soll;
            var haben = CurrentBooking?.Haben;
            var steuerBetrag = CurrentBooking?.SteuerBetrag;

            BookingTemplateHelper.SetBookingTemplate(this);

            if (CurrentBooking != null)
            {
                CurrentBooking.Soll = soll;
                CurrentBooking.Haben = haben;
            }
        }

        /// <summary>
        /// Saving a single booking and switching to the next one is not done in this view.
        /// </summary>
        protected override void SaveAndSwitchBooking()
        {
        }

        /// <summary>
        /// Only acts when the user's AutoUpdateBelegNummer setting is on. When entries already
        /// exist, the first entry's document number is reused for the new one; with no entries,
        /// base numbering applies.
        /// </summary>
        protected override void CreateNewBuchungsnummer(ZahlungBuchung zahlungBuchung)
        {
            if (!SecurityUserCache.Current.AutoUpdateBelegNummer)
                return;

            if (AccountingEntries.Count > 0)
            {
                var lastBelegnummer = AccountingEntries.FirstOrDefault()?.Belegnummer;
                // A first entry without a document number leaves the new entry's number untouched.
                if (!String.IsNullOrEmpty(lastBelegnummer))
                {
                    zahlungBuchung.Belegnummer = lastBelegnummer;
                    // Resets the entry's changes so the copied number becomes its starting state.
                    zahlungBuchung.ResetChanges();
                }
            }
            else
            {
                base.CreateNewBuchungsnummer(zahlungBuchung);
            }
        }

        /// <summary>
        /// Cancels the current view and switches back to the kontoabgleich view.
        /// </summary>
        private async Task CancelAsync()
        {
            // Only switches the view; the current entry's changes are not undone here, unlike in
            // CancelCommand.
            ModuleViewModel.BankingViewType = BankingViewType.Kontoabgleich;
        }

        /// <summary>
        /// Keeps the Delete menu entry in step with the current entry: removed when there is none
        /// or it is new, added once when it exists and is saved. The lookup by header prevents a
        /// second Delete entry.
        /// </summary>
        private void OnPropertyChanged(Object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => CurrentAccountEntry))
            {
                var deleteEntryMenu = ModuleViewModel.Menu.Find(m => m.Header == BankingLocalization.Delete);
                if (CurrentAccountEntry == null ||
                    CurrentAccountEntry.IsNew)
                {
                    if (deleteEntryMenu != null)
                        ModuleViewModel.Menu.Remove(deleteEntryMenu);
                }
                else
                {
                    if (deleteEntryMenu == null)
                        ModuleViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Delete, DeleteCommand, "Ctrl+D"));
                }
            }
        }

        #endregion

        /// <summary>
        /// One logger per declaring type, shared by all instances and used for the debug traces
        /// throughout.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
