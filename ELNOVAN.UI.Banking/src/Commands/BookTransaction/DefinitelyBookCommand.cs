/*
 * Turns the pending payment bookings of a reconciliation into definitive accounting entries. A
 * non-zero AbgleichSaldo must be confirmed first. With a zero AbgleichSaldo, the user may have
 * unreferenced bookings stamped with their statement line's KontoauszugID and saved. Each
 * ZahlungBuchung is then converted, saved through Accounting and, on success, marked deleted and
 * saved back through Banking. The first failure is reported and ends the loop, after which the
 * view model's Init runs and the finally block clears the busy flag.
 */
using ELNOVAN.CP.Accounting;
using ELNOVAN.Common.Interfaces;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.BookTransaction;
using ELNOVAN.UI.Banking.ViewModels.Kontoabgleich;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Banking.Commands.BookTransaction
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    public class DefinitelyBookCommand : BaseAsyncCommand
    {
        private readonly KontoabgleichViewModel viewModel;

        public DefinitelyBookCommand(KontoabgleichViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            // Enabled while at least one entry in AccountingEntries is a ZahlungBuchung, since
            // OfType limits the booking loop to those entries.
            return viewModel != null && viewModel.AccountingEntries.OfType<ELNOVAN.Common.Banking.ZahlungBuchung>().Any();
        }

        public override async Task ExecuteAsync(object parameter)
        {
            // CanExecute is checked again because ExecuteAsync can be called directly; if it
            // fails, nothing happens.
            if (CanExecute(parameter))
            {
                // One Accounting instance serves both the referencing saves and the definitive
                // saves.
                var accounting = new ELNOVAN.CP.Accounting.Accounting();

                // A non-zero difference, e.g. 12.50, is formatted into the warning. Declining
                // returns before anything is saved or the busy flag is raised.
                if (viewModel.AbgleichSaldo != 0 && !DialogService.Current.Confirm(
                    String.Format(BankingLocalization.WarningAbgleichSaldoDifference, viewModel.AbgleichSaldo),
                    BankingLocalization.WarningAbgleichSaldoDifferenceTitle))
                {
                    return;
                }

                // The referencing step runs only for a balanced reconciliation; after a confirmed
                // difference it is skipped.
                if (viewModel.AbgleichSaldo == 0)
                {
                    // A statement line qualifies when any referenced booking lacks a
                    // KontoauszugID. A line with an empty list never qualifies, because All is
                    // true on an empty sequence.
                    var kontoauszugWithoutReferencedBookings = viewModel.KontoabgleichList.Where(kontoauszug => 
                        !kontoauszug.ReferencedBookingList.All(b => b.KontoauszugID.HasValue)).ToList();

                    if (kontoauszugWithoutReferencedBookings.Any())
                    {
                        var result = DialogService.Current.ConfirmOrCancel(
                            BankingLocalization.NotYetReferencedQuestion,
                            BankingLocalization.NotYetReferencedQuestionTitle, false);

                        // Cancel aborts the command. Any result other than Cancel or Confirm skips
                        // referencing and goes on to the definitive booking.
                        if (result == ELNOVAN.UI.Common.DialogService.ConfirmOrCancelDialog.ConfirmOrCancelDialogResult.Cancel)
                        {
                            return;
                        }

                        if (result == ELNOVAN.UI.Common.DialogService.ConfirmOrCancelDialog.ConfirmOrCancelDialogResult.Confirm)
                        { 
                            // book all bookings and create reference to Kontoauszug
                            foreach (var kontoauszug in kontoauszugWithoutReferencedBookings)
                            {
                                // Only items that are Buchung instances are stamped and saved;
                                // other items in the list stay as they are.
                                foreach (
                                    var buchung in kontoauszug.ReferencedBookingList.OfType<ELNOVAN.Common.Buchung>())
                                {
                                    // The ID is set before the save so that the stored entry
                                    // carries its link to the statement line.
                                    buchung.KontoauszugID = kontoauszug.KontoauszugID;
                                    var savedBuchung = await accounting.SaveAccountEntryAsync(buchung,
                                        SecurityUserCache.Current,
                                        SecurityUserCache.Current.ShowAccountKind,
                                        SecurityUserCache.Current.CurrentMandant.ShowCostUnit,
                                        SecurityUserCache.Current.CurrentMandant.ShowVatCode,
                                        false);
                                    // The first failed save ends the inner loop, so that line's
                                    // remaining bookings are skipped while the outer loop moves on
                                    // to the next line.
                                    if (savedBuchung.HasErrors)
                                    {
                                        // IsBusy is false while the alert is open and true again
                                        // afterwards. The amount shown is Soll when it is set and
                                        // non-zero, otherwise Haben; Soll 0 with Haben 40 shows
                                        // 40.
                                        viewModel.BankingViewModel.IsBusy = false;
                                        DialogService.Current.Alert(
                                            String.Format(BankingLocalization.WarningCouldNotDefinitelyBookMessage,
                                                savedBuchung.Buchungsdatum, savedBuchung.Buchungstext,
                                                savedBuchung.Soll != null && savedBuchung.Soll != 0
                                                    ? savedBuchung.Soll
                                                    : savedBuchung.Haben),
                                            BankingLocalization.WarningCouldNotDefinitelyBookTitle);
                                        viewModel.BankingViewModel.IsBusy = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                
                // From here the busy flag stays raised until the finally block clears it,
                // including when a save throws.
                viewModel.BankingViewModel.IsBusy = true;
                try
                {

                foreach (var zahlungBuchung in viewModel.AccountingEntries.OfType<ELNOVAN.Common.Banking.ZahlungBuchung>())
                {
                    // Each pending entry is converted to a Buchung and saved as a definitive
                    // accounting entry.
                    var accountingEntry = zahlungBuchung.ConvertToBuchung();
                    var savedBuchung = await accounting.SaveAccountEntryAsync(accountingEntry,
                        SecurityUserCache.Current,
                        SecurityUserCache.Current.ShowAccountKind,
                        SecurityUserCache.Current.CurrentMandant.ShowCostUnit,
                        SecurityUserCache.Current.CurrentMandant.ShowVatCode,
                        false);

                    // The pending booking is marked deleted and saved only when the
                    // definitive save reported no errors.
                    if (!savedBuchung.HasErrors)
                    {
                        // The delete stamps the current local time and user name. The pending
                        // entry is saved with its own KontoauszugID.
                        zahlungBuchung.DeleteTS = DateTime.Now;
                        zahlungBuchung.DeleteUser = SecurityUserCache.Current.UserName;
                        await new ELNOVAN.CP.Banking.Banking().SaveZahlungBuchungAsync(SecurityUserCache.Current,
                                zahlungBuchung, null, null, zahlungBuchung.KontoauszugID);
                    }

                    // A failure shows the texts from GetAllErrorsAsString and stops the loop, so
                    // later pending entries stay pending while those booked before it keep their
                    // delete stamp.
                    if (savedBuchung.HasErrors)
                    {
                        viewModel.BankingViewModel.IsBusy = false;
                        DialogService.Current.Alert(
                            String.Format(BankingLocalization.WarningCouldNotDefinitelyBookMessage,
                                savedBuchung.Buchungsdatum,
                                savedBuchung.Buchungstext,
                                savedBuchung.Soll != null && savedBuchung.Soll != 0
                                    ? savedBuchung.Soll
                                    : savedBuchung.Haben,
                                savedBuchung.GetAllErrorsAsString()),
                            BankingLocalization.WarningCouldNotDefinitelyBookTitle,
                            true);
                        viewModel.BankingViewModel.IsBusy = true;
                        break;
                    }
                }

                // Init runs after the loop whether or not a save failed.
                await viewModel.Init();

                }
                finally
                {
                    viewModel.BankingViewModel.IsBusy = false;
                }
            }
        }
    }
}
