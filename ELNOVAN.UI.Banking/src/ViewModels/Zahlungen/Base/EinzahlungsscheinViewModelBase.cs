using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Banking.Commands.Common;
using ELNOVAN.UI.Banking.Commands.CreatedPayments;
using ELNOVAN.UI.Banking.Commands.Zahlungen;
using ELNOVAN.UI.Banking.Commands.Zahlungen.RoterEinzahlungsschein;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base
{
    using DialogService = ELNOVAN.UI.Common.DialogService.DialogService;
    using Hausbank = ELNOVAN.Common.Banking.Hausbank;

    /// <summary>
    /// Base of the payment entry screens. A slip screen starts with the account step
    /// (IsEnteringAccount: participant number or IBAN, then Next), the other screens start with the
    /// payment itself. Save, save and enter the accounting data, and cancel are offered in the menu.
    /// </summary>
    public abstract class EinzahlungsscheinViewModelBase : BankingViewModelBase, ISavePaymentViewModel, IEditAccountingDataViewModel, IZahlungViewModel
    {
        private readonly ObservableCollection<Zahlungsverbindung> zahlungsverbindungList = new ObservableCollection<Zahlungsverbindung>();
        private readonly ObservableCollection<Hausbank> hausbankList = new ObservableCollection<Hausbank>();
        private Zahlung zahlung;
        private ICommand accountNextCommand;
        private bool isEnteringAccount;
        private bool isReadOnly;
        private BankingViewType lastViewType;
        private bool isNewEinzahlungsschein = true;

        protected EinzahlungsscheinViewModelBase(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
            SaveCommand = new SaveZahlungCommand(this, false);
            SaveAndEnterAccountingDataCommand = new SaveZahlungCommand(this, true);
            CancelCommand = new CancelPaymentCommand(this);
            SelectDelivererCommand = new SelectZahlungsverbindungCommand(this);
            EditAccountingDataCommand = new EditAccountingDataCommand(this);
        }

        #region Properties

        public Zahlung Zahlung
        {
            get => zahlung;
            set => Set(() => Zahlung, ref zahlung, value);
        }

        public IPayment SelectedZahlung
        {
            get => Zahlung;
            set => Zahlung = value as Zahlung;
        }

        /// <summary>
        /// All payment connections, as the Next of the account step found them.
        /// </summary>
        public ObservableCollection<Zahlungsverbindung> ZahlungsverbindungList => zahlungsverbindungList;

        public ObservableCollection<Hausbank> HausbankList => hausbankList;

        /// <summary>
        /// The Next of the account step; each slip screen sets its own.
        /// </summary>
        public ICommand AccountNextCommand
        {
            get => accountNextCommand;
            protected set => Set(() => AccountNextCommand, ref accountNextCommand, value);
        }

        public ICommand SaveCommand { get; }

        public ICommand SaveAndEnterAccountingDataCommand { get; }

        public ICommand CancelCommand { get; }

        public ICommand SelectDelivererCommand { get; }

        public ICommand EditAccountingDataCommand { get; }

        public bool IsEnteringAccount
        {
            get => isEnteringAccount;
            set => Set(() => IsEnteringAccount, ref isEnteringAccount, value);
        }

        public bool IsReadOnly
        {
            get => isReadOnly;
            set => Set(() => IsReadOnly, ref isReadOnly, value);
        }

        /// <summary>
        /// The screen that cancel and save return to.
        /// </summary>
        public BankingViewType LastViewType
        {
            get => lastViewType;
            set => Set(() => LastViewType, ref lastViewType, value);
        }

        /// <summary>
        /// Set when the payee was picked from the list, so Next keeps that connection.
        /// </summary>
        public bool SkipMatchingAccountTest { get; set; }

        public bool IsNewEinzahlungsschein
        {
            get => isNewEinzahlungsschein;
            set => Set(() => IsNewEinzahlungsschein, ref isNewEinzahlungsschein, value);
        }

        /// <summary>
        /// An IBAN needs a wider account field than a participant or account number.
        /// </summary>
        public int KontoWidth => Zahlung?.Zahlungsverbindung?.ZugunstenVonKontoIsIBAN == true ? 260 : 140;

        #endregion

        #region Methods

        public void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// A screen entered without a payment gets a new one; the menu is rebuilt for it.
        /// </summary>
        public override void Activated()
        {
            base.Activated();

            if (Zahlung == null)
            {
                InitNewZahlung();
            }

            _ = LoadListsAsync();

            BankingViewModel.Menu.Clear();
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.MenuSave, SaveCommand));
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.AccountingDataMenuItem, SaveAndEnterAccountingDataCommand));
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.MenuCancel, CancelCommand));
        }

        /// <summary>
        /// Leaving the screen drops the payment, so the next entry starts anew.
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();
            PropertyChanging -= OnPropertyChanging;
            PropertyChanged -= OnPropertyChanged;
            Zahlung = null;
            IsReadOnly = false;
        }

        /// <summary>
        /// A new payment of this screen's kind on the default house bank, dated today.
        /// </summary>
        public void InitNewZahlung(bool isTwoWayEntering = true)
        {
            var hausbank = HausbankList.FirstOrDefault(h => h.IsDefault) ?? HausbankList.FirstOrDefault();
            Zahlung = new Zahlung
            {
                ZahlungID = Guid.NewGuid(),
                MandantID = SecurityUserCache.Current.CurrentMandantID,
                ZahlungsArt = GetZahlungsArt(BankingViewModel.BankingViewType),
                Ausführungsdatum = DateTime.Today,
                WaehrungsCode = "CHF",
                Hausbank = hausbank,
                HausbankID = hausbank?.HausbankID ?? Guid.Empty,
                Zahlungsverbindung = new Zahlungsverbindung { ZahlungsverbindungID = Guid.NewGuid() }
            };
            IsEnteringAccount = isTwoWayEntering;
        }

        /// <summary>
        /// Takes the payment that Next found: its kind (Unbekannt keeps the kind read from the
        /// code), the payee found for the participant number, and the screen to return to; then
        /// shows the slip screen for its kind.
        /// </summary>
        public void InitPaymentAfterNext(NextCommandResult result, ZahlungsArt zahlungsArt, BankingViewType lastViewType)
        {
            BankingViewModel.IsBusy = false;
            if (result == null || !result.IsSuccess || result.Zahlung == null)
            {
                DialogService.Current.Alert(BankingLocalization.DocumentReaderInvalidCode, BankingLocalization.DocumentReaderInvalidCodeTitle, false);
                return;
            }

            var payment = result.Zahlung;
            if (zahlungsArt != ZahlungsArt.Unbekannt)
            {
                payment.ZahlungsArt = zahlungsArt;
            }

            var viewType = payment.ZahlungsArt == ZahlungsArt.RoterEinzahlungsschein
                ? BankingViewType.RoterEinzahlungsschein
                : BankingViewType.OrangerEinzahlungsschein;
            if (BankingViewModel.BankingViewType != viewType)
            {
                BankingViewModel.BankingViewType = viewType;
            }

            if (!SkipMatchingAccountTest && result.MatchingZahlungsverbindungList?.Count == 1)
            {
                payment.Zahlungsverbindung = result.MatchingZahlungsverbindungList[0];
            }
            else if (payment.Zahlungsverbindung == null)
            {
                payment.Zahlungsverbindung = new Zahlungsverbindung { ZahlungsverbindungID = Guid.NewGuid(), Teilnehmernummer = payment.Teilnehmernummer };
            }

            if (payment.Hausbank == null && Zahlung?.Hausbank != null)
            {
                payment.Hausbank = Zahlung.Hausbank;
                payment.HausbankID = Zahlung.Hausbank.HausbankID;
            }

            SkipMatchingAccountTest = false;
            ZahlungsverbindungList.Clear();
            result.AllZahlungsverbindungList?.ForEach(ZahlungsverbindungList.Add);
            Zahlung = payment;
            LastViewType = lastViewType;
            IsReadOnly = false;
            IsEnteringAccount = false;
        }

        /// <summary>
        /// Keeps SelectedZahlung in step with Zahlung for the screens that follow the payment.
        /// </summary>
        protected void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            if (e.PropertyName == nameof(Zahlung))
            {
                OnPropertyChanging(nameof(SelectedZahlung));
            }
        }

        protected void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(Zahlung))
            {
                OnPropertyChanged(nameof(SelectedZahlung));
                OnPropertyChanged(nameof(KontoWidth));
            }
        }

        private static ZahlungsArt GetZahlungsArt(BankingViewType viewType)
        {
            switch (viewType)
            {
                case BankingViewType.OrangerEinzahlungsschein: return ZahlungsArt.OrangerEinzahlungsschein;
                case BankingViewType.RoterEinzahlungsschein: return ZahlungsArt.RoterEinzahlungsschein;
                case BankingViewType.ZahlungInland: return ZahlungsArt.ZahlungInland;
                case BankingViewType.ZahlungAusland: return ZahlungsArt.ZahlungAusland;
                case BankingViewType.IpiBeleg: return ZahlungsArt.Ipi;
                default: return ZahlungsArt.Unbekannt;
            }
        }

        private async Task LoadListsAsync()
        {
            var banking = new CP.Banking.Banking();
            List<Hausbank> hausbanks = await Task.Run(() => banking.GetAllHausbank(SecurityUserCache.Current));
            HausbankList.Clear();
            hausbanks?.ForEach(HausbankList.Add);
            if (Zahlung != null && Zahlung.Hausbank == null)
            {
                Zahlung.Hausbank = HausbankList.FirstOrDefault(h => h.IsDefault) ?? HausbankList.FirstOrDefault();
                Zahlung.HausbankID = Zahlung.Hausbank?.HausbankID ?? Guid.Empty;
            }
        }

        #endregion
    }
}
