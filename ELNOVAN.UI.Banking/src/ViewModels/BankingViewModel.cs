/*
 * Switches the banking screens and keeps the busy indicator and the side menu in step with them.
 * The constructor creates every screen view model, passing itself so each screen can reach Menu
 * and IsBusy, and then attaches the change handlers. Navigation happens only by setting
 * BankingViewType: the changing handler deactivates the screen found for the old value, and the
 * changed handler activates the screen for the new value and updates the side menu. IsBusy and
 * BusyContentName are copied to the shared busy indicator each time they change. QrCodeText stays
 * null until GenerateQrCode finds a default house bank.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Localization;
using ELNOVAN.UI.Banking.DialogService;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.Model;
using ELNOVAN.UI.Banking.ViewModels.AccountingData;
using ELNOVAN.UI.Banking.ViewModels.BankContract;
using ELNOVAN.UI.Banking.ViewModels.BookTransaction;
using ELNOVAN.UI.Banking.ViewModels.CreatedPayments;
using ELNOVAN.UI.Banking.ViewModels.Hausbank;
using ELNOVAN.UI.Banking.ViewModels.Kontoabgleich;
using ELNOVAN.UI.Banking.ViewModels.KontoabgleichBookingTemplate;
using ELNOVAN.UI.Banking.ViewModels.Kontoauszug;
using ELNOVAN.UI.Banking.ViewModels.KontoauszugDrucken;
using ELNOVAN.UI.Banking.ViewModels.PaymentArchive;
using ELNOVAN.UI.Banking.ViewModels.ReceiveTransactions;
using ELNOVAN.UI.Banking.ViewModels.SubmitPayments;
using ELNOVAN.UI.Banking.ViewModels.TransferJournal;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.Belegleser;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels
{
    /// <summary>
    /// The banking area's view model: it holds one view model per screen, switches between them
    /// through BankingViewType (deactivating the screen left, activating the one shown), and holds
    /// the side menu, the command menu the screens fill, and the QR code of the default house bank.
    /// </summary>
    public class BankingViewModel : BaseViewModel, IModuleViewModel, IBusyContentViewModelBase
    {
        /// <summary>
        /// Resolved once from the container; OnPropertyChanged copies IsBusy and BusyContentName
        /// into it, and checks for null before writing.
        /// </summary>
        private readonly IBusyContentViewModel busyContentViewModel;
        /// <summary>
        /// A single collection instance that the screens clear and refill, so bindings to Menu keep
        /// working across screen changes.
        /// </summary>
        private readonly ObservableCollection<MenuViewModel> menu = new ObservableCollection<MenuViewModel>();
        /// <summary>
        /// A tree built once by InitSideMenu; SelectCurrentMenuItem walks every level of it after
        /// each navigation.
        /// </summary>
        private readonly ObservableCollection<SideMenuItemBase> sideMenuItems = new ObservableCollection<SideMenuItemBase>();
        private bool isBusy;
        private string busyContentName;
        private BankingViewType bankingViewType;
        /// <summary>
        /// Stays null until GenerateQrCode finds a default house bank, and ShowQrCodeCommand is
        /// disabled while it is null or empty.
        /// </summary>
        private string qrCodeText;

        public BankingViewModel(UnityContainer container)
        {
            // The container is used only here; no reference to it is kept.
            busyContentViewModel = container.Resolve<IBusyContentViewModel>();

            // Each screen receives this instance, which is how the Kontoabgleich and payment
            // archive screens reach Menu and IsBusy.
            BelegleserViewModel = new BelegleserViewModel(this);
            EditZahlungViewModel = new EditZahlungViewModel(this);
            HausbankOverviewViewModel = new HausbankOverviewViewModel(this);
            CreateHausbankViewModel = new CreateHausbankViewModel(this);
            EditHausbankViewModel = new EditHausbankViewModel(this);
            CreatedPaymentsViewModel = new CreatedPaymentsViewModel(this);
            PaymentArchiveViewModel = new PaymentArchiveViewModel(this);
            AccountingDataViewModel = new AccountingDataViewModel(this);
            SubmitPaymentsViewModel = new SubmitPaymentsViewModel(this);
            KontoauszugViewModel = new KontoauszugViewModel(this);
            KontoauszugDruckenViewModel = new KontoauszugDruckenViewModel(this);
            KontoabgleichViewModel = new KontoabgleichViewModel(this);
            BookTransactionViewModel = new BookTransactionViewModel(this);
            KontoabgleichCreateBookingTemplateViewModel = new KontoabgleichCreateBookingTemplateViewModel(this);
            KontoabgleichEditBookingTemplateViewModel = new KontoabgleichEditBookingTemplateViewModel(this);
            CreateBankContractStepOneViewModel = new CreateBankContractStepOneViewModel(this);
            CreateBankContractStepTwoViewModel = new CreateBankContractStepTwoViewModel(this);
            CreateBankContractStepThreeViewModel = new CreateBankContractStepThreeViewModel(this);
            EditBankContractStepOneViewModel = new EditBankContractStepOneViewModel(this);
            EditBankContractStepTwoViewModel = new EditBankContractStepTwoViewModel(this);
            EditBankContractStepThreeViewModel = new EditBankContractStepThreeViewModel(this);
            ReceiveTransactionsViewModel = new ReceiveTransactionsViewModel(this);
            FinishedReceivingTransactionsViewModel = new FinishedReceivingTransactionsViewModel(this);
            TransferJournalViewModel = new TransferJournalViewModel(this);

            // The handlers are attached only after every screen property is set, because both
            // handlers call GetViewModel, which returns those properties.
            PropertyChanging += OnPropertyChanging;
            PropertyChanged += OnPropertyChanged;

            // The can-execute check reads QrCodeText each time, so the command is disabled from
            // the start until GenerateQrCode stores a non-empty text.
            ShowQrCodeCommand = new RelayCommand(p => BankingDialogService.Instance.ShowQrCode(QrCodeText), p => !string.IsNullOrEmpty(QrCodeText));

            // Built last; every item gets this instance and a view type for SelectCurrentMenuItem
            // to compare against BankingViewType.
            InitSideMenu();
        }

        #region Busy, menus

        public bool IsBusy
        {
            get => isBusy;
            // Screens set this around their loads, for example KontoabgleichViewModel.Init;
            // OnPropertyChanged forwards each new value to the busy indicator.
            set => Set(() => IsBusy, ref isBusy, value);
        }

        public string BusyContentName
        {
            get => busyContentName;
            set => Set(() => BusyContentName, ref busyContentName, value);
        }

        /// <summary>
        /// The command menu; each screen fills it on activation.
        /// </summary>
        public ObservableCollection<MenuViewModel> Menu => menu;

        public ObservableCollection<SideMenuItemBase> SideMenuItems => sideMenuItems;

        public BankingViewType BankingViewType
        {
            get => bankingViewType;
            // Setting a new value is the whole navigation step. For example, going from
            // PaymentArchive to Kontoabgleich calls PaymentArchiveViewModel.Deactivated, which
            // detaches its filter handler. It then calls KontoabgleichViewModel.Activated, which
            // clears Menu and adds four entries, and finally marks the Kontoabgleich side menu
            // item.
            set => Set(() => BankingViewType, ref bankingViewType, value);
        }

        /// <summary>
        /// The text of the QR code offered in the menu: the default house bank's account.
        /// </summary>
        public string QrCodeText
        {
            get => qrCodeText;
            // The setter is private, so only GenerateQrCode changes the text.
            private set => Set(() => QrCodeText, ref qrCodeText, value);
        }

        public RelayCommand ShowQrCodeCommand { get; }

        #endregion

        #region Screens

        public BelegleserViewModel BelegleserViewModel { get; }
        public EditZahlungViewModel EditZahlungViewModel { get; }
        public HausbankOverviewViewModel HausbankOverviewViewModel { get; }
        public CreateHausbankViewModel CreateHausbankViewModel { get; }
        public EditHausbankViewModel EditHausbankViewModel { get; }
        public CreatedPaymentsViewModel CreatedPaymentsViewModel { get; }
        public PaymentArchiveViewModel PaymentArchiveViewModel { get; }
        public AccountingDataViewModel AccountingDataViewModel { get; }
        public SubmitPaymentsViewModel SubmitPaymentsViewModel { get; }
        public KontoauszugViewModel KontoauszugViewModel { get; }
        public KontoauszugDruckenViewModel KontoauszugDruckenViewModel { get; }
        public KontoabgleichViewModel KontoabgleichViewModel { get; }
        public BookTransactionViewModel BookTransactionViewModel { get; }
        public KontoabgleichCreateBookingTemplateViewModel KontoabgleichCreateBookingTemplateViewModel { get; }
        public KontoabgleichEditBookingTemplateViewModel KontoabgleichEditBookingTemplateViewModel { get; }
        public CreateBankContractStepOneViewModel CreateBankContractStepOneViewModel { get; }
        public CreateBankContractStepTwoViewModel CreateBankContractStepTwoViewModel { get; }
        public CreateBankContractStepThreeViewModel CreateBankContractStepThreeViewModel { get; }
        public EditBankContractStepOneViewModel EditBankContractStepOneViewModel { get; }
        public EditBankContractStepTwoViewModel EditBankContractStepTwoViewModel { get; }
        public EditBankContractStepThreeViewModel EditBankContractStepThreeViewModel { get; }
        public ReceiveTransactionsViewModel ReceiveTransactionsViewModel { get; }
        public FinishedReceivingTransactionsViewModel FinishedReceivingTransactionsViewModel { get; }
        public TransferJournalViewModel TransferJournalViewModel { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the QR code text from the default house bank (the mandant setting the
        /// SetDefaultHausbankCommand saves); without one there is no QR code.
        /// </summary>
        public void GenerateQrCode()
        {
            // Remains null when there is no setting or no matching bank, so the assignment at the
            // end clears any earlier text.
            ELNOVAN.Common.Banking.Hausbank hausbank = null;
            // Reads the current user's mandant settings synchronously, on the caller's thread. A
            // null settings list or a missing DefaultHausbank entry leaves defaultId null.
            string defaultId = new CP.Management.Management()
                .GetMandantSettings(SecurityUserCache.Current)?
                .FirstOrDefault(s => s.Key == MandantSettingStrings.DefaultHausbank)?.Value;
            // The house bank list is queried only when a default is stored.
            if (!string.IsNullOrEmpty(defaultId))
            {
                // The ID is compared as text, so the stored setting must equal
                // HausbankID.ToString() exactly; the first match wins.
                hausbank = new CP.Banking.Banking().GetAllHausbank(SecurityUserCache.Current)?
                    .FirstOrDefault(h => h.HausbankID.ToString() == defaultId);
            }

            // Holds the account of the default house bank, or null, which disables
            // ShowQrCodeCommand.
            QrCodeText = hausbank?.BankKonto;
        }

        /// <summary>
        /// The screen view model shown for a view type; null for None and for the types without a
        /// screen of their own.
        /// </summary>
        public BaseViewModel GetViewModel(BankingViewType viewType)
        {
            // The six payment slip types resolve to the sub view models of EditZahlungViewModel,
            // so navigating to ZahlungInland activates EditZahlungViewModel.ZahlungInlandViewModel
            // rather than EditZahlungViewModel itself.
            switch (viewType)
            {
                case BankingViewType.Belegleser: return BelegleserViewModel;
                case BankingViewType.OrangerEinzahlungsschein: return EditZahlungViewModel.OrangerEinzahlungsscheinViewModel;
                case BankingViewType.RoterEinzahlungsschein: return EditZahlungViewModel.RoterEinzahlungsscheinViewModel;
                case BankingViewType.ZahlungInland: return EditZahlungViewModel.ZahlungInlandViewModel;
                case BankingViewType.ZahlungAusland: return EditZahlungViewModel.ZahlungAuslandViewModel;
                case BankingViewType.IpiBeleg: return EditZahlungViewModel.IpiBelegViewModel;
                case BankingViewType.QrEinzahlungsschein: return EditZahlungViewModel.QrEinzahlungsscheinViewModel;
                case BankingViewType.HausbankOverview: return HausbankOverviewViewModel;
                case BankingViewType.CreateHausbank: return CreateHausbankViewModel;
                case BankingViewType.EditHausbank: return EditHausbankViewModel;
                case BankingViewType.CreatedPayments: return CreatedPaymentsViewModel;
                case BankingViewType.PaymentArchive: return PaymentArchiveViewModel;
                case BankingViewType.AccountingData: return AccountingDataViewModel;
                case BankingViewType.SubmitPayments: return SubmitPaymentsViewModel;
                case BankingViewType.Kontoauszug: return KontoauszugViewModel;
                case BankingViewType.KontoauszugDrucken: return KontoauszugDruckenViewModel;
                case BankingViewType.Kontoabgleich: return KontoabgleichViewModel;
                case BankingViewType.BookTransaction: return BookTransactionViewModel;
                case BankingViewType.KontoabgleichCreateBookingTemplate: return KontoabgleichCreateBookingTemplateViewModel;
                case BankingViewType.KontoabgleichEditBookingTemplate: return KontoabgleichEditBookingTemplateViewModel;
                case BankingViewType.CreateBankContractStepOne: return CreateBankContractStepOneViewModel;
                case BankingViewType.CreateBankContractStepTwo: return CreateBankContractStepTwoViewModel;
                case BankingViewType.CreateBankContractStepThree: return CreateBankContractStepThreeViewModel;
                case BankingViewType.EditBankContractStepOne: return EditBankContractStepOneViewModel;
                case BankingViewType.EditBankContractStepTwo: return EditBankContractStepTwoViewModel;
                case BankingViewType.EditBankContractStepThree: return EditBankContractStepThreeViewModel;
                case BankingViewType.ReceiveTransactions: return ReceiveTransactionsViewModel;
                case BankingViewType.FinishedReceivingTransactions: return FinishedReceivingTransactionsViewModel;
                // Both types return the same instance. Switching between TransferJournal and
                // KontoauszugTransferJournal therefore deactivates and then reactivates
                // TransferJournalViewModel, while the side menu highlights a different item.
                case BankingViewType.TransferJournal:
                case BankingViewType.KontoauszugTransferJournal: return TransferJournalViewModel;
                // Both handlers use ?. on the result, so a type without a screen simply activates
                // nothing.
                default: return null;
            }
        }

        /// <summary>
        /// The first top-level item opens Belegleser and holds three payment sub items. The
        /// Kontoauszug item holds Kontoabgleich and KontoauszugTransferJournal. TransferJournal
        /// also appears at the top level, under its own view type, so the two journal entries can
        /// be told apart when selecting.
        /// </summary>
        private void InitSideMenu()
        {
            var zahlungen = new BankingSideMenuItem(this, BankingLocalization.Belegleser, BankingViewType.Belegleser);
            zahlungen.SubItems.Add(new BankingSideMenuItem(this, BankingLocalization.ZahlungSchweizMenuItem, BankingViewType.ZahlungInland));
            zahlungen.SubItems.Add(new BankingSideMenuItem(this, BankingLocalization.ZahlungAuslandMenuItem, BankingViewType.ZahlungAusland));
            zahlungen.SubItems.Add(new BankingSideMenuItem(this, BankingLocalization.IpiBelegMenuItem, BankingViewType.IpiBeleg));
            SideMenuItems.Add(zahlungen);
            SideMenuItems.Add(new BankingSideMenuItem(this, BankingLocalization.CreatedPayments, BankingViewType.CreatedPayments));
            SideMenuItems.Add(new BankingSideMenuItem(this, BankingLocalization.SubmitPayments, BankingViewType.SubmitPayments));
            SideMenuItems.Add(new BankingSideMenuItem(this, BankingLocalization.PaymentArchive, BankingViewType.PaymentArchive));
            var kontoauszug = new BankingSideMenuItem(this, BankingLocalization.Kontoauszug, BankingViewType.Kontoauszug);
            kontoauszug.SubItems.Add(new BankingSideMenuItem(this, BankingLocalization.Kontoabgleich, BankingViewType.Kontoabgleich));
            kontoauszug.SubItems.Add(new BankingSideMenuItem(this, BankingLocalization.KontoauszugTransferJournal, BankingViewType.KontoauszugTransferJournal));
            SideMenuItems.Add(kontoauszug);
            SideMenuItems.Add(new BankingSideMenuItem(this, BankingLocalization.TransferJournal, BankingViewType.TransferJournal));
            SideMenuItems.Add(new BankingSideMenuItem(this, BankingLocalization.Hausbank, BankingViewType.HausbankOverview));
        }

        /// <summary>
        /// Runs while BankingViewType still holds the screen being left: that screen is deactivated
        /// and its menu entries are cleared.
        /// </summary>
        private void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
        {
            // Matches the property by its name, which GetPropertyName takes from the expression,
            // so every other property change is ignored.
            if (e.PropertyName == BindableBase.GetPropertyName(() => BankingViewType))
            {
                // This reads BankingViewType, so it reaches the screen being left only if
                // PropertyChanging fires before the field is written.
                GetViewModel(BankingViewType)?.Deactivated();
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The null check protects against a container that resolved nothing.
            if (e.PropertyName == BindableBase.GetPropertyName(() => IsBusy) && busyContentViewModel != null)
            {
                busyContentViewModel.IsBusy = IsBusy;
            }

            if (e.PropertyName == BindableBase.GetPropertyName(() => BusyContentName) && busyContentViewModel != null)
            {
                busyContentViewModel.BusyContentName = BusyContentName;
            }

            if (e.PropertyName == BindableBase.GetPropertyName(() => BankingViewType))
            {
                // The screen is activated before the menu is marked.
                // KontoabgleichViewModel.Activated is async void, so it can return at its first
                // await, and the menu is updated before that screen has finished loading.
                GetViewModel(BankingViewType)?.Activated();
                SelectCurrentMenuItem(SideMenuItems);
            }
        }

        /// <summary>
        /// Recurses through every level and sets IsSelected on every item, so only items whose view
        /// type equals BankingViewType stay selected. For example, with Kontoabgleich shown, the
        /// Kontoauszug parent is false and its Kontoabgleich child is true. A type with no item,
        /// such as EditHausbank, leaves everything deselected.
        /// </summary>
        private void SelectCurrentMenuItem(IEnumerable<SideMenuItemBase> items)
        {
            foreach (var menuItem in items)
            {
                var item = menuItem as BankingSideMenuItem;
                // Items that are not BankingSideMenuItem are always deselected.
                menuItem.IsSelected = item != null && item.BankingViewType == BankingViewType;
                // Only items that have children are descended into.
                if (menuItem.SubItems.Count > 0)
                {
                    SelectCurrentMenuItem(menuItem.SubItems);
                }
            }
        }

        #endregion
    }
}
