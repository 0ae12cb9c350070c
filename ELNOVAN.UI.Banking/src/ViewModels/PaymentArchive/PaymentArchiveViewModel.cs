/*
 * Lists archived payments for one of three filters and reloads them whenever a filter input
 * changes. Activated resets the interval to the accounting period, keeps the earlier stack filter
 * and booking state choices, attaches the filter handler, starts loading the stacks without
 * awaiting it and then runs the restore command. From then on, each change of filter type, stack,
 * maximum count or booking state reloads the payments through ExecuteInitFilterAsync. A date
 * change under the stack filter reloads the stack list first, because the stacks offered depend on
 * the interval. CreateFilter turns the current selections into the filter object sent to the
 * server.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.PaymentArchive;
using ELNOVAN.UI.Banking.Commands.CreatedPayments;
using ELNOVAN.UI.Banking.Commands.PaymentArchive;
using ELNOVAN.UI.Banking.Commands.Zahlungen;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.Model.PaymentArchive;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.PaymentArchive
{
    /// <summary>
    /// The transmitted payments, filtered by payment stack (with a maximum count), by transmission
    /// interval or by booking state. The filter can be saved and restored; payments are opened
    /// read-only, their accounting data edited, booked, or a stack transmitted again.
    /// </summary>
    public class PaymentArchiveViewModel : BankingViewModelBase, IEditZahlungCommandViewModel, IEditAccountingDataViewModel
    {
        /// <summary>
        /// Cleared and refilled on every load by ExecuteInitFilterAsync.
        /// </summary>
        private readonly ObservableCollection<IPayment> zahlungList = new ObservableCollection<IPayment>();
        private readonly ObservableCollection<DisplayFilter> filterList = new ObservableCollection<DisplayFilter>();
        private readonly ObservableCollection<Stapel> stapelList = new ObservableCollection<Stapel>();
        /// <summary>
        /// The leading null entry means no limit; the chosen value goes into PaymentStackFilter as
        /// its maximum.
        /// </summary>
        private readonly ObservableCollection<int?> maxItemsList = new ObservableCollection<int?> { null, 10, 20, 50, 100 };
        /// <summary>
        /// Filled in the constructor; Activated uses the first entry as the default.
        /// </summary>
        private readonly ObservableCollection<BookingEntryStateEntry> bookingEntryStateList = new ObservableCollection<BookingEntryStateEntry>();
        private IPayment selectedZahlung;
        private DisplayFilter selectedFilter;
        private Stapel selectedStapel;
        private int? selectedMaxItem;
        private BookingEntryStateEntry selectedBookingEntryState;
        /// <summary>
        /// Activated overwrites both interval dates with the accounting period each time, so a
        /// chosen interval does not survive leaving the screen.
        /// </summary>
        private DateTime selectedDateTimeFrom;
        private DateTime selectedDateTimeTo;

        public PaymentArchiveViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
            // The order matters, because Activated defaults to FilterList.First(), the stack
            // filter.
            FilterList.Add(new DisplayFilter(PaymentArchiveFilterType.Stack, BankingLocalization.FilterStack));
            FilterList.Add(new DisplayFilter(PaymentArchiveFilterType.Interval, BankingLocalization.FilterInterval));
            FilterList.Add(new DisplayFilter(PaymentArchiveFilterType.BookingState, BankingLocalization.FilterBookingState));
            // The first entry, NotCreatedBookingData, becomes the default booking state.
            BookingEntryStateList.Add(new BookingEntryStateEntry(BankingLocalization.BookingEntryStateNotCreated, BookingEntryState.NotCreatedBookingData));
            BookingEntryStateList.Add(new BookingEntryStateEntry(BankingLocalization.BookingEntryStateNotUpdated, BookingEntryState.NotUpdatedBookingData));
            BookingEntryStateList.Add(new BookingEntryStateEntry(BankingLocalization.BookingEntryStateUpdated, BookingEntryState.UpdatedBookingData));

            // Both commands are given this screen's view type, PaymentArchive.
            EditZahlungCommand = new EditZahlungCommand(this, BankingViewType.PaymentArchive, true);
            EditAccountingDataCommand = new EditAccountingDataCommand(this, BankingViewType.PaymentArchive);
            BookPaymentsCommand = new BookPaymentsCommand(this);
            RetransmitPaymentsCommand = new RetransmitPaymentsCommand(this);
            SaveFilterCommand = new SaveFilterCommand(this);
            RestoreFilterCommand = new RestoreFilterCommand(this);
        }

        #region Properties

        public ObservableCollection<IPayment> ZahlungList => zahlungList;

        public IPayment SelectedZahlung
        {
            get => selectedZahlung;
            set => Set(() => SelectedZahlung, ref selectedZahlung, value);
        }

        public ObservableCollection<DisplayFilter> FilterList => filterList;

        public DisplayFilter SelectedFilter
        {
            get => selectedFilter;
            set => Set(() => SelectedFilter, ref selectedFilter, value);
        }

        public ObservableCollection<Stapel> StapelList => stapelList;

        public Stapel SelectedStapel
        {
            get => selectedStapel;
            set => Set(() => SelectedStapel, ref selectedStapel, value);
        }

        /// <summary>
        /// The most payments a stack shows; null shows all.
        /// </summary>
        public ObservableCollection<int?> MaxItemsList => maxItemsList;

        /// <summary>
        /// Each change reloads the payments through OnFilterPropertyChanged, once the handler is
        /// attached.
        /// </summary>
        public int? SelectedMaxItem
        {
            get => selectedMaxItem;
            set => Set(() => SelectedMaxItem, ref selectedMaxItem, value);
        }

        public ObservableCollection<BookingEntryStateEntry> BookingEntryStateList => bookingEntryStateList;

        public BookingEntryStateEntry SelectedBookingEntryState
        {
            get => selectedBookingEntryState;
            set => Set(() => SelectedBookingEntryState, ref selectedBookingEntryState, value);
        }

        public DateTime SelectedDateTimeFrom
        {
            get => selectedDateTimeFrom;
            set => Set(() => SelectedDateTimeFrom, ref selectedDateTimeFrom, value);
        }

        public DateTime SelectedDateTimeTo
        {
            get => selectedDateTimeTo;
            set => Set(() => SelectedDateTimeTo, ref selectedDateTimeTo, value);
        }

        public ICommand EditZahlungCommand { get; }

        public ICommand EditAccountingDataCommand { get; }

        public ICommand BookPaymentsCommand { get; }

        public ICommand RetransmitPaymentsCommand { get; }

        public ICommand SaveFilterCommand { get; }

        public ICommand RestoreFilterCommand { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Starts on the stack filter with the current accounting period as interval, then
        /// restores the filter the user saved.
        /// </summary>
        public override void Activated()
        {
            base.Activated();
            BankingViewModel.Menu.Clear();
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Edit, EditZahlungCommand));
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.AccountingDataMenuItem, EditAccountingDataCommand));
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Post, BookPaymentsCommand));
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.ZahlungÜbermitteln, RetransmitPaymentsCommand));
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.SaveFilter, SaveFilterCommand));
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.RestoreFilter, RestoreFilterCommand));

            // These are set before the handler is attached, so they trigger no reload; the
            // explicit call below does the first load.
            SelectedDateTimeFrom = SecurityUserCache.Current.CurrentAccountingDateBegin;
            SelectedDateTimeTo = SecurityUserCache.Current.CurrentAccountingDateEnd;
            // The ?? keeps an earlier choice across activations and falls back to the first entry
            // only the first time.
            SelectedBookingEntryState = SelectedBookingEntryState ?? BookingEntryStateList.First();
            SelectedFilter = SelectedFilter ?? FilterList.First();

            // Attached after the defaults, so that later selections, including those made by the
            // restore command, trigger reloads.
            PropertyChanged += OnFilterPropertyChanged;
            // Not awaited, so Activated continues to the restore command while the stacks are
            // still loading.
            _ = CheckPaymentStackFilterAsync();
            // Runs with the handler attached, so any filter property it changes reloads the list.
            RestoreFilterCommand.Execute(null);
        }

        public override void Deactivated()
        {
            base.Deactivated();
            // Detaching here balances the attach in Activated; otherwise each reactivation would
            // add another handler and another load per change.
            PropertyChanged -= OnFilterPropertyChanged;
        }

        /// <summary>
        /// Loads the stacks transmitted in the interval and selects the newest one when none is
        /// selected; the payments of the filter follow.
        /// </summary>
        public async Task CheckPaymentStackFilterAsync()
        {
            // The dates are captured before the background call, so the query uses the interval as
            // it was when the load started.
            var from = SelectedDateTimeFrom;
            var to = SelectedDateTimeTo;
            List<Stapel> stapels = await Task.Run(() => new CP.Banking.Banking().GetAllStapel(SecurityUserCache.Current, from, to));
            // The ID is read before the list is cleared, so the same stack can be found again in
            // the new list by StapelId, even though the stack objects are new.
            var selectedId = SelectedStapel?.StapelId;
            StapelList.Clear();
            // Sorted newest first by UebermittlungsDatum, so the fallback FirstOrDefault picks the
            // most recently transmitted stack.
            stapels?.OrderByDescending(s => s.UebermittlungsDatum).ToList().ForEach(StapelList.Add);
            // If the earlier stack is gone from the interval, the newest stack is selected; an
            // empty list leaves SelectedStapel null.
            SelectedStapel = StapelList.FirstOrDefault(s => s.StapelId == selectedId) ?? StapelList.FirstOrDefault();
            // Loads the payments for whichever filter type is currently selected, not only the
            // stack filter.
            await ExecuteInitFilterAsync();
        }

        /// <summary>
        /// Loads the payments matching the selected filter.
        /// </summary>
        public async Task ExecuteInitFilterAsync()
        {
            // The list is cleared before the null check, so a missing filter shows an empty list.
            // For example, a stack filter over an interval with no stacks makes no server call and
            // leaves IsBusy untouched.
            PaymentArchiveFilterBase filter = CreateFilter();
            ZahlungList.Clear();
            if (filter == null)
            {
                return;
            }

            // The finally block resets the busy state even when the query throws.
            BankingViewModel.IsBusy = true;
            try
            {
            List<IPayment> payments = await new CP.Banking.Banking().GetAllFilteredPaymentsAsync(SecurityUserCache.Current, filter);
            // A null result leaves the list empty.
            payments?.ForEach(ZahlungList.Add);
            }
            finally
            {
                BankingViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// The filter the server applies: the selected stack, the interval, or the booking state;
        /// null while the stack filter has no stack.
        /// </summary>
        public PaymentArchiveFilterBase CreateFilter()
        {
            // A null SelectedFilter falls through to the default case and returns null.
            switch (SelectedFilter?.FilterType)
            {
                case PaymentArchiveFilterType.Stack:
                    // Passes the stack's currency and SelectedMaxItem along with the stack ID.
                    return SelectedStapel == null ? null : new PaymentStackFilter(SelectedStapel.StapelId, SelectedStapel.WaehrungsCode, SelectedMaxItem);
                case PaymentArchiveFilterType.Interval:
                    return new DateRangeFilter(SelectedDateTimeFrom, SelectedDateTimeTo);
                case PaymentArchiveFilterType.BookingState:
                    // With no booking state chosen, BookingEntryState.None is sent.
                    return new BookEntriesFilter(SelectedBookingEntryState?.State ?? BookingEntryState.None);
                default:
                    return null;
            }
        }

        private async void OnFilterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // For example, with the interval filter selected, changing the start date sends a
            // DateRangeFilter with the new date. Under the stack filter, the same change first
            // reloads the stack list for the new interval.
            switch (e.PropertyName)
            {
                case nameof(SelectedDateTimeFrom):
                case nameof(SelectedDateTimeTo):
                    if (SelectedFilter?.FilterType == PaymentArchiveFilterType.Stack)
                    {
                        await CheckPaymentStackFilterAsync();
                    }
                    else
                    {
                        await ExecuteInitFilterAsync();
                    }

                    break;
                // Each of these changes only the filter itself, so the payments are reloaded
                // directly without reloading the stacks.
                case nameof(SelectedFilter):
                case nameof(SelectedStapel):
                case nameof(SelectedMaxItem):
                case nameof(SelectedBookingEntryState):
                    await ExecuteInitFilterAsync();
                    break;
            }
        }

        #endregion
    }
}
