/*
 * Opens the accounting-data editor for one payment. ExecuteAsync takes the payment from the
 * parameter or from the selected one and fills the caches. It then loads the payment's existing
 * bookings and matching booking templates. It fills the shared AccountingDataViewModel, switches
 * the banking view to AccountingData, and then picks or creates the current entry. When the
 * payment has no bookings yet, a single matching template is applied directly, and several are
 * offered in a dialog. IsBusy on the banking view model is held for the whole run and cleared in a
 * finally block.
 */
using ELNOVAN.UI.Banking.ViewModels;

namespace ELNOVAN.UI.Banking.Commands.CreatedPayments
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using ELNOVAN.Common.Banking;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using ELNOVAN.UI.Common.DialogService;
    using ELNOVAN.UI.Common.Helper;

    /// <summary>
    /// Async command bound to any IEditAccountingDataViewModel. It writes into the shared
    /// AccountingDataViewModel of that view model's BankingViewModel rather than into its own
    /// state.
    /// </summary>
    public class EditAccountingDataCommand : BaseAsyncCommand
    {
        private readonly IEditAccountingDataViewModel viewModel;
        /// <summary>
        /// View type to return to from the accounting view. When null, the view type active at
        /// execution time is used instead.
        /// </summary>
        private readonly BankingViewType? lastViewType;

        public EditAccountingDataCommand(IEditAccountingDataViewModel createdPaymentsViewModel, BankingViewType? lastViewType = null)
        {
            this.viewModel = createdPaymentsViewModel;
            this.lastViewType = lastViewType;
        }

        /// <summary>
        /// Requires a selected payment with a Hausbank. This check alone does not decide whether
        /// ExecuteAsync runs, because an IPayment parameter also lets it proceed.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            return this.viewModel != null && this.viewModel.SelectedZahlung != null && this.viewModel.SelectedZahlung.Hausbank != null;
        }

        /// <summary>
        /// A payment passed as the parameter takes precedence over the selected payment. The
        /// selected one is used only when the parameter is not an IPayment.
        /// </summary>
        public override async Task ExecuteAsync(object parameter)
        {
            var zahlung = parameter as IPayment;

            if (this.CanExecute(parameter) || zahlung != null)
            {
                this.viewModel.BankingViewModel.IsBusy = true;
                try
                {
                if (zahlung == null)
                {
                    zahlung = this.viewModel.SelectedZahlung;
                }

                // The four cache loads run one after another and finish before any payment data is
                // fetched. The nominal-account lookup and the template dialog below read from
                // AccountsCache.
                await CacheHelper.LoadAllActiveNominalAccountsAsync();
                await CacheHelper.LoadAllActiveCostUnitsAsync();
                await CacheHelper.LoadAllActiveVatCodesAsync();
                await CacheHelper.LoadAllActiveBookingTemplatesAsync();

                EditAccountingDataResult result = new EditAccountingDataResult();
             
                var banking = new ELNOVAN.CP.Banking.Banking();
                var cashbook = new ELNOVAN.CP.Cashbook.Cashbook();

                result.ZahlungBuchungList =
                    await banking.GetAllZahlungBuchungAsync(SecurityUserCache.Current, zahlung.PaymentId);

                IPaymentAddress zahlAddress = zahlung.PaymentAddress;
                // Booking templates are only searched when the payment has an address, because the
                // search keys are the address Id, IBAN and slip account number. Without an
                // address, BuchungVorlageList stays null.
                if (zahlAddress != null)
                {
                    result.BuchungVorlageList =
                        await cashbook.FindBookingTemplatesAsync(
                            SecurityUserCache.Current,
                            zahlung.PaymentType,
                            zahlAddress.Id,
                            zahlAddress.Iban,
                            zahlAddress.PaymentSlipAccountNumber);
                }

                List<ELNOVAN.Common.Banking.ZahlungBuchung> loadedEntries = result.ZahlungBuchungList;
                var accountingDataViewModel = this.viewModel.BankingViewModel.AccountingDataViewModel;
                // Starts as false and is set to true only in the branch below that selects an
                // existing entry.
                accountingDataViewModel.SelectFirstEntry = false;

                if (loadedEntries != null)
                {
                    // The flag is raised only while the entry list is cleared and refilled, and
                    // lowered again right after the refill.
                    accountingDataViewModel.IgnoreUpdatingCurrentAccountEntry = true;
                    accountingDataViewModel.AccountingEntries.Clear();
                    loadedEntries.ForEach(accountingDataViewModel.AccountingEntries.Add);
                    accountingDataViewModel.IgnoreUpdatingCurrentAccountEntry = false;
                }

                accountingDataViewModel.Zahlung = zahlung;

                // GetHausbank is synchronous, so it runs on a thread-pool thread through Task.Run
                // and is awaited here.
                var hausbank = await Task.Run(() => banking.GetHausbank(SecurityUserCache.Current, zahlung.HomeBankId));
                accountingDataViewModel.Zahlung.Hausbank = hausbank;

                // Sets the financial account to the active nominal account whose KontoNr equals
                // the Hausbank's Sachkonto.
                accountingDataViewModel.FinancialAccount = AccountsCache.AllActiveNominalAccounts.Find(s => s.KontoNr == hausbank.Sachkonto);

                if (lastViewType.HasValue == false)
                {
                    accountingDataViewModel.LastBankingViewType = this.viewModel.BankingViewModel.BankingViewType;
                }
                else
                {
                    accountingDataViewModel.LastBankingViewType = lastViewType.Value;
                }

                // Enumerable.Sum never yields null, and it gives 0 for an empty list. The balance
                // is therefore the Soll total minus the Haben total. For example, Soll 100 and
                // Haben 30 give a balance of 70.
                decimal? soll = accountingDataViewModel.AccountingEntries.Sum(a => a.Soll);
                decimal? haben = accountingDataViewModel.AccountingEntries.Sum(a => a.Haben);

                decimal newBalance =
                    (soll.HasValue && haben.HasValue) ? soll.Value - haben.Value : (decimal?)null
                    ?? 0m;

                accountingDataViewModel.TotalBalance = newBalance;
                accountingDataViewModel.UnmodifiedTotalBalance = newBalance;

                // The view is switched to AccountingData before the current entry is chosen, so
                // CurrentAccountEntry is assigned while that view is active.
                this.viewModel.BankingViewModel.BankingViewType = BankingViewType.AccountingData;

                // An existing entry is selected when the bookings already balance the payment or
                // when the payment is already booked. For example, Soll 0 and Haben 250 give an
                // unmodified balance of -250. Times -1 that is 250, which matches an Amount of
                // 250. Otherwise a fresh entry dated on the execution date is created.
                if ((accountingDataViewModel.AccountingEntries.Any() && accountingDataViewModel.UnmodifiedTotalBalance * -1 == accountingDataViewModel.Zahlung.Amount) || accountingDataViewModel.Zahlung.IsBookedToBooking)
                {
                    accountingDataViewModel.SelectFirstEntry = true;
                    accountingDataViewModel.CurrentAccountEntry = accountingDataViewModel.AccountingEntries.FirstOrDefault();
                }
                else
                {
                    accountingDataViewModel.CurrentAccountEntry = accountingDataViewModel.CreateNewAccountEntry();
                    accountingDataViewModel.CurrentAccountEntry.Buchungsdatum = accountingDataViewModel.Zahlung.ExecutionDate;
                }

                // A null list from GetAllZahlungBuchungAsync is treated as having no entries.
                if (result.ZahlungBuchungList == null || result.ZahlungBuchungList.Any() == false)
                {
                    if (result.BuchungVorlageList != null && result.BuchungVorlageList.Any())
                    {
                        // With exactly one template, it is applied without asking. Soll and Haben
                        // of the current entry are saved first and written back afterwards, so the
                        // template changes everything except those amounts.
                        if (result.BuchungVorlageList.Count == 1 && accountingDataViewModel.CurrentAccountEntry != null)
                        {
                            var tempSoll = accountingDataViewModel.CurrentAccountEntry.Soll;
                            var tempHaben = accountingDataViewModel.CurrentAccountEntry.Haben;

                            accountingDataViewModel.SelectedBookingTemplate = result.BuchungVorlageList.FirstOrDefault();
                            BookingTemplateHelper.SetBookingTemplate(accountingDataViewModel);

                            accountingDataViewModel.CurrentAccountEntry.Soll = tempSoll;
                            accountingDataViewModel.CurrentAccountEntry.Haben = tempHaben;
                        }
                        else if (result.BuchungVorlageList.Count > 0 && accountingDataViewModel.CurrentAccountEntry != null)
                        {
                            var tempSoll = accountingDataViewModel.CurrentAccountEntry.Soll;
                            var tempHaben = accountingDataViewModel.CurrentAccountEntry.Haben;

                            var buchungsvorlage = DialogService.Current.SelectFilteredBookingTemplate(result.BuchungVorlageList, AccountsCache.AllBookingTemplates, async b =>
                            {
                                this.viewModel.BankingViewModel.KontoabgleichEditBookingTemplateViewModel.BuchungVorlage = b;
                                this.viewModel.BankingViewModel.BankingViewType = BankingViewType.KontoabgleichEditBookingTemplate;
                                return;
                            });

                            // A null result leaves the current entry untouched.
                            if (buchungsvorlage != null)
                            {
                                accountingDataViewModel.SelectedBookingTemplate = buchungsvorlage;
                                BookingTemplateHelper.SetBookingTemplate(accountingDataViewModel);
                                accountingDataViewModel.CurrentAccountEntry.Soll = tempSoll;
                                accountingDataViewModel.CurrentAccountEntry.Haben = tempHaben;
                            }
                        }


                    }
                    else
                    {
                        // With no bookings and no templates, the booking text of the current entry
                        // defaults to the payee name from the payment address.
                        if (accountingDataViewModel.CurrentAccountEntry != null && accountingDataViewModel.Zahlung.PaymentAddress != null)
                        {
                            accountingDataViewModel.CurrentAccountEntry.Buchungstext = accountingDataViewModel.Zahlung.PaymentAddress.Name;
                        }
                    }
                }

                }
                finally
                {
                    // Runs on every path, including exceptions from the cache loads or service
                    // calls.
                    this.viewModel.BankingViewModel.IsBusy = false;
                }
            }
        }
    }

    /// <summary>
    /// Implements the <see cref="ELNOVAN.UI.Banking.Commands.CreatedPayments.EditAccountingDataResult" />
    /// </summary>
    internal class EditAccountingDataResult
    {
        /// <summary>
        /// Existing bookings of the payment. A null list is handled like an empty one.
        /// </summary>
        public List<ELNOVAN.Common.Banking.ZahlungBuchung> ZahlungBuchungList { get; set; }

        /// <summary>
        /// Templates matching the payment's type and address. This stays null when the payment has
        /// no address.
        /// </summary>
        public List<ELNOVAN.Common.BuchungVorlage> BuchungVorlageList { get; set; }
    }
}
