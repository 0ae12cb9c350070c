/*
 * Links the bank-statement line selected in the reconciliation view model to the selected account
 * entries by giving each entry that line's KontoauszugID and saving every Buchung among them.
 * ExecuteAsync first deals with entries dated on the line's valuta date and offers to move them to
 * its transaction date. It then refuses the link while any dated entry still differs from the
 * transaction date, and otherwise asks for confirmation. Saved entries replace their matching
 * items by Id in the selected and full entry collections, and the view model is then
 * re-initialised, with the banking view model marked busy during the save.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using ELNOVAN.CP.Accounting;

using ELNOVAN.Common;
using ELNOVAN.Common.Interfaces;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Localization;

using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Kontoabgleich;

using Telerik.Windows.Diagrams.Core;


namespace ELNOVAN.UI.Banking.Commands.BookTransaction
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    public class LinkTransactionCommand: BaseAsyncCommand
    {
        #region Fields
        private KontoabgleichViewModel viewModel;
        #endregion

        #region Constructors
        public LinkTransactionCommand(KontoabgleichViewModel viewModel): base()
        {
            this.viewModel = viewModel;
        }
        #endregion

        #region Methods
        public override bool CanExecute(object parameter)
        {
            // The instance check adds null and empty-selection guards before the static rule, so
            // the static rule never receives a null list through this path.
            return viewModel != null &&
                   viewModel.SelectedKontoabgleich != null &&
                   viewModel.SelectedAccountEntries.Count > 0 &&
                   CanExecute(viewModel.SelectedAccountEntries);
        }

        /// <summary>
        /// Needs at least one Buchung, since only Buchung items are saved later, and at least one
        /// item without a KontoauszugID, so a list whose items are all already linked is rejected;
        /// an empty list fails the first test.
        /// </summary>
        public static bool CanExecute(ObservableCollection<IBooking> referencedBookingList)
        {
            return (referencedBookingList.OfType<Buchung>().Any() &&
                   referencedBookingList.Any(b => { return !b.KontoauszugID.HasValue; }));
        }

        public override async Task ExecuteAsync(object parameter)
        {
            // The guard is repeated here, and the command does nothing at all when it fails.
            if (CanExecute(parameter))
            {
                // Becomes true once the user agrees to move valuta-dated entries; that agreement
                // then replaces the final link confirmation.
                var isValutaChanged = false;
                StringBuilder message;
                if (viewModel.SelectedAccountEntries.Any(a => a.Buchungsdatum.HasValue && a.Buchungsdatum.Value.Date == viewModel.SelectedKontoabgleich.ValutaDate.Date))
                {
                    // Only applies when the line's valuta and transaction days differ; if they are
                    // the same day, matching entries already carry the transaction date.
                    if (viewModel.SelectedKontoabgleich.ValutaDate.Date != viewModel.SelectedKontoabgleich.TransactionDate.Date)
                    {
                        var valutaMessage = new StringBuilder();
                        foreach (var a in viewModel.SelectedAccountEntries.Where(a => { return a.Buchungsdatum.HasValue && a.Buchungsdatum.Value.Date == viewModel.SelectedKontoabgleich.ValutaDate.Date; }))
                        {
                            // The amount shown is Soll unless it is null or zero, in which case
                            // Haben is shown; for example, Soll 0 and Haben 50 shows 50.
                            valutaMessage.AppendLine(string.Format(BankingLocalization.LinkTransactionValutaDateMessageItem, a.Buchungsdatum, a.Buchungstext, a.Soll == null || a.Soll == 0 ? a.Haben : a.Soll));
                        }
                        
                        isValutaChanged = DialogService.Current.Confirm(
                                            string.Format(BankingLocalization.LinkTransactionValutaDateMessage, valutaMessage, viewModel.SelectedKontoabgleich.TransactionDate.Date),
                                            BankingLocalization.LinkTransactionWrongDateTitle,
                                            CommonLocalization.Yes,
                                            CommonLocalization.No,
                                            true);

                        if (isValutaChanged)
                        {
                            foreach (var a in viewModel.SelectedAccountEntries.Where(a => { return a.Buchungsdatum.HasValue && a.Buchungsdatum.Value.Date == viewModel.SelectedKontoabgleich.ValutaDate.Date; }))
                            {
                                // Only entries on the valuta date are redated, and only in memory,
                                // before the date check below, so these entries now pass it.
                                a.Buchungsdatum = viewModel.SelectedKontoabgleich.TransactionDate.Date;
                            }
                        }
                        else
                        {
                            // Declining leaves every date unchanged and ends without linking.
                            DialogService.Current.Alert(
                                            BankingLocalization.LinkTransactionValutaNotLinkedMessage,
                                            BankingLocalization.LinkTransactionValutaNotLinkedMessageTitle);

                            return;
                        }
                    }
                }

                // Entries without a Buchungsdatum are not checked. Any dated entry still off the
                // transaction date blocks the link: with a transaction date of the 3rd, an entry
                // dated the 5th raises this alert and nothing is linked or saved.
                if (viewModel.SelectedAccountEntries.Any(a => a.Buchungsdatum.HasValue && a.Buchungsdatum.Value.Date != viewModel.SelectedKontoabgleich.TransactionDate.Date))
                {
                    message = new StringBuilder();
                    foreach (var a in viewModel.SelectedAccountEntries.Where(a => a.Buchungsdatum.HasValue && a.Buchungsdatum.Value.Date != viewModel.SelectedKontoabgleich.TransactionDate.Date))
                    {
                        message.AppendLine(string.Format(BankingLocalization.LinkTransactionWrongDateMessageItem, a.Buchungsdatum, a.Buchungstext, a.Soll == null || a.Soll == 0 ? a.Haben : a.Soll));
                    }

                    DialogService.Current.Alert(
                                    string.Format(BankingLocalization.LinkTransactionWrongDateMessage,
                                                  message,
                                                  viewModel.SelectedKontoabgleich.TransactionDate.Date,
                                                  viewModel.SelectedKontoabgleich.Buchungstext,
                                                  viewModel.SelectedKontoabgleich.Gutschrift == null || viewModel.SelectedKontoabgleich.Gutschrift == 0 ? viewModel.SelectedKontoabgleich.Belastung : viewModel.SelectedKontoabgleich.Gutschrift),

                                    BankingLocalization.LinkTransactionWrongDateTitle,
                                    true);
                    return;
                }

                message = new StringBuilder();
                foreach (var a in viewModel.SelectedAccountEntries)
                {
                    // Every selected entry is listed in the confirmation text, including undated
                    // ones.
                    message.AppendLine(string.Format(BankingLocalization.LinkTransactionMessageItem, a.Buchungsdatum, a.Buchungstext, a.Soll == null || a.Soll == 0 ? a.Haben : a.Soll));
                }

                var confirm = false;
                // Skipped after a valuta change, so the user is asked only once.
                if (!isValutaChanged)
                {
                    confirm = DialogService.Current.Confirm(
                                        string.Format(BankingLocalization.LinkTransactionMessage,
                                                      message,
                                                      viewModel.SelectedKontoabgleich.TransactionDate.Date,
                                                      viewModel.SelectedKontoabgleich.Buchungstext,
                                                      viewModel.SelectedKontoabgleich.Gutschrift == null || viewModel.SelectedKontoabgleich.Gutschrift == 0 ? viewModel.SelectedKontoabgleich.Belastung : viewModel.SelectedKontoabgleich.Gutschrift),
                                        BankingLocalization.LinkTransactionTitle);
                }
                if (confirm || isValutaChanged)
                {
                    viewModel.BankingViewModel.IsBusy = true;
                    try
                    {
                        List<IBooking> newBuchungList = new List<IBooking>();
                        // Every selected item gets the line's KontoauszugID, but only the Buchung
                        // items are persisted in the loop below.
                        viewModel.SelectedAccountEntries.ForEach(b => { b.KontoauszugID = viewModel.SelectedKontoabgleich.KontoauszugID; });

                        var accounting = new Accounting();
                        foreach (var buchung in viewModel.SelectedAccountEntries.OfType<Buchung>())
                        {
                            // Entries are saved one at a time in selection order, each awaited;
                            // the returned entries are collected so they can replace the older
                            // items afterwards.
                            var newBuchung = await accounting.SaveAccountEntryAsync(buchung, SecurityUserCache.Current, SecurityUserCache.Current.ShowAccountKind, SecurityUserCache.Current.CurrentMandant.ShowCostUnit, SecurityUserCache.Current.CurrentMandant.ShowVatCode, false);
                            newBuchungList.Add(newBuchung);
                        }

                        foreach (var newBuchung in newBuchungList)
                        {
                            // Items are matched by Id, and assigning through the indexer replaces
                            // each item in place, so positions in both collections are kept; a
                            // saved entry with no match in a collection is not added to it.
                            var indexSelected = viewModel.SelectedAccountEntries.ToList().FindIndex(b => { return b.Id == newBuchung.Id; });
                            if (indexSelected >= 0)
                            {
                                viewModel.SelectedAccountEntries[indexSelected] = newBuchung;
                            }

                            var index = viewModel.AccountingEntries.ToList().FindIndex(b => { return b.Id == newBuchung.Id; });
                            if (index >= 0)
                            {
                                viewModel.AccountingEntries[index] = newBuchung;
                            }
                        }

                        await viewModel.Init();
                    }
                    finally
                    {
                        // Busy is cleared even when a save or Init throws.
                        viewModel.BankingViewModel.IsBusy = false;
                    }
                }
            }
        }
        #endregion
    }
}
