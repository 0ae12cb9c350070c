/*
 * Drives the QR bill entry screen. Activated fills the shared banking menu with save,
 * save-and-enter-accounting-data and cancel, then loads the house banks and gives a bill without a
 * bank the default one. Deactivated clears read-only mode. The address command swaps in a payee
 * picked from the stored QR addresses, and SelectedZahlung exposes the bill through the
 * accounting-data interface.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using ELNOVAN.Common.Banking;
using ELNOVAN.UI.Banking.Commands.Common;
using ELNOVAN.UI.Banking.Commands.CreatedPayments;
using ELNOVAN.UI.Banking.Commands.Zahlungen;
using ELNOVAN.UI.Banking.DialogService;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.SelectQrPaymentAddressDialog;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.QrEinzahlungsschein
{
    using Hausbank = ELNOVAN.Common.Banking.Hausbank;

    /// <summary>
    /// Entry of a QR bill read by the document reader or opened from the created payments: save,
    /// save and enter the accounting data, cancel, and pick a stored payee address.
    /// </summary>
    public class QrEinzahlungsscheinViewModel : BankingViewModelBase, IEditAccountingDataViewModel
    {
        private QrPayment qrPayment;
        private bool isEnteringAccount;
        private bool isReadOnly;
        private BankingViewType lastViewType;

        public QrEinzahlungsscheinViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
            // One command class serves both saves; the flag is the only difference, and it is true
            // for the command that goes on to accounting data.
            SaveCommand = new SaveQrPaymentCommand(this, false);
            SaveAndEnterAccountingDataCommand = new SaveQrPaymentCommand(this, true);
            // A fresh CancelCommand is built on each run, so it reads LastViewType as it is then,
            // not as it was when this constructor ran.
            CancelCommand = new RelayCommand(p => new CancelCommand(BankingViewModel, LastViewType).Execute(p));
            SelectPaymentAddressCommand = new RelayCommand(async p => await SelectPaymentAddressAsync());
            EditAccountingDataCommand = new EditAccountingDataCommand(this);
        }

        public QrPayment QrPayment
        {
            get => qrPayment;
            set => Set(() => QrPayment, ref qrPayment, value);
        }

        public ObservableCollection<Hausbank> HausbankList { get; } = new ObservableCollection<Hausbank>();

        /// <summary>
        /// Setting a payment that is not a QrPayment stores null.
        /// </summary>
        public IPayment SelectedZahlung
        {
            get => QrPayment;
            set => QrPayment = value as QrPayment;
        }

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

        public BankingViewType LastViewType
        {
            get => lastViewType;
            set => Set(() => LastViewType, ref lastViewType, value);
        }

        public ICommand SaveCommand { get; }

        public ICommand SaveAndEnterAccountingDataCommand { get; }

        public ICommand CancelCommand { get; }

        public ICommand SelectPaymentAddressCommand { get; }

        public ICommand EditAccountingDataCommand { get; }

        public override async void Activated()
        {
            base.Activated();
            // The shared menu is replaced before the await, so the buttons appear while the banks
            // are still loading.
            BankingViewModel.Menu.Clear();
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.MenuSave, SaveCommand));
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.AccountingDataMenuItem, SaveAndEnterAccountingDataCommand));
            BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.MenuCancel, CancelCommand));

            List<Hausbank> hausbanks = await Task.Run(() => new CP.Banking.Banking().GetAllHausbank(SecurityUserCache.Current));
            HausbankList.Clear();
            // A null result leaves the list empty.
            hausbanks?.ForEach(HausbankList.Add);
            // Only a bill without a bank gets one, so a stored payment keeps its bank.
            if (QrPayment != null && QrPayment.HausbankId == Guid.Empty)
            {
                // Prefers the bank marked default, else the first one listed; with banks A and B
                // where only B is default, B's id is used, and with no banks the id stays
                // Guid.Empty.
                QrPayment.HausbankId = (HausbankList.FirstOrDefault(h => h.IsDefault) ?? HausbankList.FirstOrDefault())?.HausbankID ?? Guid.Empty;
            }
        }

        public override void Deactivated()
        {
            base.Deactivated();
            // Read-only is reset on leaving, so the next payment opened here starts editable
            // unless EditPayment sets the flag again.
            IsReadOnly = false;
        }

        /// <summary>
        /// Replaces the payee of the bill with a stored address the user picks.
        /// </summary>
        private async Task SelectPaymentAddressAsync()
        {
            // Without a bill, or in read-only mode, no address is loaded or changed.
            if (QrPayment == null || IsReadOnly)
            {
                return;
            }

            List<QrPaymentAddress> addresses = await new CP.Banking.Banking().GetAllQrPaymentAddressesAsync(SecurityUserCache.Current);
            // A null address list still opens the dialog, just with no entries.
            var dialogViewModel = new SelectQrPaymentAddressDialogViewModel(addresses ?? new List<QrPaymentAddress>());
            QrPaymentAddress address = BankingDialogService.Instance.ShowSelectQrPaymentAddressDialog(dialogViewModel);
            // A null pick or an address without an IBAN leaves the bill unchanged; otherwise the
            // payee and its id are set together so that they match.
            if (address != null && address.Iban != null)
            {
                QrPayment.PaymentReceiverAddress = address;
                QrPayment.PaymentReceiverAddressId = address.QrPaymentAddressId;
            }
        }
    }
}
