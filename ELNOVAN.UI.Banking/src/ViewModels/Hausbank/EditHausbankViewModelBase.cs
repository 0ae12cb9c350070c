/*
 * Edits one Hausbank record in the banking UI. On activation it rebuilds the menu and commands,
 * then loads contracts, currencies, finance nominal accounts, zip-code/city pairs and the fixed
 * choice lists, choosing in each list the entry that matches the current Hausbank. After that, the
 * view model's own PropertyChanged handler is the hub: each Selected... property the view writes
 * is copied back onto the Hausbank, and replacing the Hausbank moves the subscription to the new
 * object and reloads the debit-advice list. An IBAN typed into BankKonto starts a background
 * lookup of bank master data, which sets SelectedBankenstamm and through it the Hausbank type and
 * the transmission formats. The static currentViewType remembers the view type seen at the last
 * activation, so ReturnToLastHausbankView can route back there and hand over a bank key.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;

using log4net;

using Telerik.ReportViewer.Common;

using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Helper;
using ELNOVAN.Common.NovaPrivateService;
using ELNOVAN.CP.Accounting;
using ELNOVAN.CP.Banking;
using ELNOVAN.UI.Banking.Commands.Common;
using ELNOVAN.UI.Banking.Commands.Hausbank;
using ELNOVAN.UI.Banking.DialogService;
using ELNOVAN.UI.Banking.Localization;
using ELNOVAN.UI.Banking.Model;
using ELNOVAN.UI.Banking.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Banking.ViewModels.Hausbank
{
  using Hausbank = ELNOVAN.Common.Banking.Hausbank;
  using HausbankType = ELNOVAN.UI.Banking.Model.HausbankType;
  using UebermittlungsFormat = ELNOVAN.UI.Banking.Model.UebermittlungsFormat;

  /// <summary>
  /// Holds the editing state shared by the Hausbank views. ReturnToLastHausbankView reaches both
  /// BankingViewModel.CreateHausbankViewModel and BankingViewModel.EditHausbankViewModel through
  /// the BankingViewModel it is given.
  /// </summary>
  public class EditHausbankViewModelBase : BankingViewModelBase
  {
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Static, so all instances share it. Every activation overwrites it, so the most recently
    /// activated instance decides where ReturnToLastHausbankView navigates.
    /// </summary>
    private static BankingViewType currentViewType;

    #region Commands
    private ICommand selectBankenstammCommand;
    private ICommand goToLoginPageCommand;
    private ICommand selectBelastungsAnzeigeCommand;
    private ICommand createBankContractCommand;
    private ICommand deleteBankContractCommand;
    #endregion

    #region PrivateMembers
    private readonly ObservableCollection<Bankenstamm> bankenstammList =
      new ObservableCollection<Bankenstamm>();

    private readonly ObservableCollection<string> bankschlüsselList =
      new ObservableCollection<string>();

    private readonly ObservableCollection<HausbankType> hausbankTypeList =
      new ObservableCollection<HausbankType>();

    private readonly ObservableCollection<UebermittlungsFormat> uebermittlungsFormatList =
      new ObservableCollection<UebermittlungsFormat>();

    private readonly ObservableCollection<Waehrung> waehrungList =
      new ObservableCollection<Waehrung>();

    private readonly ObservableCollection<Sachkonto> buchhaltungKontoList =
      new ObservableCollection<Sachkonto>();

    private readonly ObservableCollection<DebitAdvice> belastungsAnzeigeList =
      new ObservableCollection<DebitAdvice>();

    /// <summary>
    /// One dialog view model is reused for every opening of the bank master dialog. Its prefilter
    /// values are overwritten from the Hausbank just before each showing.
    /// </summary>
    private readonly SelectBankenstammDialogViewModel selectBankenstammDialogViewModel =
      new SelectBankenstammDialogViewModel();

    private readonly ObservableCollection<ContractListItemDTO> contractList =
      new ObservableCollection<ContractListItemDTO>();

    private readonly ObservableCollection<HausbankDownloadType> downloadFileTypeList =
      new ObservableCollection<HausbankDownloadType>();

    private readonly ObservableCollection<ZipCodeCity> zipCodeCities =
      new ObservableCollection<ZipCodeCity>();

    /// <summary>
    /// The record being edited. Assign it only through the Hausbank property: the PropertyChanging
    /// and PropertyChanged handlers attached in the constructor move the change subscription and
    /// refresh the dependent lists.
    /// </summary>
    private Hausbank hausbank;
    private HausbankType selectedHausbankType;
    private UebermittlungsFormat selectedUebermittlungsFormat;
    private Bankenstamm selectedBankenstamm;
    private ContractListItemDTO selectedContract;
    /// <summary>
    /// Set only while LoadHausbankType chooses the initial type, so the type-change handler does
    /// not clear Hausbank.IsLohnzahlung as a side effect of loading.
    /// </summary>
    private bool isHausbankTypeLoading;
    private bool isUebermittlungsFormatLoading;
    private Waehrung selectedWaehrung;
    private Sachkonto selectedBuchhaltungKonto;
    private string selectedBuchhaltungsKontoNr;
    private string buchhaltungKontoText;
    private DebitAdvice selectedDebitAdvice;
    private HausbankDownloadType selectedDownloadFileType;
    private ZipCodeCity selectedZipCode;
    private ZipCodeCity selectedCity;
    /// <summary>
    /// These two flags break the feedback loop between SelectedZipCode and SelectedCity, which
    /// point at items of the same ZipCodeCity list; see the end of OnPropertyChanged.
    /// </summary>
    private bool suppressUpdatingZipCode;
    private bool suppressUpdatingCity;
    private bool canCreateBankContract;
    #endregion

    #region Constructors
    public EditHausbankViewModelBase(BankingViewModel bankingViewModel)
      : base(bankingViewModel)
    {
      // The view model listens to its own notifications. PropertyChanging unhooks the outgoing
      // Hausbank before it is replaced, and PropertyChanged hooks the incoming one and copies
      // selections back into it.
      PropertyChanging += OnPropertyChanging;
      PropertyChanged += OnPropertyChanged;
    }
    #endregion

    #region Bindable Properties
    public Hausbank Hausbank
    {
      get { return hausbank; }
      set { Set(() => Hausbank, ref hausbank, value); }
    }

    public ObservableCollection<Waehrung> WaehrungList
    {
      get { return waehrungList; }
    }

    public Waehrung SelectedWaehrung
    {
      get { return selectedWaehrung; }
      set { Set(() => SelectedWaehrung, ref selectedWaehrung, value); }
    }

    public ObservableCollection<HausbankType> HausbankTypeList
    {
      get { return hausbankTypeList; }
    }

    public HausbankType SelectedHausbankType
    {
      get { return selectedHausbankType; }
      set { Set(() => SelectedHausbankType, ref selectedHausbankType, value); }
    }

    public ObservableCollection<UebermittlungsFormat> UebermittlungsFormatList
    {
      get { return uebermittlungsFormatList; }
    }

    public UebermittlungsFormat SelectedUebermittlungsFormat
    {
      get { return selectedUebermittlungsFormat; }
      set { Set(() => SelectedUebermittlungsFormat, ref selectedUebermittlungsFormat, value); }
    }

    public ObservableCollection<Bankenstamm> BankenstammList
    {
      get { return bankenstammList; }
    }

    public Bankenstamm SelectedBankenstamm
    {
      get { return selectedBankenstamm; }
      set { Set(() => SelectedBankenstamm, ref selectedBankenstamm, value); }
    }

    public ObservableCollection<string> BankschlüsselList
    {
      get { return bankschlüsselList; }
    }

    public ContractListItemDTO SelectedContract
    {
      get { return selectedContract; }
      set { Set(() => SelectedContract, ref selectedContract, value); }
    }

    public ObservableCollection<Sachkonto> BuchhaltungKontoList
    {
      get { return buchhaltungKontoList; }
    }

    public ObservableCollection<ContractListItemDTO> ContractList
    {
      get { return contractList; }
    }

    public Sachkonto SelectedBuchhaltungKonto
    {
      get { return selectedBuchhaltungKonto; }
      set { Set(() => SelectedBuchhaltungKonto, ref selectedBuchhaltungKonto, value); }
    }

    public string SelectedBuchhaltungsKontoNr
    {
      get { return selectedBuchhaltungsKontoNr; }
      set { Set(() => SelectedBuchhaltungsKontoNr, ref selectedBuchhaltungsKontoNr, value); }
    }

    public ObservableCollection<DebitAdvice> BelastungsAnzeigeList
    {
      get { return belastungsAnzeigeList; }
    }

    public DebitAdvice SelectedDebitAdvice
    {
      get { return selectedDebitAdvice; }
      set { Set(() => SelectedDebitAdvice, ref selectedDebitAdvice, value); }
    }

    public bool IsBankAccount
    {
      // With no type selected, the record counts as a bank account, so a bank layout is the
      // default.
      get { return SelectedHausbankType == null || SelectedHausbankType.Id == HausbankType.BankId; }
    }

    public bool IsPostAccount
    {
      get { return SelectedHausbankType != null && SelectedHausbankType.Id == HausbankType.PostId; }
    }

    public string IbanTitle
    {
      get { return BankingLocalization.IbanBankAccount; }
    }

    public string IbanWatermark
    {
      get { return BankingLocalization.IbanBankaccountTextWatermark; }
    }

    public ObservableCollection<HausbankDownloadType> DownloadFileTypeList
    {
      get { return downloadFileTypeList; }
    }

    public HausbankDownloadType SelectedDownloadFileType
    {
      get { return selectedDownloadFileType; }
      set { Set(ref selectedDownloadFileType, value); }
    }

    public bool IsCreateBankContractVisible
    {
      // Derived from BankschluesselId, so changing the key does not raise a notification here.
      // Callers raise "IsCreateBankContractVisible" and "IsDeleteBankContractVisible" by hand
      // after setting the key.
      get { return Hausbank != null && !Hausbank.BankschluesselId.HasValue; }
    }

    public bool IsDeleteBankContractVisible
    {
      get { return Hausbank != null && Hausbank.BankschluesselId.HasValue; }
    }

    public ObservableCollection<ZipCodeCity> ZipCodeCities
    {
      get { return zipCodeCities; }
    }

    public ZipCodeCity SelectedZipCode
    {
      get { return selectedZipCode; }
      set { Set(() => SelectedZipCode, ref selectedZipCode, value); }
    }

    public ZipCodeCity SelectedCity
    {
      get { return selectedCity; }
      set { Set(() => SelectedCity, ref selectedCity, value); }
    }

    public bool CanCreateBankContract
    {
      get { return canCreateBankContract; }
      set { Set(ref canCreateBankContract, value); }
    }
    #endregion

    #region Command Bindable Properties
    public ICommand SelectBankenstammCommand
    {
      get { return selectBankenstammCommand; }
      private set { Set(() => SelectBankenstammCommand, ref selectBankenstammCommand, value); }
    }

    public ICommand GoToLoginPageCommand
    {
      get { return goToLoginPageCommand; }
      private set { Set(() => GoToLoginPageCommand, ref goToLoginPageCommand, value); }
    }

    public string BuchhaltungKontoText
    {
      get { return buchhaltungKontoText; }
      set { Set(() => BuchhaltungKontoText, ref buchhaltungKontoText, value); }
    }

    public ICommand CreateBankContractCommand
    {
      get { return createBankContractCommand; }
      set { Set(ref createBankContractCommand, value); }
    }

    public ICommand DeleteBankContractCommand
    {
      get { return deleteBankContractCommand; }
      private set { Set(ref deleteBankContractCommand, value); }
    }
    #endregion

    private static int PostClearingNummer
    {
      // Clearing number that marks a Post account. LoadHausbankType and the SelectedBankenstamm
      // handler compare bank clearing numbers with it; for example, BCNummer 9000 selects the Post
      // type and any other value selects Bank.
      get { return 9000; }
    }

    #region Public Methods
    public override void Activated()
    {
      base.Activated();
      // The returned task is not awaited, so Activated returns while loading continues.
      // ActivateAsync catches its own exceptions and clears IsBusy in its finally block.
      ActivateAsync();
    }

    private async Task ActivateAsync()
    {
      try
      {
        BankingViewModel.IsBusy = true;

        // Offices flagged as education cannot create bank contracts; the flag is re-evaluated on
        // each activation.
        CanCreateBankContract = !SecurityUserCache.Current.Office.IsEducation;

        BankschlüsselList.Clear();

        // Recorded so that ReturnToLastHausbankView knows whether to go back to the create view or
        // the edit view.
        currentViewType = BankingViewModel.BankingViewType;

        BusinessErrors.Clear();
        Errors.Clear();
        BuchhaltungKontoText = string.Empty;

        // The shared menu is rebuilt on every activation, so only Save and Cancel show while this
        // view is active; Cancel leads to the Hausbank overview.
        BankingViewModel.Menu.Clear();
        BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.MenuSave,
                                                    new SaveHausbankCommand(this)) { Tag = CommonLocalization.Save });
        BankingViewModel.Menu.Add(new MenuViewModel(BankingLocalization.MenuCancel,
                                                    new CancelCommand(BankingViewModel, BankingViewType.HausbankOverview)));

        // Commands are recreated on every activation. The dialog is prefiltered with the
        // Hausbank's current clearing number and branch. A null result (no choice) leaves the
        // selection unchanged; a chosen entry goes through SelectedBankenstamm, which copies the
        // bank data into the Hausbank.
        SelectBankenstammCommand = new RelayCommand(p =>
        {
          selectBankenstammDialogViewModel.PrefilteredBCNumber = Hausbank.BCNummer;
          selectBankenstammDialogViewModel.PrefilteredFilialID = Hausbank.FilialeID;
          var bankenstamm = BankingDialogService.Instance.ShowSelectBankenstammDialog(selectBankenstammDialogViewModel);

          if (bankenstamm != null)
          {
            SelectedBankenstamm = bankenstamm;
          }
        });
        // Hands BankURL to the operating system shell to open. Any failure is logged and the user
        // gets an alert instead of an exception. CanExecute needs a non-blank URL.
        GoToLoginPageCommand = new RelayCommand(p =>
        {
          try
          {
            System.Diagnostics.Process.Start(Hausbank.BankURL);
          }
          catch (Exception ex)
          {
            log.WarnFormat("Could not open login page '{0}'. Exception: {1}, Stack Trace: {2}", Hausbank != null ? Hausbank.BankURL : string.Empty, ex.Message, ex.StackTrace);
            UI.Common.DialogService.DialogService.Current.Alert(BankingLocalization.CouldNotOpenLoginPage, BankingLocalization.CouldNotOpenLoginPageTitle);
          }
        }, p => !string.IsNullOrWhiteSpace(Hausbank.BankURL));

        CreateBankContractCommand = new RelayCommand(async p => await CreateBankContractAsync(p));

        // Deletion is only offered while the Hausbank holds a bank key. DeleteBankContractAsync
        // relies on this when it reads BankschluesselId.Value.
        DeleteBankContractCommand = new RelayCommand(
          async p => await DeleteBankContractAsync(p),
          p => Hausbank != null && Hausbank.BankschluesselId.HasValue);

        // Each loader chooses its selection from the current Hausbank, so a Hausbank assigned
        // before activation is reflected in the lists; with no Hausbank, the defaults are chosen.
        await LoadContractsAsync();
        await LoadWaehrungAsync(WaehrungList);
        // If the Hausbank's currency code is not in the loaded list, SelectedWaehrung is not reset
        // and keeps its previous value.
        if (Hausbank != null && WaehrungList.Any(w => w.WaehrungsCode == Hausbank.WaehrungsCode))
        {
          SelectedWaehrung = WaehrungList.ToList().Find(w => w.WaehrungsCode == Hausbank.WaehrungsCode);
        }

        await LoadBuchhaltungKontoAsync();

        // The zip and city selections are cleared before the list is refilled. The full list is
        // built on a worker thread, then added to the bound collection after the await.
        ZipCodeCities.Clear();
        SelectedZipCode = null;
        SelectedCity = null;
        var allZipCodeCities = await Task.Run(() => ZipCodeHelper.GetZipCodeCities());
        allZipCodeCities.ForEach(z => ZipCodeCities.Add(z));

        // The type must be loaded before the formats because LoadUebermittlungsFormat depends on
        // SelectedHausbankType. Setting the type already reloads the formats through
        // OnPropertyChanged when a Hausbank exists, so with a Hausbank they are loaded twice.
        LoadHausbankType();
        LoadUebermittlungsFormat();
        LoadDownloadFileType();
      }
      catch (Exception ex)
      {
        // Failures are only logged. Lists loaded before the exception stay filled and the later
        // ones stay as they were.
        log.Warn("EditHausbankViewModelBase => Exception occured while activating view model. Exception: " + ex.Message + ", StackTrace: " + ex.StackTrace);
      }
      finally
      {
        BankingViewModel.IsBusy = false;
      }
    }

    /// <summary>
    /// Clearing SelectedBuchhaltungKonto to null does not touch Hausbank.Sachkonto, because the
    /// write-back in OnPropertyChanged needs a non-null account.
    /// </summary>
    public override void Deactivated()
    {
      base.Deactivated();

      SelectedBuchhaltungsKontoNr = string.Empty;
      SelectedBuchhaltungKonto = null;
    }

    /// <summary>
    /// Returns to the view type recorded at the last activation. With a bank key given, the key and
    /// its text are put on that view's Hausbank, and both visibility notifications are raised
    /// because those properties are derived. For the create view, ShouldCreateNew is cleared even
    /// when no key is passed; the edit view changes only when a key is given.
    /// </summary>
    public static void ReturnToLastHausbankView(BankingViewModel viewModel,
                                                Guid? bankschluesselId = null, string bankschluessel = null)
    {
      if (currentViewType == BankingViewType.CreateHausbank)
      {
        viewModel.CreateHausbankViewModel.ShouldCreateNew = false;
        if (bankschluesselId != null && viewModel.CreateHausbankViewModel.Hausbank != null)
        {
          viewModel.CreateHausbankViewModel.Hausbank.BankschluesselId = bankschluesselId;
          viewModel.CreateHausbankViewModel.Hausbank.Bankschluessel = bankschluessel;
          viewModel.CreateHausbankViewModel.OnPropertyChanged("IsCreateBankContractVisible");
          viewModel.CreateHausbankViewModel.OnPropertyChanged("IsDeleteBankContractVisible");
        }
      }
      else if (currentViewType == BankingViewType.EditHausbank && bankschluesselId != null)
      {
        if (viewModel.EditHausbankViewModel.Hausbank != null)
        {
          viewModel.EditHausbankViewModel.Hausbank.BankschluesselId = bankschluesselId;
          viewModel.EditHausbankViewModel.Hausbank.Bankschluessel = bankschluessel;
          viewModel.EditHausbankViewModel.OnPropertyChanged("IsCreateBankContractVisible");
          viewModel.EditHausbankViewModel.OnPropertyChanged("IsDeleteBankContractVisible");
        }
      }

      viewModel.BankingViewType = currentViewType;
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Runs only after the user confirms. When the service reports success, the key is cleared on
    /// the Hausbank, the record is saved, and the saved copy replaces Hausbank. A false result and
    /// an exception both end in the same failure alert, and IsBusy is cleared before every alert is
    /// shown.
    /// </summary>
    private async Task DeleteBankContractAsync(object p)
    {
      if (UI.Common.DialogService.DialogService.Current.Confirm(BankingLocalization.ConfirmDeleteBankContract,
                                                                BankingLocalization.ConfirmDeleteBankContractTitle))
      {
        BankingViewModel.IsBusy = true;

        try
        {
          var banking = new ELNOVAN.CP.Banking.Banking();
          if (await banking.DeleteContractAsync(SecurityUserCache.Current, Hausbank.BankschluesselId.Value))
          {
            Hausbank.BankschluesselId = null;
            Hausbank.Bankschluessel = null;
            // Assigning the saved copy through the property moves the change subscription, reloads
            // the debit advices and refreshes the create/delete visibility.
            Hausbank = await Task.Run(() => banking.SaveHausbank(SecurityUserCache.Current, Hausbank));
            BankingViewModel.IsBusy = false;
            UI.Common.DialogService.DialogService.Current.Alert(BankingLocalization.DeleteBankContractSuccessful,
                                                                BankingLocalization.DeleteBankContractSuccessfulTitle);
          }
          else
          {
            BankingViewModel.IsBusy = false;
            UI.Common.DialogService.DialogService.Current.Alert(BankingLocalization.DeleteBankContractFailed,
                                                                BankingLocalization.DeleteBankContractFailedTitle);
          }
        }
        catch (Exception ex)
        {
          BankingViewModel.IsBusy = false;
          log.Warn("EditHausbankViewModelBase => Exception occured while deleting bank contract. Exception: " + ex.Message + ", StackTrace: " + ex.StackTrace);
          UI.Common.DialogService.DialogService.Current.Alert(BankingLocalization.DeleteBankContractFailed,
                                                              BankingLocalization.DeleteBankContractFailedTitle);
        }
      }
    }

    /// <summary>
    /// Demo clients and demo users only get an alert. Everyone else is switched to the first step
    /// of contract creation. There is no await, so the method completes synchronously.
    /// </summary>
    private async Task CreateBankContractAsync(object obj)
    {
      if (SecurityUserCache.Current.CurrentMandant.IsDemoMandant == true || SecurityUserCache.Current.User?.IsDemoUser == true)
      {
        UI.Common.DialogService.DialogService.Current.Alert(BankingLocalization.CannotEditBankContractWhileDemo,
                                                            BankingLocalization.CannotEditBankContractWhileDemoTitle);
      }
      else
      {
        BankingViewModel.BankingViewType = BankingViewType.CreateBankContractStepOne;
      }
    }

    private async Task LoadBuchhaltungKontoAsync()
    {
      // Nominal accounts are cached across views and fetched only when the cache is null or empty.
      // Only active finance accounts are offered.
      if (AccountsCache.AllActiveNominalAccounts == null || AccountsCache.AllActiveNominalAccounts.Count == 0)
      {
        var accounting = new ELNOVAN.CP.Accounting.Accounting();
        AccountsCache.AllActiveNominalAccounts = await Task.Run(() => accounting.GetNominalAccounts(SecurityUserCache.Current.CurrentMandantID, true));
      }
      var sachkontenList = AccountsCache.AllActiveNominalAccounts.Where(a => a.Aktiv && a.IsKontoFinanz).ToList();

      BuchhaltungKontoList.Clear();
      sachkontenList.ForEach(b => BuchhaltungKontoList.Add(b));

      if (Hausbank != null)
      {
        // Find returns null when the stored account is missing from the list.
        // SelectedBuchhaltungsKontoNr still receives the stored number.
        SelectedBuchhaltungKonto = BuchhaltungKontoList.ToList().Find(b => b.SachkontoNr == Hausbank.Sachkonto);
        SelectedBuchhaltungsKontoNr = Hausbank.Sachkonto;
      }
    }

    /// <summary>
    /// The list always holds Bank at index 0 and Post at index 1. A stored type that matches one of
    /// them wins. Otherwise the clearing number decides, for example BCNummer 9000 gives Post and
    /// anything else, or no Hausbank, gives Bank.
    /// </summary>
    private void LoadHausbankType()
    {
      isHausbankTypeLoading = true;

      HausbankTypeList.Clear();
      HausbankTypeList.Add(new HausbankType(HausbankType.BankId, BankingLocalization.Bank));
      HausbankTypeList.Add(new HausbankType(HausbankType.PostId, BankingLocalization.Post));

      if (Hausbank != null && HausbankTypeList.Any(h => h.Id == (int)Hausbank.HausbankType))
      {
        SelectedHausbankType = HausbankTypeList.Find(h => h.Id == (int)Hausbank.HausbankType);
      }
      else
      {
        SelectedHausbankType = Hausbank != null && Hausbank.BCNummer == PostClearingNummer ? HausbankTypeList[1] : HausbankTypeList[0];
      }

      isHausbankTypeLoading = false;
    }

    /// <summary>
    /// Bank, or no type, offers ISO 20022 and DTA; Post offers ISO 20022 only. A type id other than
    /// these leaves the list empty and the selection null. The stored DtaTeilnehmer is kept when it
    /// is offered, otherwise the first entry is used; for example, a Post record stored with DTA
    /// switches to ISO 20022.
    /// </summary>
    private void LoadUebermittlungsFormat()
    {
      isUebermittlungsFormatLoading = true;

      UebermittlungsFormatList.Clear();

      if (SelectedHausbankType == null)
      {
        UebermittlungsFormatList.Add(new UebermittlungsFormat(UebermittlungsFormat.IsoId, BankingLocalization.ÜbermittlingsFormatISO20022));
        UebermittlungsFormatList.Add(new UebermittlungsFormat(UebermittlungsFormat.DtaId, BankingLocalization.ÜbermittlingsFormatDTA));
      }
      else if (SelectedHausbankType.Id == HausbankType.BankId)
      {
        UebermittlungsFormatList.Add(new UebermittlungsFormat(UebermittlungsFormat.IsoId, BankingLocalization.ÜbermittlingsFormatISO20022));
        UebermittlungsFormatList.Add(new UebermittlungsFormat(UebermittlungsFormat.DtaId, BankingLocalization.ÜbermittlingsFormatDTA));
      }
      else if (SelectedHausbankType.Id == HausbankType.PostId)
      {
        UebermittlungsFormatList.Add(new UebermittlungsFormat(UebermittlungsFormat.IsoId, BankingLocalization.ÜbermittlingsFormatISO20022));
      }

      if (Hausbank != null && UebermittlungsFormatList.Any(h => h.Id == Hausbank.DtaTeilnehmer))
      {
        SelectedUebermittlungsFormat = UebermittlungsFormatList.Find(h => h.Id == Hausbank.DtaTeilnehmer);
      }
      else
      {
        SelectedUebermittlungsFormat = UebermittlungsFormatList.FirstOrDefault();
      }

      isUebermittlungsFormatLoading = false;
    }

    private void LoadDownloadFileType()
    {
      // NotSet is a marker for "no choice" and is never offered; each value is offered once, though
      // the enum names it twice. The display text is the resource named after the value, else its name.
      var downloadFileTypes =
        Enum.GetValues(typeof(HausbankDownloadFileType)).OfType<HausbankDownloadFileType>().Where(n => n != HausbankDownloadFileType.NotSet).Distinct();

      DownloadFileTypeList.Clear();
      foreach (var downloadFileType in downloadFileTypes)
      {
        DownloadFileTypeList.Add(new HausbankDownloadType(BankingLocalization.ResourceManager.GetString(downloadFileType.ToString()) ?? downloadFileType.ToString(), downloadFileType));
      }

      // NotSet, or no Hausbank, selects the first listed type; otherwise the entry with the stored
      // value is looked up.
      if (Hausbank == null || Hausbank.DownloadFileType == HausbankDownloadFileType.NotSet)
      {
        SelectedDownloadFileType = DownloadFileTypeList.FirstOrDefault();
      }
      else
      {
        SelectedDownloadFileType = DownloadFileTypeList.Find(d => d.DownloadFileType == Hausbank.DownloadFileType);
      }
    }

    /// <summary>
    /// Called whenever the Hausbank is replaced, not on activation. It selects the advice whose
    /// type matches BelastungsAnzeigeID, or the first one when none matches.
    /// </summary>
    private void LoadBelastungsAnzeige()
    {
      BelastungsAnzeigeList.Clear();
      DebitAdvice.ConvertToBelastungsAnzeigeList().ForEach(b => BelastungsAnzeigeList.Add(b));

      if (Hausbank != null && BelastungsAnzeigeList.Any(b => (int)b.Type == Hausbank.BelastungsAnzeigeID))
      {
        SelectedDebitAdvice = BelastungsAnzeigeList.ToList().Find(b => (int)b.Type == Hausbank.BelastungsAnzeigeID);
      }
      else
      {
        SelectedDebitAdvice = BelastungsAnzeigeList.ToList().FirstOrDefault();
      }
    }

    /// <summary>
    /// Unhooks the outgoing Hausbank so edits to a replaced object no longer trigger the IBAN
    /// lookup for this view model.
    /// </summary>
    private void OnPropertyChanging(object sender, PropertyChangingEventArgs e)
    {
      if (e.PropertyName == GetPropertyName(() => Hausbank) && Hausbank != null)
      {
        Hausbank.PropertyChanged -= HausbankOnPropertyChanged;
      }
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => Hausbank) && Hausbank != null)
      {
        // For a record that has errors, the notifications for the selection properties are raised
        // again so bound controls re-read them.
        if (Hausbank.HasErrors)
        {
          OnPropertyChanged(GetPropertyName(() => SelectedHausbankType));
          OnPropertyChanged(GetPropertyName(() => SelectedContract));
          OnPropertyChanged(GetPropertyName(() => SelectedBankenstamm));
          OnPropertyChanged(GetPropertyName(() => SelectedDebitAdvice));
          OnPropertyChanged(GetPropertyName(() => SelectedBuchhaltungKonto));
          OnPropertyChanged(GetPropertyName(() => SelectedWaehrung));
        }

        LoadBelastungsAnzeige();
        // Pairs with the unsubscribe in OnPropertyChanging, so only the current Hausbank drives
        // HausbankOnPropertyChanged.
        Hausbank.PropertyChanged += HausbankOnPropertyChanged;
        OnPropertyChanged("IsCreateBankContractVisible");
        OnPropertyChanged("IsDeleteBankContractVisible");
      }

      // A type change is written into the Hausbank as its enum value. Outside the initial load it
      // clears IsLohnzahlung for Post or for no type. It then reloads the transmission formats and
      // raises the notifications for the derived properties.
      if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedHausbankType))
      {
        if (Hausbank != null && SelectedHausbankType != null)
        {
          Hausbank.HausbankType = (ELNOVAN.Common.Enums.HausbankType)SelectedHausbankType.Id;
        }

        if (Hausbank != null && !isHausbankTypeLoading)
        {
          if (Hausbank.IsLohnzahlung && (SelectedHausbankType == null || SelectedHausbankType.Id == HausbankType.PostId))
          {
            Hausbank.IsLohnzahlung = false;
          }
        }

        if (Hausbank != null)
        {
          LoadUebermittlungsFormat();
        }

        OnPropertyChanged(GetPropertyName(() => IbanTitle));
        OnPropertyChanged(GetPropertyName(() => IbanWatermark));
        OnPropertyChanged(GetPropertyName(() => IsBankAccount));
        OnPropertyChanged(GetPropertyName(() => IsPostAccount));
      }

      // The "no contract" placeholder is recognized by its localized description and clears the
      // key; any other contract puts its description and id on the Hausbank.
      if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedContract) && Hausbank != null && SelectedContract != null)
      {
        if (SelectedContract.Description != BankingLocalization.KeinVertrag)
        {
          Hausbank.Bankschluessel = SelectedContract.Description;
          Hausbank.BankschluesselId = SelectedContract.Id;
        }
        else
        {
          Hausbank.Bankschluessel = null;
          Hausbank.BankschluesselId = null;
        }
      }

      if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedWaehrung) && Hausbank != null && SelectedWaehrung != null)
      {
        Hausbank.WaehrungsCode = SelectedWaehrung.WaehrungsCode;
      }

      if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedBuchhaltungKonto) && Hausbank != null && SelectedBuchhaltungKonto != null)
      {
        Hausbank.Sachkonto = SelectedBuchhaltungKonto.KontoNr;
        // Once a valid account is chosen, any pending validation error for the account field is
        // removed and announced.
        if (Errors.Any(e => e.Key == "SelectedBuchhaltungKonto"))
        {
          Errors.Remove("SelectedBuchhaltungKonto");
          OnErrorsChanged("SelectedBuchhaltungKonto");
        }
      }

      if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedDownloadFileType) && Hausbank != null && SelectedDownloadFileType != null)
      {
        Hausbank.DownloadFileType = SelectedDownloadFileType.DownloadFileType;
      }

      if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedDebitAdvice) && Hausbank != null && SelectedDebitAdvice != null)
      {
        Hausbank.BelastungsAnzeigeID = (int)SelectedDebitAdvice.Type;
      }

      // Copies clearing number, institution, zip and city from the bank master, then chooses the
      // type by comparing localized names. Setting SelectedHausbankType re-enters this handler;
      // for example, clearing number 9000 selects Post, which cuts the formats down to ISO 20022.
      if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedBankenstamm) && Hausbank != null && SelectedBankenstamm != null)
      {
        Hausbank.BCNummer = SelectedBankenstamm.ClearingNummer;
        Hausbank.BankInstitut = SelectedBankenstamm.Institut;
        Hausbank.BankPLZ = SelectedBankenstamm.PLZ;
        Hausbank.BankOrt = SelectedBankenstamm.Ort;

        if (SelectedBankenstamm.ClearingNummer == PostClearingNummer)
        {
          SelectedHausbankType = HausbankTypeList.Find(t => t.Name == BankingLocalization.Post);
        }
        else
        {
          SelectedHausbankType = HausbankTypeList.Find(t => t.Name == BankingLocalization.Bank);
        }
      }

      // Selecting a zip sets the city to the same item after raising suppressUpdatingCity. When
      // that echoed SelectedCity change arrives, the flag is reset and nothing is written back.
      // The city branch mirrors this with suppressUpdatingZipCode. Null selections are ignored.
      if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedZipCode) && SelectedZipCode != null)
      {
        if (suppressUpdatingZipCode)
        {
          suppressUpdatingZipCode = false;
        }
        else
        {
          suppressUpdatingCity = true;
          SelectedCity = SelectedZipCode;
        }
      }
      else if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => SelectedCity) && SelectedCity != null)
      {
        if (suppressUpdatingCity)
        {
          suppressUpdatingCity = false;
        }
        else
        {
          suppressUpdatingZipCode = true;
          SelectedZipCode = SelectedCity;
        }
      }
    }

    private void HausbankOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      // Only an IBAN in BankKonto triggers a lookup. The clearing number is taken from it, and the
      // master data is fetched only when that number differs from BCNummer.
      if (propertyChangedEventArgs.PropertyName == "BankKonto" && Hausbank.BankKonto.IsIBAN())
      {
        var bcNummer = Hausbank.BankKonto.GetBankleitzahl();
        if (Hausbank.BCNummer != bcNummer)
        {
          // BackgroundWorker raises RunWorkerCompleted on the synchronization context it was
          // started from, so the completion handler can set SelectedBankenstamm for the bound
          // view. Errors are logged and a null result changes nothing.
          var worker = new System.ComponentModel.BackgroundWorker();
          worker.DoWork += (o, args) =>
          {
            var banking = new ELNOVAN.CP.Banking.Banking();
            args.Result = banking.GetBankenstamm(SecurityUserCache.Current, bcNummer);
          };
          worker.RunWorkerCompleted += (o, args) =>
          {
            if (args.Error != null)
            {
              log.Warn("EditHausbankViewModelBase => Exception occured while loading bank master data. Exception: " + args.Error.Message + ", StackTrace: " + args.Error.StackTrace);
              return;
            }

            var bankenstamm = args.Result as Bankenstamm;
            if (bankenstamm != null)
            {
              SelectedBankenstamm = bankenstamm;
            }
          };
          worker.RunWorkerAsync();
        }
      }
    }

    /// <summary>
    /// The local contractList is the service result, while ContractList is the bound collection. A
    /// "no contract" placeholder always comes first, and a null result leaves only the placeholder.
    /// </summary>
    private async Task LoadContractsAsync()
    {
      var contractList = await new CP.Banking.Banking().GetContractListAsync(SecurityUserCache.Current);

      ContractList.Clear();
      ContractList.Add(new ContractListItemDTO() { Description = BankingLocalization.KeinVertrag });

      if (contractList != null)
      {
        foreach (var contract in contractList)
        {
          ContractList.Add(contract);
        }
      }

      // When the Hausbank's key is not among the loaded contracts, the placeholder is selected,
      // and the SelectedContract handler then clears the key and its text on the Hausbank.
      if (Hausbank != null)
      {
        if (Hausbank.BankschluesselId != null && ContractList.Any(c => c.Id == Hausbank.BankschluesselId.Value))
        {
          SelectedContract = ContractList.Find(c => c.Id == Hausbank.BankschluesselId.Value);
        }
        else
        {
          SelectedContract = ContractList.Find(c => c.Description == BankingLocalization.KeinVertrag);
        }
      }
      else
      {
        SelectedContract = ContractList.Find(c => c.Description == BankingLocalization.KeinVertrag);
      }
    }
    #endregion
  }
}
