/*
 * Backs the booking template editor. It loads templates, payment connections, QR payment addresses
 * and the account, cost unit and VAT lookup lists, lets the user edit one template through
 * selection properties, and saves, deletes, exports or imports templates through the cashbook
 * service. A switch requested through the CurrentBookingTemplate setter parks the target in
 * currentBookingTemplateTemp and runs SaveOrCancelCurrentChanges; the success flag of the
 * FinishedEditing event then decides whether the parked target is applied. The private
 * PropertyChanged handler copies the selected contra account, cost unit and VAT code into the
 * template, and when a template becomes current it maps the stored values back into those
 * selections under the ignoreUpdatingVatAmount guard. Activated has to run first, since it creates
 * the commands, fills the lookup lists and subscribes the handlers that Deactivated removes again.
 */
using ELNOVAN.CP.Accounting;
using ELNOVAN.CP.Banking;
using ELNOVAN.CP.Cashbook;
using ELNOVAN.Common;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Helper;
using ELNOVAN.UI.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Helper;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.Model;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Controlling.DialogServiceModule;
using ELNOVAN.UI.Controlling.Localization;
using ELNOVAN.UI.Controlling.ViewModels.Common;
using log4net;
using ConfirmOrCancelDialog = ELNOVAN.UI.Common.DialogService.ConfirmOrCancelDialog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Controlling.ViewModels.BookingTemplates
{
  public class BookingTemplatesViewModel : ControllingViewModelBase
  {
    private readonly ObjectSerializerHelper<Buchung> objectSerializer =
      new ObjectSerializerHelper<Buchung>();
    /// <summary>
    /// Shared by the catch blocks below, which write a warning with the exception message and stack
    /// trace instead of rethrowing.
    /// </summary>
    private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod()
      .DeclaringType);
    private Sachkonto financialAccount;
    /// <summary>
    /// Set only after a successful save in SaveBookingTemplateAsync, to the reloaded list entry
    /// that has the same id as the saved template.
    /// </summary>
    private BuchungVorlage lastBookingTemplate;
    /// <summary>
    /// Backing field of CurrentBookingTemplate. The public setter never writes it; it changes
    /// through SetCurrentBookingTemplate and, inside SaveBookingTemplateAsync, through direct
    /// assignments.
    /// </summary>
    private BuchungVorlage currentBookingTemplate;
    /// <summary>
    /// Target of the last requested switch. OnFinishedEditing applies it when editing finishes with
    /// success, and SaveOrCancelCurrentChanges applies it at once when the current template has no
    /// changes.
    /// </summary>
    private BuchungVorlage currentBookingTemplateTemp;
    private AccountEntryKindModel selectedAccountEntryType;
    private decimal totalBalance;
    private decimal unmodifiedTotalBalance;
    private Sachkonto selectedContraAccount;
    private string selectedContraAccountNr;
    private Kostenkonto selectedCostUnit;
    private string selectedCostUnitNr;
    private Mehrwertsteuer selectedVatCode;
    /// <summary>
    /// While true, the CurrentBookingTemplate setter drops every assignment. The code raises it
    /// only around BookingTemplates.Clear(), so a selection change caused by emptying the list
    /// cannot start a switch or a save prompt.
    /// </summary>
    private bool ignoreUpdatingCurrentAccountEntry;
    /// <summary>
    /// Raised while a newly current template is mapped into the selection properties, so those
    /// selection changes do not write cost unit or VAT values back into the template or pull in the
    /// contra account's default cost unit.
    /// </summary>
    private bool ignoreUpdatingVatAmount;
    /// <summary>
    /// Free text typed for cost unit and contra account. SaveBookingTemplateAsync stores it in the
    /// template only when the template's matching number is still empty.
    /// </summary>
    private string costUnitText;
    private string contraAccountText;
    private bool isZahlungenExpanded;
    private bool isKontenabgleichExpanded;
    private ICommand newCommand;
    private ICommand saveCommand;
    private ICommand deleteCommand;
    private ICommand cancelCommand;
    private ICommand clearVatSelectionCommand;
    private ICommand exportCommand;
    private ICommand importAndAppendCommand;
    private ICommand importAndDeleteCommand;
    private ICommand selectZahlungsverbindungCommand;
    private ICommand selectQrPaymentAddressCommand;

    public ObservableCollection<Zahlungsverbindung> ZahlungsverbindungList { get; } =
      new ObservableCollection<Zahlungsverbindung>();

    public ObservableCollection<QrPaymentAddress> QrPaymentAddresses { get; } =
      new ObservableCollection<QrPaymentAddress>();

    public ObservableCollection<BuchungVorlage> BookingTemplates { get; } =
      new ObservableCollection<BuchungVorlage>();

    public ObservableCollection<AccountEntryKindModel> AccountEntryKinds { get; } =
      new ObservableCollection<AccountEntryKindModel>();

    /// <summary>
    /// The handler refilters this list by account kind, so it can hold fewer accounts than the
    /// cache.
    /// </summary>
    public ObservableCollection<Sachkonto> AllAccounts { get; } =
      new ObservableCollection<Sachkonto>();

    public ObservableCollection<Kostenkonto> AllCostUnits { get; } =
      new ObservableCollection<Kostenkonto>();

    public ObservableCollection<Mehrwertsteuer> AllVatCodes { get; } =
      new ObservableCollection<Mehrwertsteuer>();

    public BookingTemplatesViewModel(ControllingViewModel controllingViewModel)
      : base(controllingViewModel)
    {
    }

    /// <summary>
    /// Raised by RaiseEditingFinished when a save-or-cancel flow reaches a decision. Its success
    /// flag decides whether OnFinishedEditing applies the parked template, or, during deactivation,
    /// which result OnLastFinishedEditing reports.
    /// </summary>
    public event EventHandler<CompletedEventArgs> FinishedEditing;

    public Sachkonto FinancialAccount
    {
      get => this.financialAccount;
      set => this.Set(() => this.FinancialAccount, ref this.financialAccount, value);
    }

    /// <summary>
    /// The getter returns the stored template, but the setter does not store the value. It parks it
    /// and starts SaveOrCancelCurrentChanges, which may prompt, save, undo or refuse the switch.
    /// Code that must set the template without that flow uses SetCurrentBookingTemplate.
    /// </summary>
    public BuchungVorlage CurrentBookingTemplate
    {
      get => this.currentBookingTemplate;
      set
      {
        if (this.IgnoreUpdatingCurrentAccountEntry)
          return;
        this.currentBookingTemplateTemp = value;
        this.SaveOrCancelCurrentChanges();
      }
    }

    public BuchungVorlage LastBookingTemplate
    {
      get => this.lastBookingTemplate;
      set => this.Set(() => this.LastBookingTemplate, ref this.lastBookingTemplate, value);
    }

    public decimal TotalBalance
    {
      get => this.totalBalance;
      set => this.Set(() => this.TotalBalance, ref this.totalBalance, value);
    }

    public decimal UnmodifiedTotalBalance
    {
      get => this.unmodifiedTotalBalance;
      set => this.Set(() => this.UnmodifiedTotalBalance, ref this.unmodifiedTotalBalance, value);
    }

    public AccountEntryKindModel SelectedAccountEntryKind
    {
      get => this.selectedAccountEntryType;
      set => this.Set(() => this.SelectedAccountEntryKind, ref this.selectedAccountEntryType, value);
    }

    public Sachkonto SelectedContraAccount
    {
      get => this.selectedContraAccount;
      set => this.Set(() => this.SelectedContraAccount, ref this.selectedContraAccount, value);
    }

    /// <summary>
    /// Number shown for the contra account; it can hold a number for which no account in the lists
    /// matches.
    /// </summary>
    public string SelectedContraAccountNr
    {
      get => this.selectedContraAccountNr;
      set => this.Set(() => this.SelectedContraAccountNr, ref this.selectedContraAccountNr, value);
    }

    /// <summary>
    /// Computed, so code raises its change by name whenever one of its terms changes. Because
    /// &amp;&amp; binds tighter than ||, it is true when kinds are shown and a kind other than
    /// AccountBalance is selected, or when kinds are hidden and a template exists. With kinds shown
    /// and AccountBalance selected it is false even with a template.
    /// </summary>
    public bool CanSelectContraAccount
    {
      get
      {
        if (this.ShowAccountKind && this.SelectedAccountEntryKind != null && this.SelectedAccountEntryKind.AccountEntryKind != AccountEntryKind.AccountBalance || this.CurrentBookingTemplate != null && !this.ShowAccountKind)
          return true;
        return false;
      }
    }

    public Kostenkonto SelectedCostUnit
    {
      get => this.selectedCostUnit;
      set => this.Set(() => this.SelectedCostUnit, ref this.selectedCostUnit, value);
    }

    public string SelectedCostUnitNr
    {
      get => this.selectedCostUnitNr;
      set => this.Set(() => this.SelectedCostUnitNr, ref this.selectedCostUnitNr, value);
    }

    public Mehrwertsteuer SelectedVat
    {
      get => this.selectedVatCode;
      set => this.Set(() => this.SelectedVat, ref this.selectedVatCode, value);
    }

    /// <summary>
    /// These three flags are read live from the security cache; their change notifications come
    /// from OnCurrentMandantPropertyChanged and OnSecurityUserPropertyChanged.
    /// </summary>
    public bool ShowVatCode => SecurityUserCache.Current.CurrentMandant.ShowVatCode;

    public bool ShowCostUnit => SecurityUserCache.Current.CurrentMandant.ShowCostUnit;

    public bool ShowAccountKind => SecurityUserCache.Current.ShowAccountKind;

    public bool IgnoreUpdatingCurrentAccountEntry
    {
      get => this.ignoreUpdatingCurrentAccountEntry;
      set => this.Set(() => this.IgnoreUpdatingCurrentAccountEntry, ref this.ignoreUpdatingCurrentAccountEntry, value);
    }

    public string ContraAccountText
    {
      get => this.contraAccountText;
      set => this.Set(() => this.ContraAccountText, ref this.contraAccountText, value);
    }

    public string CostUnitText
    {
      get => this.costUnitText;
      set => this.Set(() => this.CostUnitText, ref this.costUnitText, value);
    }

    /// <summary>
    /// Set when a template becomes current: open when the template stores a QR address id or a
    /// payment connection id.
    /// </summary>
    public bool IsZahlungenExpanded
    {
      get => this.isZahlungenExpanded;
      set => this.Set(ref this.isZahlungenExpanded, value, false, nameof(IsZahlungenExpanded));
    }

    /// <summary>
    /// Set when a template becomes current: open when the template has a non-blank regex.
    /// </summary>
    public bool IsKontoabgleichExpanded
    {
      get => this.isKontenabgleichExpanded;
      set => this.Set(ref this.isKontenabgleichExpanded, value, false, nameof(IsKontoabgleichExpanded));
    }

    public ICommand NewCommand
    {
      get => this.newCommand;
      private set => this.Set(() => this.NewCommand, ref this.newCommand, value);
    }

    public ICommand SaveCommand
    {
      get => this.saveCommand;
      private set => this.Set(() => this.SaveCommand, ref this.saveCommand, value);
    }

    public ICommand DeleteCommand
    {
      get => this.deleteCommand;
      private set => this.Set(() => this.DeleteCommand, ref this.deleteCommand, value);
    }

    public ICommand CancelCommand
    {
      get => this.cancelCommand;
      private set => this.Set(() => this.CancelCommand, ref this.cancelCommand, value);
    }

    public ICommand ClearVatSelectionCommand
    {
      get => this.clearVatSelectionCommand;
      private set => this.Set(() => this.ClearVatSelectionCommand, ref this.clearVatSelectionCommand, value);
    }

    public ICommand ExportCommand
    {
      get => this.exportCommand;
      private set => this.Set(() => this.ExportCommand, ref this.exportCommand, value);
    }

    public ICommand ImportAndAppendCommand
    {
      get => this.importAndAppendCommand;
      private set => this.Set(() => this.ImportAndAppendCommand, ref this.importAndAppendCommand, value);
    }

    public ICommand ImportAndDeleteCommand
    {
      get => this.importAndDeleteCommand;
      private set => this.Set(() => this.ImportAndDeleteCommand, ref this.importAndDeleteCommand, value);
    }

    public ICommand SelectZahlungsverbindungCommand
    {
      get => this.selectZahlungsverbindungCommand;
      private set => this.Set(ref this.selectZahlungsverbindungCommand, value, false, nameof(SelectZahlungsverbindungCommand));
    }

    public ICommand SelectQrPaymentAddressCommand
    {
      get => this.selectQrPaymentAddressCommand;
      private set => this.Set(ref this.selectQrPaymentAddressCommand, value, false, nameof(SelectQrPaymentAddressCommand));
    }

    /// <summary>
    /// Async void, so data loading finishes before any command is created, and until then the
    /// command properties stay null. The template created during loading is assigned before the
    /// PropertyChanged handler is subscribed, which is why the last line raises its change by hand.
    /// </summary>
    public override async void Activated()
    {
      base.Activated();
      await this.LoadDataAsync();
      // The blank template goes through the setter, so unsaved changes on the current template get
      // the save prompt first.
      this.NewCommand = new RelayCommand(p =>
      {
        this.CurrentBookingTemplate = new BuchungVorlage();
        this.SelectedContraAccount = null;
        this.SelectedContraAccountNr = string.Empty;
        this.SelectedCostUnit = null;
        this.SelectedCostUnitNr = string.Empty;
        this.SelectedVat = null;
      });
      // Exceptions in save and delete are handled inside the called methods.
      this.SaveCommand = new RelayCommand(async p => await this.SaveBookingTemplateAsync());
      this.DeleteCommand = new RelayCommand(async p => await this.DeleteBookingTemplateAsync());
      // Restores the template's stored values and rebuilds the contra account, cost unit and VAT
      // selections from them. An empty stored number clears the matching selection. The command is
      // enabled only while a template is current.
      this.CancelCommand = new RelayCommand(p =>
      {
        if (this.CurrentBookingTemplate == null)
          return;
        this.CurrentBookingTemplate.UndoAllChanges();
        this.CurrentBookingTemplate.ResetChanges();
        if (!string.IsNullOrEmpty(this.CurrentBookingTemplate.Gegenkonto))
        {
          // Looked up in AllAccounts, which may be filtered by account kind. An account outside
          // the current filter gives a null selection while its number is still shown.
          this.SelectedContraAccount = this.AllAccounts.ToList().Find(a => a.SachkontoNr == this.CurrentBookingTemplate.Gegenkonto);
          this.SelectedContraAccountNr = this.CurrentBookingTemplate.Gegenkonto;
        }
        else
        {
          this.SelectedContraAccount = null;
          this.SelectedContraAccountNr = string.Empty;
        }
        if (!string.IsNullOrEmpty(this.CurrentBookingTemplate.Kostenträger))
        {
          this.SelectedCostUnit = this.AllCostUnits.ToList().Find(c => c.KostenkontoNr == this.CurrentBookingTemplate.Kostenträger);
          this.SelectedCostUnitNr = this.CurrentBookingTemplate.Kostenträger;
        }
        else
        {
          this.SelectedCostUnit = null;
          this.SelectedCostUnitNr = string.Empty;
        }
        if (!string.IsNullOrEmpty(this.CurrentBookingTemplate.SteuerCode))
          this.SelectedVat = this.AllVatCodes.ToList().Find(v => v.Code == this.CurrentBookingTemplate.SteuerCode);
        else
          this.SelectedVat = null;
      }, p => this.CurrentBookingTemplate != null);
      this.ClearVatSelectionCommand = new RelayCommand(o => this.SelectedVat = null);
      this.SelectZahlungsverbindungCommand = new RelayCommand(async p => await this.SelectZahlungsverbindungAsync());
      this.SelectQrPaymentAddressCommand = new RelayCommand(async p => await this.SelectQrPaymentAddressAsync());
      // The shared menu is rebuilt for this view on each activation.
      this.ControllingViewModel.Menu.Clear();
      this.ControllingViewModel.Menu.Add(new MenuViewModel(CommonLocalization.New, this.NewCommand, "Ctrl+N"));
      this.ControllingViewModel.Menu.Add(new MenuViewModel(CommonLocalization.Save, this.SaveCommand, "Ctrl+S  Ctrl+Enter", false, false, false)
      {
        Tag = CommonLocalization.Save
      });
      this.ControllingViewModel.Menu.Add(new MenuViewModel(CommonLocalization.Delete, this.DeleteCommand, "Ctrl+D"));
      this.ControllingViewModel.Menu.Add(new MenuViewModel(CommonLocalization.Cancel, this.CancelCommand, "Esc"));
      // Export and import are offered only to users with the FinanceAdministration role; for other
      // users these commands stay null.
      if (SecurityUserCache.Current.CheckAccess(Role.FinanceAdministration))
      {
        this.ExportCommand = new RelayCommand(async p => await this.ExportBookingTemplatesAsync());
        this.ControllingViewModel.Menu.Add(new MenuViewModel(ControllingLocalization.ExportBookingTemplates, this.ExportCommand));
        this.ImportAndDeleteCommand = new RelayCommand(async p => await this.ImportAndDeleteAsync());
        this.ControllingViewModel.Menu.Add(new MenuViewModel(ControllingLocalization.ImportAndDelete, this.ImportAndDeleteCommand));
        this.ImportAndAppendCommand = new RelayCommand(async p => await this.ImportAndAppendAsync());
        this.ControllingViewModel.Menu.Add(new MenuViewModel(ControllingLocalization.ImportAndAppend, this.ImportAndAppendCommand));
      }
      // Lookup lists are copied from the caches that LoadDataAsync has just refreshed.
      this.AllAccounts.Clear();
      AccountsCache.AllActiveNominalAccounts.ForEach(n => this.AllAccounts.Add(n));
      this.AllCostUnits.Clear();
      AccountsCache.AllActiveCostUnits.ForEach(n => this.AllCostUnits.Add(n));
      this.AllVatCodes.Clear();
      AccountsCache.AllActiveVatCodes.ForEach(n => this.AllVatCodes.Add(n));
      this.AccountEntryKinds.Clear();
      // Each kind carries a filter over nominal accounts. An account matches when either its
      // account flag or its title flag for that kind is set. The handler applies the selected
      // filter to AllAccounts.
      this.AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.Unspecified, CommonLocalization.AccountEntryTypeUnspecified, s =>
      {
        if (!s.IsKontoUnbestimmt)
          return s.IsTitleUnbestimmt;
        return true;
      }));
      this.AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.EarningsExpenses, CommonLocalization.AccountEntryTypeEarningsExpenses, s =>
      {
        if (!s.IsKontoErfolg)
          return s.IsTitleErfolg;
        return true;
      }));
      this.AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.PrivateExpenses, CommonLocalization.AccountEntryTypePrivateExpenses, s =>
      {
        if (!s.IsKontoPrivat)
          return s.IsTitlePrivat;
        return true;
      }));
      this.AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.FinancialTransactions, CommonLocalization.AccountEntryTypeFinancialTransactions, s =>
      {
        if (!s.IsKontoFinanz)
          return s.IsTitleFinanz;
        return true;
      }));
      this.AccountEntryKinds.Add(new AccountEntryKindModel(AccountEntryKind.Investigations, CommonLocalization.AccountEntryTypeInvestigations, s =>
      {
        if (!s.IsKontoInvestition)
          return s.IsTitleInvestition;
        return true;
      }));
      // Picks the kind for the template created during loading; the rules are in
      // SelectCurrentAccountEntryKind.
      this.SelectCurrentAccountEntryKind();
      // Each subscription here has its removal in Deactivated, which keeps repeated activations
      // from stacking handlers.
      SecurityUserCache.Current.PropertyChanged += this.OnSecurityUserPropertyChanged;
      SecurityUserCache.Current.CurrentMandant.PropertyChanged += this.OnCurrentMandantPropertyChanged;
      this.FinishedEditing += this.OnFinishedEditing;
      this.PropertyChanged += this.OnPropertyChanged;
      // Raises the change for CurrentBookingTemplate so the handler subscribed just above maps the
      // template from LoadDataAsync into the selections and the error state.
      this.OnPropertyChanged(nameof (CurrentBookingTemplate));
    }

    /// <summary>
    /// Swaps the normal finish handler for the one-shot OnLastFinishedEditing, then requests a
    /// switch to null. That runs the usual save-or-cancel flow for unsaved changes, and its outcome
    /// becomes the deactivation result. The PropertyChanged handler is detached first, so the
    /// switch to null does not clear the selections through it.
    /// </summary>
    public override void Deactivated()
    {
      SecurityUserCache.Current.PropertyChanged -= this.OnSecurityUserPropertyChanged;
      SecurityUserCache.Current.CurrentMandant.PropertyChanged -= this.OnCurrentMandantPropertyChanged;
      this.FinishedEditing -= this.OnFinishedEditing;
      this.FinishedEditing += this.OnLastFinishedEditing;
      this.PropertyChanged -= this.OnPropertyChanged;
      this.CurrentBookingTemplate = null;
    }

    /// <summary>
    /// Removes itself first so that only one outcome is reported. A failed or refused switch
    /// reports failure and keeps the template; success clears it.
    /// </summary>
    private void OnLastFinishedEditing(object sender, CompletedEventArgs e)
    {
      this.FinishedEditing -= this.OnLastFinishedEditing;
      this.RaiseDeactivationCompleted(e.Success);
      if (!e.Success)
        return;
      this.SetCurrentBookingTemplate(null);
    }

    /// <summary>
    /// Refreshes the four caches, then loads templates, payment connections and QR addresses for
    /// the current user. Any failure is only logged, leaving the lists as they were at that point,
    /// and the busy flag is reset in finally.
    /// </summary>
    private async Task LoadDataAsync()
    {
      try
      {
        this.ControllingViewModel.IsBusy = true;
        await CacheHelper.LoadAllActiveNominalAccountsAsync();
        await CacheHelper.LoadAllActiveCostUnitsAsync();
        await CacheHelper.LoadAllActiveVatCodesAsync();
        await CacheHelper.LoadAllActiveBookingTemplatesAsync();
        List<BuchungVorlage> bookingTemplates = await new ELNOVAN.CP.Cashbook.Cashbook().GetAllBookingTemplatesAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandantID);
        ELNOVAN.CP.Banking.Banking banking = new ELNOVAN.CP.Banking.Banking();
        // This call is synchronous, so it runs on the thread pool to keep the UI thread free while
        // it works.
        List<Zahlungsverbindung> zahlungsverbindungList = await Task.Run(() => banking.GetAllZahlungsverbindung(SecurityUserCache.Current));
        List<QrPaymentAddress> qrPaymentAddresses = await banking.GetAllQrPaymentAddressesAsync(SecurityUserCache.Current);
        this.ZahlungsverbindungList.Clear();
        zahlungsverbindungList.ForEach(this.ZahlungsverbindungList.Add);
        this.QrPaymentAddresses.Clear();
        qrPaymentAddresses.ForEach(this.QrPaymentAddresses.Add);
        this.BookingTemplates.Clear();
        if (bookingTemplates.Count > 0)
        {
          // Links each template that stores an id to the loaded object with that id; an id with no
          // match leaves the link null.
          bookingTemplates.Where(b => b.ZahlungsverbindungId.HasValue).ToList().ForEach(b => b.Zahlungsverbindung = zahlungsverbindungList.Find(z =>
          {
            Guid zahlungsverbindungId = z.ZahlungsverbindungID;
            Guid? id = b.ZahlungsverbindungId;
            if (!id.HasValue)
              return false;
            return zahlungsverbindungId == id.GetValueOrDefault();
          }));
          bookingTemplates.Where(b => b.QrPaymentAddressId.HasValue).ToList().ForEach(b => b.QrPaymentAddress = qrPaymentAddresses.Find(q =>
          {
            Guid qrPaymentAddressId = q.QrPaymentAddressId;
            Guid? id = b.QrPaymentAddressId;
            if (!id.HasValue)
              return false;
            return qrPaymentAddressId == id.GetValueOrDefault();
          }));
          bookingTemplates.ForEach(a => this.BookingTemplates.Add(a));
        }
        // Starts with a blank template. It is stored through the setter's flow, not by direct
        // assignment.
        this.CurrentBookingTemplate = new BuchungVorlage();
        this.OnPropertyChanged(nameof (CanSelectContraAccount));
      }
      catch (Exception ex)
      {
        log.Warn("Exception occured while loading data for booking templates. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
      }
      finally
      {
        this.ControllingViewModel.IsBusy = false;
      }
    }

    /// <summary>
    /// Before saving, typed text fills an empty contra account or cost unit, and a non-blank regex
    /// must compile; an invalid one shows an alert and nothing is saved. After saving, the list is
    /// reloaded and relinked, the cached template list is dropped, and the editor shows either the
    /// returned template with its errors or a blank template. Any exception is logged and shown to
    /// the user.
    /// </summary>
    private async Task SaveBookingTemplateAsync()
    {
      try
      {
        this.ControllingViewModel.IsBusy = true;
        // When the field is null, the property returns the same field, so this assignment leaves
        // it null and the next line throws. The catch below then logs and reports it.
        if (this.currentBookingTemplate == null)
          this.currentBookingTemplate = this.CurrentBookingTemplate;
        // Typed text counts only when no number is stored yet. For example, a template with an
        // empty Gegenkonto and typed text "1020" is saved with Gegenkonto "1020".
        if (string.IsNullOrEmpty(this.currentBookingTemplate.Gegenkonto) && !string.IsNullOrWhiteSpace(this.ContraAccountText))
          this.currentBookingTemplate.Gegenkonto = this.ContraAccountText;
        if (string.IsNullOrEmpty(this.currentBookingTemplate.Kostenträger) && !string.IsNullOrWhiteSpace(this.CostUnitText))
          this.currentBookingTemplate.Kostenträger = this.CostUnitText;
        if (!string.IsNullOrWhiteSpace(this.CurrentBookingTemplate.Regex) && !BookingTemplatesViewModel.IsValidRegex(this.CurrentBookingTemplate.Regex))
        {
          DialogService.Current.Alert(CommonLocalization.RegexInvalid, CommonLocalization.RegexInvalidTitle, false);
        }
        else
        {
          // Throws if no entry kind is selected. The exception is logged, reported and nothing is
          // saved.
          this.currentBookingTemplate.AccountEntryKind = this.SelectedAccountEntryKind.AccountEntryKind;
          ELNOVAN.CP.Cashbook.Cashbook cashbook = new ELNOVAN.CP.Cashbook.Cashbook();
          BuchungVorlage bookingTemplate = await cashbook.SaveBookingTemplateAsync(SecurityUserCache.Current, this.CurrentBookingTemplate);
          List<BuchungVorlage> bookingTemplates = await cashbook.GetAllBookingTemplatesAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandantID);
          // Drops the cached template list, since it no longer matches the server.
          AccountsCache.AllBookingTemplates = null;
          if (this.CurrentBookingTemplate != null)
            this.CurrentBookingTemplate.ResetChanges();
          // Any assignment to CurrentBookingTemplate raised while the list is emptied, for example
          // from a bound selection, is dropped here.
          this.IgnoreUpdatingCurrentAccountEntry = true;
          this.BookingTemplates.Clear();
          this.IgnoreUpdatingCurrentAccountEntry = false;
          if (bookingTemplates != null)
          {
            // Same relinking as in LoadDataAsync, but against the lists already loaded, so a
            // connection or address added on the server since then stays unlinked.
            bookingTemplates.Where(b => b.ZahlungsverbindungId.HasValue).ToList().ForEach(b => b.Zahlungsverbindung = this.ZahlungsverbindungList.Find(z =>
            {
              Guid zahlungsverbindungId = z.ZahlungsverbindungID;
              Guid? id = b.ZahlungsverbindungId;
              if (!id.HasValue)
                return false;
              return zahlungsverbindungId == id.GetValueOrDefault();
            }));
            bookingTemplates.Where(b => b.QrPaymentAddressId.HasValue).ToList().ForEach(b => b.QrPaymentAddress = this.QrPaymentAddresses.Find(q =>
            {
              Guid qrPaymentAddressId = q.QrPaymentAddressId;
              Guid? id = b.QrPaymentAddressId;
              if (!id.HasValue)
                return false;
              return qrPaymentAddressId == id.GetValueOrDefault();
            }));
            bookingTemplates.ForEach(b => this.BookingTemplates.Add(b));
          }
          // Set to null before the editor template is assigned. This keeps the setter's change
          // check from treating an assignment of the same object as no change.
          this.currentBookingTemplate = null;
          // With the field null, the setter's flow finds no current template with changes and
          // switches without a prompt. A result with errors is shown, so UpdateErrors can copy its
          // messages; otherwise the saved copy is remembered and a blank template opens.
          if (bookingTemplate != null && bookingTemplate.HasErrors)
          {
            this.CurrentBookingTemplate = bookingTemplate;
          }
          else
          {
            if (bookingTemplate != null)
              this.LastBookingTemplate = bookingTemplates.ToList().Find(b => b.BuchungVorlageID == bookingTemplate.BuchungVorlageID);
            this.CurrentBookingTemplate = new BuchungVorlage();
          }
          // Asks WPF to re-query CanExecute, so Cancel and the other commands update their enabled
          // state for the new template.
          CommandManager.InvalidateRequerySuggested();
        }
      }
      catch (Exception ex)
      {
        log.Warn(string.Format("Exception occured while saving booking template with id {0}. Message: {1}, StackTrace: {2}", this.currentBookingTemplate?.BuchungVorlageID, ex.Message, ex.StackTrace));
        DialogService.Current.Alert(ex.Message, CommonLocalization.Save, false);
      }
      finally
      {
        this.ControllingViewModel.IsBusy = false;
      }
    }

    /// <summary>
    /// The template is removed from the list only when the server reports success. A false result
    /// shows an alert and the template stays current. Exceptions are logged without an alert.
    /// </summary>
    private async Task DeleteBookingTemplateAsync()
    {
      try
      {
        this.ControllingViewModel.IsBusy = true;
        if (await new ELNOVAN.CP.Cashbook.Cashbook().DeleteBookingTemplateAsync(SecurityUserCache.Current, this.CurrentBookingTemplate))
        {
          // The reference is taken first because the assignment below can replace the current
          // template.
          BuchungVorlage bookingTemplate = this.CurrentBookingTemplate;
          this.CurrentBookingTemplate = new BuchungVorlage();
          this.BookingTemplates.Remove(bookingTemplate);
          AccountsCache.AllBookingTemplates = null;
        }
        else
          DialogService.Current.Alert(ControllingLocalization.DeleteBookingTemplateError, CommonLocalization.Delete, true);
      }
      catch (Exception ex)
      {
        log.Warn(string.Format("Exception occured while deleting booking template with id {0}. Message: {1}, StackTrace: {2}", this.CurrentBookingTemplate?.BuchungVorlageID, ex.Message, ex.StackTrace));
      }
      finally
      {
        this.ControllingViewModel.IsBusy = false;
      }
    }

    /// <summary>
    /// Writes the in-memory BookingTemplates list, not a fresh server copy, as XML to the chosen
    /// file. An empty file name from the dialog means nothing is written. The element names match
    /// those ImportAsync reads, so an export can be imported again.
    /// </summary>
    private async Task ExportBookingTemplatesAsync()
    {
      string fileName = string.Empty;
      try
      {
        fileName = DialogService.Current.SaveFileDialog(CommonLocalization.ExportCommandFileDialogTitle, CommonLocalization.ExportCommandFileName, CommonLocalization.ImportCommandFileExtension, CommonLocalization.ImportCommandFileFilter);
        if (!string.IsNullOrWhiteSpace(fileName))
        {
          this.ControllingViewModel.IsBusy = true;
          StringBuilder builder = new StringBuilder();
          // The XML is built in a StringBuilder first and written to disk afterwards on the thread
          // pool.
          using (XmlWriter w = XmlWriter.Create(builder))
          {
            w.WriteStartDocument();
            w.WriteStartElement("Buchungsvorlagen");
            foreach (BuchungVorlage bookingTemplate in this.BookingTemplates)
            {
              w.WriteStartElement("Buchungsvorlage");
              w.WriteElementString("Buchungstext", bookingTemplate.Buchungstext);
              w.WriteElementString("Konto", bookingTemplate.Konto);
              w.WriteElementString("Gegenkonto", bookingTemplate.Gegenkonto);
              // Numbers use ToString() with the current culture, and a null value gives empty
              // text. Import parses with the current culture and turns empty text into null, so a
              // value such as 12.5 survives a round trip between machines with the same culture
              // settings.
              w.WriteElementString("Soll", bookingTemplate.Soll.ToString());
              w.WriteElementString("Haben", bookingTemplate.Haben.ToString());
              w.WriteElementString("Journal", bookingTemplate.Journal);
              w.WriteElementString("SteuerArt", bookingTemplate.SteuerArt.ToString());
              w.WriteElementString("SteuerCode", bookingTemplate.SteuerCode);
              w.WriteElementString("SteuerSatz", bookingTemplate.SteuerSatz.ToString());
              w.WriteElementString("SteuerBetrag", bookingTemplate.SteuerBetrag.ToString());
              w.WriteElementString("Kostentraeger", bookingTemplate.Kostenträger);
              w.WriteElementString("Regex", bookingTemplate.Regex);
              w.WriteElementString("ZahlungKontoNr", bookingTemplate.ZahlungKontoNr);
              // A missing id is written as empty text, which GetGuid reads back as null.
              w.WriteElementString("ZahlungsverbindungId", bookingTemplate.ZahlungsverbindungId.ToString());
              w.WriteElementString("QrPaymentAddressId", bookingTemplate.QrPaymentAddressId.ToString());
              w.WriteEndElement();
            }
            w.WriteEndElement();
            w.WriteEndDocument();
          }
          await Task.Run(() => File.WriteAllText(fileName, builder.ToString()));
          DialogService.Current.Alert(string.Format(CommonLocalization.ExportSuccessfullyFinished, fileName), CommonLocalization.ExportSuccessfullyFinishedTitle, false);
        }
      }
      catch (Exception ex)
      {
        log.Warn("Error while exporting booking templates. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
        // The message includes the file name, which stays empty when the save dialog itself
        // failed.
        DialogService.Current.Alert(string.Format(CommonLocalization.ExportEndedWithErrors, fileName, ex.Message), CommonLocalization.ExportEndedWithErrorsTitle, false);
      }
      finally
      {
        this.ControllingViewModel.IsBusy = false;
      }
    }

    private async Task ImportAndDeleteAsync() => await this.ImportAsync(true);

    private async Task ImportAndAppendAsync() => await this.ImportAsync(false);

    /// <summary>
    /// Replace mode deletes every listed template on the server once the file has been read and
    /// parsed, before the new templates are saved. If the file fails to load or parse, the old
    /// templates stay.
    /// </summary>
    private async Task ImportAsync(bool deleteOtherBookingTemplates)
    {
      // Holds the chosen file for the error message; it stays empty when the failure comes before
      // the file dialog.
      string fileName = string.Empty;
      bool isConfirmed = false;
      try
      {
        // The two modes differ only in the confirmation text and in whether the old templates are
        // deleted.
        if (deleteOtherBookingTemplates)
          isConfirmed = DialogService.Current.Confirm(CommonLocalization.ImportAndDeleteCommandDescription, CommonLocalization.ImportAndDeleteCommandTitle);
        else
          isConfirmed = DialogService.Current.Confirm(CommonLocalization.ImportAndAppendCommandDescription, CommonLocalization.ImportAndAppendCommandTitle);
        if (isConfirmed)
        {
          fileName = DialogService.Current.OpenFileDialog(CommonLocalization.ImportCommandFileDialogTitle, CommonLocalization.ImportCommandFileName, CommonLocalization.ImportCommandFileExtension, CommonLocalization.ImportCommandFileFilter);
          // The busy flag is set even when the file dialog is cancelled; finally clears it again.
          this.ControllingViewModel.IsBusy = true;
          if (isConfirmed && !string.IsNullOrEmpty(fileName))
          {
            ELNOVAN.CP.Cashbook.Cashbook cashbook = new ELNOVAN.CP.Cashbook.Cashbook();
            List<BuchungVorlage> result = new List<BuchungVorlage>();
            XmlDocument xmlFile = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the file
            // references.
            xmlFile.XmlResolver = null;
            await Task.Run(() => xmlFile.LoadXml(File.ReadAllText(fileName)));
            // Each Buchungsvorlage element becomes a new template. A missing child element makes
            // GetString throw, which ends the whole import before anything is deleted or saved; an
            // unparsable number or id becomes null instead.
            await Task.Run(() =>
            {
              foreach (XmlNode selectNode in xmlFile.SelectNodes("/Buchungsvorlagen/Buchungsvorlage"))
              {
                BuchungVorlage bookingTemplate = new BuchungVorlage();
                bookingTemplate.Buchungstext = BookingTemplatesViewModel.GetString(selectNode, "Buchungstext");
                bookingTemplate.Konto = BookingTemplatesViewModel.GetString(selectNode, "Konto");
                bookingTemplate.Gegenkonto = BookingTemplatesViewModel.GetString(selectNode, "Gegenkonto");
                bookingTemplate.Soll = BookingTemplatesViewModel.GetDecimal(selectNode, "Soll");
                bookingTemplate.Haben = BookingTemplatesViewModel.GetDecimal(selectNode, "Haben");
                bookingTemplate.Journal = BookingTemplatesViewModel.GetString(selectNode, "Journal");
                bookingTemplate.SteuerArt = BookingTemplatesViewModel.GetInt(selectNode, "SteuerArt");
                bookingTemplate.SteuerCode = BookingTemplatesViewModel.GetString(selectNode, "SteuerCode");
                bookingTemplate.SteuerSatz = BookingTemplatesViewModel.GetDecimal(selectNode, "SteuerSatz");
                bookingTemplate.SteuerBetrag = BookingTemplatesViewModel.GetDecimal(selectNode, "SteuerBetrag");
                bookingTemplate.Kostenträger = BookingTemplatesViewModel.GetString(selectNode, "Kostentraeger");
                bookingTemplate.Regex = BookingTemplatesViewModel.GetString(selectNode, "Regex");
                bookingTemplate.ZahlungKontoNr = BookingTemplatesViewModel.GetString(selectNode, "ZahlungKontoNr");
                bookingTemplate.ZahlungsverbindungId = BookingTemplatesViewModel.GetGuid(selectNode, "ZahlungsverbindungId");
                bookingTemplate.QrPaymentAddressId = BookingTemplatesViewModel.GetGuid(selectNode, "QrPaymentAddressId");
                result.Add(bookingTemplate);
              }
            });
            // Deletes run one by one over the list shown before the import, and their results are
            // not checked. A failure during the deletes or saves ends the loop, leaves what was
            // already done on the server in place, and skips the reload.
            if (deleteOtherBookingTemplates)
            {
              foreach (BuchungVorlage bookingTemplate in this.BookingTemplates)
                await cashbook.DeleteBookingTemplateAsync(SecurityUserCache.Current, bookingTemplate);
            }
            // Each parsed template is saved on its own; the returned objects, and any errors they
            // carry, are not inspected.
            foreach (BuchungVorlage bookingTemplate in result)
              await cashbook.SaveBookingTemplateAsync(SecurityUserCache.Current, bookingTemplate);
            // Reloads from the server, so the list shows the state after the import.
            List<BuchungVorlage> bookingTemplates = await cashbook.GetAllBookingTemplatesAsync(SecurityUserCache.Current, SecurityUserCache.Current.CurrentMandantID);
            this.BookingTemplates.Clear();
            if (bookingTemplates.Count > 0)
              bookingTemplates.ForEach(a => this.BookingTemplates.Add(a));
            this.CurrentBookingTemplate = new BuchungVorlage();
            DialogService.Current.Alert(CommonLocalization.ImportSuccessfulDescription, CommonLocalization.ImportSuccessfulTitle, false);
          }
        }
      }
      catch (Exception ex)
      {
        log.Warn(string.Format("Exception occured while importing. Delete: {0}, Message: {1}, StackTrace: {2}", deleteOtherBookingTemplates, ex.Message, ex.StackTrace));
        DialogService.Current.Alert(string.Format(CommonLocalization.ImportNotSuccessfulDescription, ex.Message), CommonLocalization.ImportNotSuccessfulTitle, false);
      }
      finally
      {
        this.ControllingViewModel.IsBusy = false;
      }
    }

    /// <summary>
    /// Opens a modal picker; a null result leaves the template unchanged. Choosing a payment
    /// connection clears the QR address link and id, so after this only the payment connection is
    /// linked. With no current template the assignment throws and is only logged.
    /// </summary>
    private async Task SelectZahlungsverbindungAsync()
    {
      try
      {
        Zahlungsverbindung selectedZahlungsverbindung = ControllingDialogService.Instance.ShowSelectZahlungsverbindungDialog(this.ZahlungsverbindungList.ToList());
        if (selectedZahlungsverbindung != null)
        {
          this.CurrentBookingTemplate.Zahlungsverbindung = selectedZahlungsverbindung;
          this.CurrentBookingTemplate.ZahlungsverbindungId = selectedZahlungsverbindung.ZahlungsverbindungID;
          this.CurrentBookingTemplate.QrPaymentAddress = null;
          this.CurrentBookingTemplate.QrPaymentAddressId = null;
        }
      }
      catch (Exception ex)
      {
        log.Warn("Exception occured while selecting zahlungsverbindung. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
      }
    }

    /// <summary>
    /// Mirror of SelectZahlungsverbindungAsync: choosing a QR address clears the payment connection
    /// link and id.
    /// </summary>
    private async Task SelectQrPaymentAddressAsync()
    {
      try
      {
        QrPaymentAddress selectedQrPaymentAddress = ControllingDialogService.Instance.ShowSelectQrPaymentAddressDialog(this.QrPaymentAddresses.ToList());
        if (selectedQrPaymentAddress != null)
        {
          this.CurrentBookingTemplate.QrPaymentAddress = selectedQrPaymentAddress;
          this.CurrentBookingTemplate.QrPaymentAddressId = selectedQrPaymentAddress.QrPaymentAddressId;
          this.CurrentBookingTemplate.Zahlungsverbindung = null;
          this.CurrentBookingTemplate.ZahlungsverbindungId = null;
        }
      }
      catch (Exception ex)
      {
        log.Warn("Exception occured while selecting qr payment address. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
      }
    }

    /// <summary>
    /// Central handler for this view model's own changes. Selection properties write into the
    /// current template, a newly current template is mapped back into the selections, and a kind
    /// change refilters the account list. Several branches set properties that re-enter this
    /// method, so the order of the assignments matters.
    /// </summary>
    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == BindableBase.GetPropertyName(() => this.SelectedContraAccount) && this.SelectedContraAccount != null && this.CurrentBookingTemplate != null)
      {
        // This write and the default VAT code below do not check ignoreUpdatingVatAmount, so they
        // also run while a template is being mapped.
        this.CurrentBookingTemplate.Gegenkonto = this.SelectedContraAccount.KontoNr;
        // The account's default VAT code is applied only when it is among the active codes.
        // Setting SelectedVat re-enters this handler and, outside mapping, copies the tax fields
        // and recalculates the amount.
        if (!string.IsNullOrEmpty(this.SelectedContraAccount.DefaultSteuerCode))
        {
          Mehrwertsteuer mehrwertsteuer = AccountsCache.AllActiveVatCodes.Find(v => v.Code == this.SelectedContraAccount.DefaultSteuerCode);
          if (mehrwertsteuer != null)
            this.SelectedVat = mehrwertsteuer;
        }
        // The default cost unit replaces the current one only outside mapping and when the account
        // is an active nominal account. SelectedCostUnitNr gets the default number even when no
        // active cost unit matches it.
        if (!string.IsNullOrEmpty(this.SelectedContraAccount.DefaultKostenkontoNr) && !this.ignoreUpdatingVatAmount && AccountsCache.AllActiveNominalAccounts.Any(n => n.KontoNr == this.SelectedContraAccount.KontoNr))
        {
          Kostenkonto costUnit = AccountsCache.AllActiveCostUnits.Find(v => v.KostenkontoNr == this.SelectedContraAccount.DefaultKostenkontoNr);
          this.SelectedCostUnit = costUnit;
          this.SelectedCostUnitNr = this.SelectedContraAccount.DefaultKostenkontoNr;
        }
        // Choosing a contra account removes the error that UpdateErrors copied onto it.
        if (this.Errors.ContainsKey(BindableBase.GetPropertyName(() => this.SelectedContraAccount)) && this.SelectedContraAccount != null)
        {
          this.Errors.Remove(BindableBase.GetPropertyName(() => this.SelectedContraAccount));
          this.OnErrorsChanged(BindableBase.GetPropertyName(() => this.SelectedContraAccount));
        }
      }
      // Stores the selected cost unit's number, or null when the selection is cleared.
      if (e.PropertyName == BindableBase.GetPropertyName(() => this.SelectedCostUnit) && this.CurrentBookingTemplate != null && !this.ignoreUpdatingVatAmount)
        this.CurrentBookingTemplate.Kostenträger = this.SelectedCostUnit?.KontoNr;
      // A cleared selection sets all three tax fields to null.
      if (e.PropertyName == BindableBase.GetPropertyName(() => this.SelectedVat) && this.CurrentBookingTemplate != null && !this.ignoreUpdatingVatAmount)
      {
        this.CurrentBookingTemplate.SteuerArt = this.SelectedVat?.Art;
        this.CurrentBookingTemplate.SteuerCode = this.SelectedVat?.Code;
        this.CurrentBookingTemplate.SteuerSatz = this.SelectedVat?.Satz;
        this.CalculateVat();
      }
      // Copies the template's stored numbers into the selections under ignoreUpdatingVatAmount, so
      // those selections do not write back. The VAT code is set after the contra account, so the
      // template's own code replaces any default VAT code from the account.
      if (e.PropertyName == BindableBase.GetPropertyName(() => this.CurrentBookingTemplate) && this.CurrentBookingTemplate != null)
      {
        this.ignoreUpdatingVatAmount = true;
        this.SelectedContraAccount = AccountsCache.AllActiveNominalAccounts.Find(s => s.KontoNr == this.CurrentBookingTemplate.Gegenkonto);
        this.SelectedContraAccountNr = this.CurrentBookingTemplate.Gegenkonto;
        if (AccountsCache.AllActiveCostUnits.Any(s => s.KontoNr == this.CurrentBookingTemplate.Kostenträger))
          this.SelectedCostUnit = AccountsCache.AllActiveCostUnits.Find(s => s.KontoNr == this.CurrentBookingTemplate.Kostenträger);
        else if (string.IsNullOrWhiteSpace(this.CurrentBookingTemplate.Kostenträger))
          this.SelectedCostUnit = null;
        this.SelectedCostUnitNr = this.CurrentBookingTemplate.Kostenträger;
        this.SelectedVat = AccountsCache.AllActiveVatCodes.Find(v => v.Code == this.CurrentBookingTemplate.SteuerCode);
        // If the kind changes here, the kind branch of this handler clears SelectedContraAccount,
        // which is why the account is looked up again on the next line.
        this.SelectCurrentAccountEntryKind();
        this.SelectedContraAccount = AccountsCache.AllActiveNominalAccounts.Find(s => s.KontoNr == this.CurrentBookingTemplate.Gegenkonto);
        this.ignoreUpdatingVatAmount = false;
        this.UpdateErrors();
        // Mapping writes such as Gegenkonto and Saldobuchung land in the template, so change
        // tracking is reset here and they do not count as user edits. After that, the template's
        // own changes are watched for amount and balance handling.
        if (this.CurrentBookingTemplate != null)
        {
          this.CurrentBookingTemplate.ResetChanges();
          this.CurrentBookingTemplate.PropertyChanged += this.OnAccountEntryPropertyChanged;
        }
        this.OnPropertyChanged(BindableBase.GetPropertyName(() => this.CanSelectContraAccount));
        // Opens the payment and regex panels for what the template uses.
        this.IsZahlungenExpanded = (this.CurrentBookingTemplate?.QrPaymentAddressId.HasValue ?? false) || (this.CurrentBookingTemplate?.ZahlungsverbindungId.HasValue ?? false);
        this.IsKontoabgleichExpanded = !string.IsNullOrWhiteSpace(this.CurrentBookingTemplate?.Regex);
      }
      // Clearing the template also clears every selection, so the editor shows no values left from
      // the previous template.
      if (e.PropertyName == BindableBase.GetPropertyName(() => this.CurrentBookingTemplate) && this.CurrentBookingTemplate == null)
      {
        this.SelectedContraAccount = null;
        this.SelectedContraAccountNr = string.Empty;
        this.SelectedCostUnit = null;
        this.SelectedCostUnitNr = string.Empty;
        this.SelectedVat = null;
      }
      // With kinds shown, AllAccounts holds only accounts that pass the selected kind's filter;
      // otherwise it holds all active nominal accounts. The contra account is cleared because it
      // may not pass the new filter, and Saldobuchung is set only for the AccountBalance kind.
      if (e.PropertyName == BindableBase.GetPropertyName(() => this.SelectedAccountEntryKind))
      {
        this.AllAccounts.Clear();
        if (this.ShowAccountKind && this.SelectedAccountEntryKind != null)
          AccountsCache.AllActiveNominalAccounts.Where(this.SelectedAccountEntryKind.Filter).ToList().ForEach(s => this.AllAccounts.Add(s));
        else
          AccountsCache.AllActiveNominalAccounts.ToList().ForEach(s => this.AllAccounts.Add(s));
        this.SelectedContraAccount = null;
        this.SelectedContraAccountNr = string.Empty;
        if (this.CurrentBookingTemplate != null && this.SelectedAccountEntryKind != null)
          this.CurrentBookingTemplate.Saldobuchung = this.SelectedAccountEntryKind.AccountEntryKind == AccountEntryKind.AccountBalance;
        this.OnPropertyChanged(BindableBase.GetPropertyName(() => this.CanSelectContraAccount));
      }
      // A change of ShowAccountKind re-raises the kind, so the branch above refilters the list
      // under the new setting.
      if (!(e.PropertyName == BindableBase.GetPropertyName(() => this.ShowAccountKind)))
        return;
      this.OnPropertyChanged(BindableBase.GetPropertyName(() => this.SelectedAccountEntryKind));
    }

    /// <summary>
    /// Rebuilds this view model's error map from the current template. The first business error
    /// stored under Gegenkonto is shown on SelectedContraAccount. ErrorsChanged is raised even when
    /// nothing was added, so an old message disappears. The template then revalidates its own
    /// business errors.
    /// </summary>
    private void UpdateErrors()
    {
      if (this.CurrentBookingTemplate == null)
        return;
      this.Errors.Clear();
      if (this.CurrentBookingTemplate.HasErrors && this.CurrentBookingTemplate.BusinessErrors.ToList().Any(b => b.Key == BindableBase.GetPropertyName(() => this.CurrentBookingTemplate.Gegenkonto)))
      {
        if (this.CurrentBookingTemplate.BusinessErrors.ToList().Find(b => b.Key == BindableBase.GetPropertyName(() => this.CurrentBookingTemplate.Gegenkonto)).Value[0] != null)
          this.Errors.Add(BindableBase.GetPropertyName(() => this.SelectedContraAccount), new List<string>()
          {
            this.CurrentBookingTemplate.BusinessErrors.ToList().Find(b => b.Key == BindableBase.GetPropertyName(() => this.CurrentBookingTemplate.Gegenkonto)).Value[0]
          });
      }
      this.OnErrorsChanged(BindableBase.GetPropertyName(() => this.SelectedContraAccount));
      this.CurrentBookingTemplate.ValidateBusinessErrors();
    }

    /// <summary>
    /// Chooses the kind from the template. A new template gets AccountBalance when Saldobuchung is
    /// set and EarningsExpenses otherwise. An existing one gets AccountBalance for balance entries,
    /// else the selected contra account's kind, else Unspecified. If the list holds no such kind,
    /// the first entry is taken. For example, an existing template whose contra account has kind
    /// PrivateExpenses selects that entry.
    /// </summary>
    private void SelectCurrentAccountEntryKind()
    {
      if (this.CurrentBookingTemplate == null || this.AccountEntryKinds == null)
        return;
      if (this.CurrentBookingTemplate.IsNew)
      {
        AccountEntryKind accType = this.CurrentBookingTemplate.Saldobuchung ? AccountEntryKind.AccountBalance : AccountEntryKind.EarningsExpenses;
        this.SelectedAccountEntryKind = this.AccountEntryKinds.ToList().Find(a => a.AccountEntryKind == accType);
        if (this.SelectedAccountEntryKind != null)
          return;
      }
      else
      {
        AccountEntryKind accType = AccountEntryKind.Unspecified;
        if (this.CurrentBookingTemplate.Saldobuchung)
          accType = AccountEntryKind.AccountBalance;
        else if (this.SelectedContraAccount != null)
          accType = this.SelectedContraAccount.AccountEntryKind;
        this.SelectedAccountEntryKind = this.AccountEntryKinds.ToList().Find(a => a.AccountEntryKind == accType);
      }
      if (this.SelectedAccountEntryKind != null)
        return;
      this.SelectedAccountEntryKind = this.AccountEntryKinds.ToList().FirstOrDefault();
    }

    /// <summary>
    /// The base amount is Soll when positive, else Haben when positive, else zero; a null amount
    /// counts as not positive. For example, Soll null and Haben 200 gives a base of 200, passed to
    /// VatHelper with the mandant's rounding rule. With no VAT code selected it returns at once and
    /// SteuerBetrag keeps its last value.
    /// </summary>
    private void CalculateVat()
    {
      if (this.SelectedVat == null)
        return;
      this.CurrentBookingTemplate.SteuerBetrag = VatHelper.CalculateVat(this.SelectedVat, this.CurrentBookingTemplate.Soll > Decimal.Zero ? this.CurrentBookingTemplate.Soll.Value : (this.CurrentBookingTemplate.Haben > Decimal.Zero ? this.CurrentBookingTemplate.Haben.Value : Decimal.Zero), SecurityUserCache.Current.CurrentMandant.VatRounding);
    }

    /// <summary>
    /// Keeps the VAT amount in step with the amounts and keeps only one side filled. For example,
    /// with Haben 50, entering Soll 80 first recalculates VAT on 80, then sets Haben to 0. That
    /// raises a Haben change, which recalculates again but clears nothing, since 0 is not positive.
    /// </summary>
    private void OnAccountEntryPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "Soll" || e.PropertyName == "Haben")
      {
        this.CalculateVat();
        if (e.PropertyName == "Soll" && this.CurrentBookingTemplate != null && this.CurrentBookingTemplate.Soll > 0M && this.CurrentBookingTemplate.Haben != 0M)
          this.CurrentBookingTemplate.Haben = 0M;
        if (e.PropertyName == "Haben" && this.CurrentBookingTemplate != null && this.CurrentBookingTemplate.Haben > 0M && this.CurrentBookingTemplate.Soll != 0M)
          this.CurrentBookingTemplate.Soll = 0M;
      }
      // A change of Saldobuchung clears the contra account and reselects the kind;
      // SelectCurrentAccountEntryKind makes the final choice.
      if (!(e.PropertyName == BindableBase.GetPropertyName(() => this.CurrentBookingTemplate.Saldobuchung)))
        return;
      if (this.CurrentBookingTemplate != null)
      {
        this.SelectedContraAccount = null;
        this.selectedContraAccountNr = string.Empty;
      }
      this.SelectedAccountEntryKind = this.AccountEntryKinds.ToList().Find(a => a.AccountEntryKind == AccountEntryKind.AccountBalance);
      this.SelectCurrentAccountEntryKind();
      this.OnPropertyChanged(BindableBase.GetPropertyName(() => this.CanSelectContraAccount));
    }

    /// <summary>
    /// Any property change of the security user is passed on as a ShowAccountKind change, which the
    /// handler turns into a refilter.
    /// </summary>
    private void OnSecurityUserPropertyChanged(object sender, PropertyChangedEventArgs e) => this.OnPropertyChanged(BindableBase.GetPropertyName(() => this.ShowAccountKind));

    /// <summary>
    /// Any mandant change re-announces both flags. Turning a feature off clears its selection,
    /// which through the handler also clears the matching template fields. A change of VatRounding
    /// recalculates the amount.
    /// </summary>
    private void OnCurrentMandantPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      this.OnPropertyChanged(BindableBase.GetPropertyName(() => this.ShowCostUnit));
      this.OnPropertyChanged(BindableBase.GetPropertyName(() => this.ShowVatCode));
      if (!this.ShowCostUnit)
      {
        this.SelectedCostUnit = null;
        this.SelectedCostUnitNr = string.Empty;
      }
      if (!this.ShowVatCode)
        this.SelectedVat = null;
      if (!(e.PropertyName == "VatRounding"))
        return;
      this.CalculateVat();
    }

    /// <summary>
    /// Runs whenever the selection changes. With unsaved changes the user picks Save, Cancel (undo
    /// the edits and switch) or Close (stay on the current template). Without changes it switches
    /// straight to the parked template. This is async void, so a failed save is caught and
    /// reported here, as no caller can catch it.
    /// </summary>
    private async void SaveOrCancelCurrentChanges()
    {
      if (this.CurrentBookingTemplate != null && this.CurrentBookingTemplate.HasChanges)
      {
        ConfirmOrCancelDialog.ConfirmOrCancelDialogResult result = DialogService.Current.ConfirmOrCancel(CommonLocalization.ConfirmSavingDescription, CommonLocalization.ConfirmSavingTitle);
        if (result == ConfirmOrCancelDialog.ConfirmOrCancelDialogResult.Save)
        {
          try
          {
            ELNOVAN.CP.Accounting.Accounting accounting = new ELNOVAN.CP.Accounting.Accounting();
            ELNOVAN.CP.Cashbook.Cashbook cashBook = new ELNOVAN.CP.Cashbook.Cashbook();
            List<BuchungVorlage> bookingTemplates = new List<BuchungVorlage>();
            // The prompt has already been answered, so the current template is saved as it stands.
            BuchungVorlage bookingTemplate = await cashBook.SaveBookingTemplateAsync(SecurityUserCache.Current, this.CurrentBookingTemplate);
            // The list is only reloaded when a switch target is parked. Otherwise bookingTemplates stays
            // an empty list, so the refill below clears BookingTemplates and adds nothing back.
            if (this.currentBookingTemplateTemp != null)
              bookingTemplates = cashBook.GetBookingTemplates(SecurityUserCache.Current.CurrentMandantID);
            if (bookingTemplates != null)
            {
              this.IgnoreUpdatingCurrentAccountEntry = true;
              this.BookingTemplates.Clear();
              this.IgnoreUpdatingCurrentAccountEntry = false;
              bookingTemplates.ForEach(b => this.BookingTemplates.Add(b));
            }
            // On errors, the editor shows the reloaded copy of the saved template, or the returned
            // one when the list lacks it, and the success flag below stays false, so the switch
            // does not happen. Without errors only change tracking is reset, and the success flag
            // lets OnFinishedEditing move to the parked template.
            if (bookingTemplate != null && bookingTemplates != null && bookingTemplate.HasErrors)
              this.SetCurrentBookingTemplate(bookingTemplates.ToList().Find(b => b.BuchungVorlageID == bookingTemplate.BuchungVorlageID) ?? bookingTemplate);
            else if (bookingTemplate != null && bookingTemplate.HasErrors)
              this.SetCurrentBookingTemplate(bookingTemplate);
            else
              this.CurrentBookingTemplate.ResetChanges();
            // A null save result raises no event, so neither the parked switch nor a deactivation
            // result follows.
            if (bookingTemplate != null)
              this.RaiseEditingFinished(!bookingTemplate.HasErrors);
          }
          catch (Exception ex)
          {
            log.Warn("Exception occured while saving booking template before switching. Message: " + ex.Message + ", StackTrace: " + ex.StackTrace);
            DialogService.Current.Alert(ex.Message, CommonLocalization.Save, false);
            this.RaiseEditingFinished(false);
          }
        }
        else if (result == ConfirmOrCancelDialog.ConfirmOrCancelDialogResult.Cancel)
        {
          // The stored values are restored, and the success flag then lets the parked switch go
          // ahead.
          this.CurrentBookingTemplate.UndoAllChanges();
          this.RaiseEditingFinished(true);
        }
        else if (result == ConfirmOrCancelDialog.ConfirmOrCancelDialogResult.Close)
        {
          // Reports failure, so the parked template is not applied.
          this.StopChangingCurrentProperty = true;
          this.RaiseEditingFinished(false);
        }
      }
      else
      {
        // Success is true unless the new template carries errors; OnFinishedEditing then applies
        // the same parked template a second time.
        this.SetCurrentBookingTemplate(this.currentBookingTemplateTemp);
        this.RaiseEditingFinished(this.CurrentBookingTemplate == null || !this.CurrentBookingTemplate.HasErrors);
      }
    }

    /// <summary>
    /// The handler is copied to a local before the null check, the usual pattern for raising an
    /// event; with no subscriber nothing happens.
    /// </summary>
    private void RaiseEditingFinished(bool success)
    {
      EventHandler<CompletedEventArgs> finishedEditing = this.FinishedEditing;
      if (finishedEditing == null)
        return;
      finishedEditing(this, new CompletedEventArgs(success));
    }

    /// <summary>
    /// Moves to the parked template only after a successful finish; a failed save or Close keeps
    /// the current one.
    /// </summary>
    private void OnFinishedEditing(object sender, CompletedEventArgs e)
    {
      if (!e.Success)
        return;
      this.SetCurrentBookingTemplate(this.currentBookingTemplateTemp);
    }

    /// <summary>
    /// The one place that stores a new current template through Set, which raises the change the
    /// handler uses to map the template. UpdateErrors then copies its business errors.
    /// </summary>
    private void SetCurrentBookingTemplate(BuchungVorlage bookingTemplate)
    {
      this.Set(() => this.CurrentBookingTemplate, ref this.currentBookingTemplate, bookingTemplate);
      this.UpdateErrors();
    }

    /// <summary>
    /// Parses with the current culture; any failure, such as empty text, bad format or overflow,
    /// yields null. For example, "", "abc" and "99999999999" all give null. A missing element is
    /// not caught here, because GetString runs before the try and its exception reaches
    /// ImportAsync.
    /// </summary>
    private static int? GetInt(XmlNode node, string elementName)
    {
      string str = BookingTemplatesViewModel.GetString(node, elementName);
      try
      {
        return int.Parse(str);
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// Works like GetInt with decimal.Parse, so separators are read under the current culture;
    /// empty text from an exported null comes back as null.
    /// </summary>
    private static decimal? GetDecimal(XmlNode node, string elementName)
    {
      string str = BookingTemplatesViewModel.GetString(node, elementName);
      try
      {
        return decimal.Parse(str);
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// Works like GetInt with Guid.Parse; empty text written for a missing id comes back as null.
    /// </summary>
    private static Guid? GetGuid(XmlNode node, string elementName)
    {
      string str = BookingTemplatesViewModel.GetString(node, elementName);
      try
      {
        return Guid.Parse(str);
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// SelectSingleNode returns null for a missing element, so InnerText throws a
    /// NullReferenceException, which ends an import of an incomplete file.
    /// </summary>
    private static string GetString(XmlNode node, string elementName) => node.SelectSingleNode(elementName).InnerText;

    /// <summary>
    /// Blank patterns count as invalid. Otherwise the pattern is compiled by matching it against an
    /// empty string, and an ArgumentException marks it invalid. For example, "[a-" returns false
    /// and "^\d+$" returns true.
    /// </summary>
    private static bool IsValidRegex(string pattern)
    {
      if (string.IsNullOrWhiteSpace(pattern))
        return false;
      try
      {
        Regex.Match("", pattern);
      }
      catch (ArgumentException)
      {
        return false;
      }
      return true;
    }
  }
}
