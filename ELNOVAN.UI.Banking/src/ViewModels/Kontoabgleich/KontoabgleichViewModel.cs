using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Interfaces;
using ELNOVAN.UI.Banking.Commands.BookTransaction;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Helper;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.Kontoabgleich
{
    using Kontoauszug = ELNOVAN.Common.Banking.Kontoauszug;
    /// <summary>
    /// Account matching: the statement lines of a bank account beside the bookings on its ledger
    /// account. Bookings are linked to a line, unlinked, or a line is booked; finally the pending
    /// payment bookings are booked definitely.
    /// </summary>
    public class KontoabgleichViewModel : BankingViewModelBase
    {
        private readonly ObservableCollection<KontoabgleichBank> kontoabgleichBankList = new ObservableCollection<KontoabgleichBank>();
        private readonly ObservableCollection<Kontoauszug> kontoabgleichList = new ObservableCollection<Kontoauszug>();
        private readonly ObservableCollection<IBooking> accountingEntries = new ObservableCollection<IBooking>();
        private readonly ObservableCollection<IBooking> selectedAccountEntries = new ObservableCollection<IBooking>();
        private KontoabgleichBank selectedKontoabgleichBank;
        private Kontoauszug selectedKontoabgleich;
        private Sachkonto selectedSachkonto;
        private decimal abgleichSaldo;

        public KontoabgleichViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
            EditTransactionCommand = new EditTransactionCommand(this);
            LinkTransactionCommand = new LinkTransactionCommand(this);
            UnlinkTransactionCommand = new UnlinkTransactionCommand(this);
            DefinitelyBookCommand = new DefinitelyBookCommand(this);
        }

        /// <summary>
        /// Raised after the lists are loaded, so the view can select and show the next line.
        /// </summary>
        public event EventHandler Initialized;

        public ObservableCollection<KontoabgleichBank> KontoabgleichBankList => kontoabgleichBankList;

        public KontoabgleichBank SelectedKontoabgleichBank
        {
            get => selectedKontoabgleichBank;
            set => Set(() => SelectedKontoabgleichBank, ref selectedKontoabgleichBank, value);
        }

        /// <summary>
        /// The statement lines of the selected bank in the current accounting period.
        /// </summary>
        public ObservableCollection<Kontoauszug> KontoabgleichList => kontoabgleichList;

        public Kontoauszug SelectedKontoabgleich
        {
            get => selectedKontoabgleich;
            set => Set(() => SelectedKontoabgleich, ref selectedKontoabgleich, value);
        }

        /// <summary>
        /// The bookings on the bank's ledger account, linked or not, and its pending payment bookings.
        /// </summary>
        public ObservableCollection<IBooking> AccountingEntries => accountingEntries;

        public ObservableCollection<IBooking> SelectedAccountEntries => selectedAccountEntries;

        /// <summary>
        /// The bank's ledger account.
        /// </summary>
        public Sachkonto SelectedSachkonto
        {
            get => selectedSachkonto;
            set => Set(() => SelectedSachkonto, ref selectedSachkonto, value);
        }

        /// <summary>
        /// Statement movements (credits less debits) less ledger movements (debits less credits)
        /// of the period; zero when statement and bookings agree.
        /// </summary>
        public decimal AbgleichSaldo
        {
            get => abgleichSaldo;
            set => Set(() => AbgleichSaldo, ref abgleichSaldo, value);
        }

        public ICommand EditTransactionCommand { get; }

        public ICommand LinkTransactionCommand { get; }

        public ICommand UnlinkTransactionCommand { get; }

        public ICommand DefinitelyBookCommand { get; }

        public override async void Activated()
        {
            base.Activated();
            PropertyChanged += OnKontoabgleichPropertyChanged;

            BankingViewModel.Menu.Clear();
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Edit, EditTransactionCommand));
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.LinkTransactionTitle, LinkTransactionCommand));
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.UnlinkTransactionTitle, UnlinkTransactionCommand));
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Post, DefinitelyBookCommand));

            var selectedKontoNr = SelectedKontoabgleichBank?.KontoNr;
            BankingViewModel.IsBusy = true;
            try
            {
            await CacheHelper.LoadAllActiveNominalAccountsAsync();
            var banks = await Task.Run(() => new CP.Banking.Banking().GetKontoabgleichBankList(SecurityUserCache.Current));
            KontoabgleichBankList.Clear();
            banks?.ForEach(KontoabgleichBankList.Add);
            }
            finally
            {
                BankingViewModel.IsBusy = false;
            }

            // Selecting the bank loads its lists.
            SelectedKontoabgleichBank = KontoabgleichBankList.FirstOrDefault(b => b.KontoNr == selectedKontoNr) ?? KontoabgleichBankList.FirstOrDefault();
        }

        public override void Deactivated()
        {
            base.Deactivated();
            PropertyChanged -= OnKontoabgleichPropertyChanged;
        }

        /// <summary>
        /// Loads the statement lines and the bookings of the selected bank's account, links each
        /// booking to the line it references and recomputes the matching balance.
        /// </summary>
        public async Task Init()
        {
            var bank = SelectedKontoabgleichBank;
            if (bank == null)
            {
                return;
            }

            BankingViewModel.IsBusy = true;
            try
            {
            var user = SecurityUserCache.Current;
            DateTime from = user.CurrentAccountingDateBegin;
            DateTime to = user.CurrentAccountingDateEnd;
            var banking = new CP.Banking.Banking();

            List<Kontoauszug> lines = await banking.GetAllKontoabgleichAsync(user, bank, from, to);
            // The bank's account is the statement's; its ledger account is the house bank's.
            var hausbank = (await Task.Run(() => banking.GetAllHausbank(user)))?.Find(h => h.BankKonto.GetIBANunformatiert() == bank.KontoNr.GetIBANunformatiert());
            SelectedSachkonto = hausbank == null ? null : AccountsCache.AllActiveNominalAccounts?.Find(s => s.KontoNr == hausbank.Sachkonto);
            var bookings = new List<IBooking>();
            if (SelectedSachkonto != null)
            {
                List<Buchung> ledger = await new CP.Cashbook.Cashbook().GetAccountEntriesBySachkontoAsync(user, user.CurrentMandantID, from, to, SelectedSachkonto.SachkontoNr);
                ledger?.ForEach(bookings.Add);

                List<ZahlungBuchung> pending = await Task.Run(() => banking.GetAllZahlungBuchungByKontoNr(user, SelectedSachkonto.SachkontoNr, from, to));
                pending?.ForEach(bookings.Add);
            }

            // A line without linked bookings gets the unlinked bookings of its date and amount as proposals.
            var proposed = new List<IBooking>();
            KontoabgleichList.Clear();
            foreach (var line in (lines ?? new List<Kontoauszug>()).OrderBy(k => k.TransactionDate).ThenBy(k => k.SequenzNummer))
            {
                line.ReferencedBookingList.Clear();
                var referenced = bookings.Where(b => b.KontoauszugID == line.KontoauszugID).ToList();
                if (!referenced.Any())
                {
                    referenced = bookings.OfType<Buchung>().Where(b => !b.KontoauszugID.HasValue && !proposed.Contains(b)
                        && b.Buchungsdatum?.Date == line.TransactionDate.Date
                        && (b.Soll ?? 0) - (b.Haben ?? 0) == (line.Gutschrift ?? 0) - (line.Belastung ?? 0)).Take(1).Cast<IBooking>().ToList();
                    proposed.AddRange(referenced);
                }

                referenced.ForEach(line.ReferencedBookingList.Add);
                line.RaiseReferencedBookingListChanged();
                KontoabgleichList.Add(line);
            }

            AccountingEntries.Clear();
            bookings.ForEach(AccountingEntries.Add);
            SelectedAccountEntries.Clear();

            AbgleichSaldo = CalculateAbgleichSaldo(KontoabgleichList, bookings);
            }
            finally
            {
                BankingViewModel.IsBusy = false;
            }
            Initialized?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A credit on the statement is a debit (Soll) on the bank's ledger account, so both sides
        /// agree when statement credits less debits equal ledger debits less credits.
        /// </summary>
        public static decimal CalculateAbgleichSaldo(IEnumerable<Kontoauszug> lines, IEnumerable<IBooking> bookings)
        {
            decimal statement = lines.Sum(l => (l.Gutschrift ?? 0) - (l.Belastung ?? 0));
            decimal ledger = bookings.Sum(b => (b.Soll ?? 0) - (b.Haben ?? 0));
            return statement - ledger;
        }

        private async void OnKontoabgleichPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(SelectedKontoabgleichBank))
            {
                await Init();
            }
        }
    }
}
