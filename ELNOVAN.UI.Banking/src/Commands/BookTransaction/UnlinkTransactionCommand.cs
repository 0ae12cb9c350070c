/*
 * Detaches the selected account entries from the selected bank statement line and stores them
 * again without their KontoauszugID. If any selected item is a ZahlungBuchung, the command only
 * lists those items in an alert and changes nothing. Otherwise, after the user confirms, every
 * selected entry loses its KontoauszugID and the Buchung items are saved through the accounting
 * service. The saved copies then replace the old items by Id in both view-model lists, and finally
 * the view model's Init is awaited.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using ELNOVAN.CP.Accounting;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Interfaces;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Kontoabgleich;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using Telerik.Windows.Diagrams.Core;

namespace ELNOVAN.UI.Banking.Commands.BookTransaction
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    public class UnlinkTransactionCommand : BaseAsyncCommand
    {
        private KontoabgleichViewModel viewModel;

        public UnlinkTransactionCommand(KontoabgleichViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return this.viewModel != null
                && this.viewModel.SelectedKontoabgleich != null
                && this.viewModel.SelectedAccountEntries.Count > 0
                && CanExecute(this.viewModel.SelectedKontoabgleich.ReferencedBookingList);
        }

        /// <summary>
        /// Static, so it needs no command instance. It is true only if the list holds at least one
        /// Buchung and every referenced booking has a KontoauszugID; an empty list, or one without
        /// any Buchung, gives false.
        /// </summary>
        public static bool CanExecute(ObservableCollection<ELNOVAN.Common.Interfaces.IBooking> referencedBookingList)
        {
            if (referencedBookingList.OfType<ELNOVAN.Common.Buchung>().Any())
                return referencedBookingList.All(b => b.KontoauszugID.HasValue);
            return false;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            // The instance check ignores the parameter and reads only view-model state.
            if (this.CanExecute(parameter))
            {
                if (this.viewModel.SelectedAccountEntries.OfType<ZahlungBuchung>().Any())
                {
                    var zahlungsBuchungStr = new System.Text.StringBuilder();
                    // The amount shown is Soll when it is set and non-zero, otherwise Haben. For
                    // example, Soll 0 and Haben 45 shows 45.
                    foreach (ZahlungBuchung zahlungsbuchung in this.viewModel.SelectedAccountEntries.OfType<ZahlungBuchung>())
                        zahlungsBuchungStr.AppendLine(string.Format(BankingLocalization.UnlinkTransactionWrongTypeMessageItem, zahlungsbuchung.Buchungsdatum, zahlungsbuchung.Buchungstext, zahlungsbuchung.Soll != null && zahlungsbuchung.Soll != 0 ? zahlungsbuchung.Soll : zahlungsbuchung.Haben));

                    // The statement line uses the same rule: Gutschrift unless it is null or 0,
                    // otherwise Belastung.
                    DialogService.Current.Alert(
                        string.Format(
                            BankingLocalization.UnlinkTransactionMessage,
                            zahlungsBuchungStr,
                            this.viewModel.SelectedKontoabgleich!.TransactionDate.Date,
                            this.viewModel.SelectedKontoabgleich!.Buchungstext,
                            this.viewModel.SelectedKontoabgleich!.Gutschrift != null && this.viewModel.SelectedKontoabgleich!.Gutschrift != 0 ? this.viewModel.SelectedKontoabgleich!.Gutschrift : this.viewModel.SelectedKontoabgleich!.Belastung
                        ),
                        BankingLocalization.UnlinkTransactionWrongTypeTitle,
                        true);
                }
                else
                {
                    var buchungsStr = new System.Text.StringBuilder();
                    foreach (var buchungview in this.viewModel.SelectedAccountEntries)
                        buchungsStr.AppendLine(string.Format(BankingLocalization.UnlinkTransactionMessageItem, buchungview.Buchungsdatum, buchungview.Buchungstext, buchungview.Soll != null && buchungview.Soll != 0 ? buchungview.Soll : buchungview.Haben));

                    if (DialogService.Current.Confirm(
                        string.Format(
                            BankingLocalization.UnlinkTransactionMessage,
                            buchungsStr,
                            this.viewModel.SelectedKontoabgleich!.TransactionDate.Date,
                            this.viewModel.SelectedKontoabgleich!.Buchungstext,
                            this.viewModel.SelectedKontoabgleich!.Gutschrift != null && this.viewModel.SelectedKontoabgleich!.Gutschrift != 0 ? this.viewModel.SelectedKontoabgleich!.Gutschrift : this.viewModel.SelectedKontoabgleich!.Belastung
                        ),
                        BankingLocalization.UnlinkTransactionTitle))
                    {
                        {
                            this.viewModel.BankingViewModel.IsBusy = true;
                            try
                            {
                                var newBuchungList = new List<ELNOVAN.Common.Interfaces.IBooking>();
                                // The id is cleared on every selected item, but only Buchung items
                                // are saved below; other items change in memory only.
                                this.viewModel.SelectedAccountEntries.ForEach(b => b.KontoauszugID = null);
                                Accounting cp = new Accounting();
                                foreach (ELNOVAN.Common.Buchung b in this.viewModel.SelectedAccountEntries.OfType<ELNOVAN.Common.Buchung>())
                                {
                                    // The saves run one after another, and the current user's and
                                    // Mandant's visibility flags are passed through unchanged.
                                    var newBuchung = await cp.SaveAccountEntryAsync(b, SecurityUserCache.Current, SecurityUserCache.Current.ShowAccountKind, SecurityUserCache.Current.CurrentMandant!.ShowCostUnit, SecurityUserCache.Current.CurrentMandant.ShowVatCode);
                                    newBuchungList.Add(newBuchung);
                                }
                                
                                foreach (var newBuchung in newBuchungList)
                                {
                                    // Matching is by Id. An id that is not found (index -1) leaves
                                    // that list unchanged, and a found item is replaced in place,
                                    // so list positions are kept.
                                    var index = this.viewModel.SelectedAccountEntries.ToList().FindIndex(b => b.Id == newBuchung!.Id);
                                    if (index >= 0)
                                        this.viewModel.SelectedAccountEntries[index] = newBuchung;
                                    
                                    var accountingIndex = this.viewModel.AccountingEntries.ToList().FindIndex(b => b.Id == newBuchung!.Id);
                                    if (accountingIndex >= 0)
                                        this.viewModel.AccountingEntries[accountingIndex] = newBuchung;
                                }

                                // Init runs inside the try, so the busy flag stays on until Init
                                // finishes and is cleared even if a save or Init throws.
                                await this.viewModel.Init();
                            }
                            finally {
                                this.viewModel.BankingViewModel.IsBusy = false;
                            }
                        }
                    }
                }
            }
        }
    }
}
