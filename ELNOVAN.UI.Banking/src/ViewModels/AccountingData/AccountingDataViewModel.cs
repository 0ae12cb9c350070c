using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.UI.Banking.Commands.AccountingData;
using ELNOVAN.UI.Banking.Commands.Common;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.Model;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.AccountingData
{
    /// <summary>
    /// The booking lines of one payment (its accounting data): new, save, delete, repeat a field
    /// of the last line, and back to the screen the payment came from.
    /// </summary>
    public class AccountingDataViewModel : AccountViewModelBase<ZahlungBuchung, BankingViewModel>
    {
        private IPayment zahlung;
        private BankingViewType lastBankingViewType;

        public AccountingDataViewModel(BankingViewModel bankingViewModel)
            : base(bankingViewModel)
        {
        }

        /// <summary>
        /// The payment whose booking lines are shown.
        /// </summary>
        public IPayment Zahlung
        {
            get => zahlung;
            set => Set(() => Zahlung, ref zahlung, value);
        }

        /// <summary>
        /// The screen that Cancel returns to.
        /// </summary>
        public BankingViewType LastBankingViewType
        {
            get => lastBankingViewType;
            set => Set(() => LastBankingViewType, ref lastBankingViewType, value);
        }

        public override void Activated()
        {
            base.Activated();

            AllAccounts.Clear();
            AccountsCache.AllActiveNominalAccounts?.ForEach(AllAccounts.Add);
            AllCostUnits.Clear();
            AccountsCache.AllActiveCostUnits?.ForEach(AllCostUnits.Add);
            AllVatCodes.Clear();
            AccountsCache.AllActiveVatCodes?.ForEach(AllVatCodes.Add);
            AllBookingTemplates.Clear();
            AccountsCache.AllBookingTemplates?.ForEach(AllBookingTemplates.Add);

            AccountEntryKinds.Clear();
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.Unspecified, CommonLocalization.AccountEntryTypeUnspecified, s => s.IsKontoUnbestimmt || s.IsTitleUnbestimmt));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.EarningsExpenses, CommonLocalization.AccountEntryTypeEarningsExpenses, s => s.IsKontoErfolg || s.IsTitleErfolg));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.PrivateExpenses, CommonLocalization.AccountEntryTypePrivateExpenses, s => s.IsKontoPrivat || s.IsTitlePrivat));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.FinancialTransactions, CommonLocalization.AccountEntryTypeFinancialTransactions, s => s.IsKontoFinanz || s.IsTitleFinanz));
            AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.Investigations, CommonLocalization.AccountEntryTypeInvestigations, s => s.IsKontoInvestition || s.IsTitleInvestition));
            SelectCurrentAccountEntryKind();

            SecurityUserCache.Current.PropertyChanged += OnSecurityUserPropertyChanged;
            SecurityUserCache.Current.CurrentMandant.PropertyChanged += OnCurrentMandantPropertyChanged;
            FinishedEditing += OnFinishedEditing;

            NewCommand = new RelayCommand(p =>
            {
                var entry = CreateNewAccountEntry();
                entry.Buchungsdatum = Zahlung?.ExecutionDate;
                IgnoreUpdatingCurrentAccountEntryOnce = false;
                CurrentAccountEntry = entry;
                CalculateRestBalance();
                SetRestBalance(entry);
            });
            SaveCommand = new SaveAccountEntryCommand(this);
            DeleteCommand = new DeleteAccountEntryCommand(this);
            RepeatDataFromLastAccountEntryCommand = new RepeatDataFromLastAccountEntryCommand(this);
            CancelCommand = new CancelCommand(ModuleViewModel, LastBankingViewType);

            ModuleViewModel.Menu.Clear();
            ModuleViewModel.Menu.Add(new MenuViewModel(BankingLocalization.MenuNew, NewCommand));
            ModuleViewModel.Menu.Add(new MenuViewModel(BankingLocalization.MenuSave, SaveCommand));
            ModuleViewModel.Menu.Add(new MenuViewModel(BankingLocalization.Delete, DeleteCommand));
            ModuleViewModel.Menu.Add(new MenuViewModel(BankingLocalization.MenuCancel, CancelCommand));
        }

        /// <summary>
        /// Switching to another line saves the one being edited first.
        /// </summary>
        protected override void SaveAndSwitchBooking()
        {
            new SaveAccountEntryCommand(this, CurrentAccountEntry, p => RaiseEditingFinished(!CurrentAccountEntry?.HasErrors ?? true)).Execute(null);
        }
    }
}
