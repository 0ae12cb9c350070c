/*
 * Lists the payment stacks transmitted in the user's current accounting period, newest
 * transmission first, and opens either a stack's payments report or the bank's response log. Both
 * commands read SelectedStapel and hand the loaded data to a sibling view model reached through
 * the transfer journal. Only then do they switch the journal's view type to that screen. Service
 * calls that return plain lists run through Task.Run, and the collections are updated after the
 * await.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.PaymentArchive;
using ELNOVAN.UI.Banking.Commands.Common;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.TransferJournal
{
    using Hausbank = ELNOVAN.Common.Banking.Hausbank;
    /// <summary>
    /// The transfer journal's list of transmitted payment stacks in the current accounting period;
    /// a stack's payments report or the bank's response log is opened from it.
    /// </summary>
    public class TransferJournalOverviewViewModel : BankingViewModelBase
    {
        /// <summary>
        /// A single readonly collection bound by the view; it is refilled in place, never replaced.
        /// </summary>
        private readonly ObservableCollection<Stapel> stapelList = new ObservableCollection<Stapel>();
        private Stapel selectedStapel;

        public TransferJournalOverviewViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
            // Both commands can run only while a stack is selected.
            ShowPaymentsReportCommand = new RelayCommand(async p => await ShowPaymentsReportAsync(), p => SelectedStapel != null);
            ShowLogCommand = new RelayCommand(async p => await ShowLogAsync(), p => SelectedStapel != null);
        }

        public ObservableCollection<Stapel> StapelList => stapelList;

        public Stapel SelectedStapel
        {
            get => selectedStapel;
            set => Set(() => SelectedStapel, ref selectedStapel, value);
        }

        public ICommand ShowPaymentsReportCommand { get; }

        public ICommand ShowLogCommand { get; }

        private TransferJournalViewModel Journal => BankingViewModel.TransferJournalViewModel;

        /// <summary>
        /// The menu is built before the awaited load, so its entries appear while the list is still
        /// loading.
        /// </summary>
        public override async void Activated()
        {
            base.Activated();
            BankingViewModel.Menu.Clear();
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Print, ShowPaymentsReportCommand));
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.TransferJournalLog, ShowLogCommand));

            var user = SecurityUserCache.Current;
            // The current user is read once and captured for the worker thread.
            List<Stapel> stapels = await Task.Run(() => new CP.Banking.Banking().GetAllStapel(user, user.CurrentAccountingDateBegin, user.CurrentAccountingDateEnd));
            StapelList.Clear();
            // A null result leaves the list empty; otherwise the stacks are added sorted by
            // transmission date, newest first.
            stapels?.OrderByDescending(s => s.UebermittlungsDatum).ToList().ForEach(StapelList.Add);
            // Preselects the newest stack, or null on an empty list, which both commands' checks
            // treat as not runnable.
            SelectedStapel = StapelList.FirstOrDefault();
        }

        private async Task ShowPaymentsReportAsync()
        {
            // Keeps the selection in a local, so a change during the awaits cannot mix two stacks.
            var stapel = SelectedStapel;
            // Filters by stack id and currency; the third criterion is left null.
            List<IPayment> payments = await new CP.Banking.Banking().GetAllFilteredPaymentsAsync(
                SecurityUserCache.Current, new PaymentStackFilter(stapel.StapelId, stapel.WaehrungsCode, null));
            // A null result becomes an empty list, so the report is always given a list.
            Journal.TransferJournalPaymentsReportViewModel.SetPayments(stapel, payments ?? new List<IPayment>());
            Journal.TransferJournalViewType = TransferJournalViewType.TransferJournalPaymentsReport;
        }

        private async Task ShowLogAsync()
        {
            var stapel = SelectedStapel;
            var banking = new CP.Banking.Banking();
            StapelLogFile logFile = await Task.Run(() => banking.GetStapelLogFileByStapelId(SecurityUserCache.Current, stapel.StapelId));
            // The house bank is found by comparing its account with the stack's bank number. No
            // list or no match gives null, which is passed on to the log helper as it is.
            Hausbank hausbank = (await Task.Run(() => banking.GetAllHausbank(SecurityUserCache.Current)))?
                .FirstOrDefault(h => h.BankKonto == stapel.BankNumber);
            await ResponseLogFileHelper.PrepareLogAsync(Journal.TransferJournalLogViewModel, logFile, hausbank);
            // The view switch comes only after the log view model has been prepared.
            Journal.TransferJournalViewType = TransferJournalViewType.TransferJournalLog;
        }
    }
}
