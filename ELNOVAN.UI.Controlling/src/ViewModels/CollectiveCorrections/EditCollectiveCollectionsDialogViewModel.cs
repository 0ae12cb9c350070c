/*
 * View model for a dialog that applies one set of changes to many selected bookings at once.
 * Activated fills the account, cost unit and VAT lists from AccountsCache and hooks the view model
 * to its own PropertyChanged event. That handler keeps each checkbox in step with its value:
 * choosing a value ticks the box, and unticking a box clears the values. StartMultipleEditAsync
 * packs the ticked flags, the chosen values and the transitory amounts into a
 * MultipleAccountEntriesEdit together with SelectedBookings, sends it to Accounting, logs the
 * outcome and alerts on failures. IsBusy and HasEditedBookings report progress to the view.
 */
using ELNOVAN.CP.Accounting;
using ELNOVAN.Common;
using ELNOVAN.Common.Cashbook;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;
using log4net;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Controlling.ViewModels.CollectiveCorrections {
  public class EditCollectiveCollectionsDialogViewModel : BaseViewModel {

    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #region properties

    public ObservableCollection<Sachkonto> AllFinancialAccounts {
      get {
        // Each read builds a new collection from AllAccounts, keeping accounts with either
        // financial flag. It is a snapshot, and this class raises no change notification for it
        // when AllAccounts is refilled.
        return new ObservableCollection<Sachkonto>(AllAccounts?.Where(a => a.IsKontoFinanz || a.IsTitleFinanz));
      }
    }
    /// <summary>
    /// These collections are get-only and refilled in place by Activated, so bindings keep the same
    /// instance.
    /// </summary>
    public ObservableCollection<Sachkonto> AllAccounts { get; } = new ObservableCollection<Sachkonto>();
    public ObservableCollection<Kostenkonto> AllCostUnits { get; } = new ObservableCollection<Kostenkonto>();
    public ObservableCollection<Mehrwertsteuer> AllVatCodes { get; } = new ObservableCollection<Mehrwertsteuer>();
    public ObservableCollection<Buchung> SelectedBookings { get; } = new ObservableCollection<Buchung>();


    /// <summary>
    /// Both flags are read from CurrentMandant on every get rather than stored.
    /// </summary>
    public bool ShowVatCode { get { return SecurityUserCache.Current.CurrentMandant.ShowVatCode; } }
    public bool ShowCostUnit { get { return SecurityUserCache.Current.CurrentMandant.ShowCostUnit; } }
    /// <summary>
    /// The Nr strings are cleared together with their objects in the handler below, but
    /// StartMultipleEditAsync passes only the objects to the edit.
    /// </summary>
    public Sachkonto SelectedAccount { get { return selectedAccount; } set { Set(() => SelectedAccount, ref selectedAccount, value); } }
    public string SelectedAccountNr { get { return selectedAccountNr; } set { Set(() => SelectedAccountNr, ref selectedAccountNr, value); } }
    public Sachkonto SelectedContraAccount { get { return selectedContraAccount; } set { Set(() => SelectedContraAccount, ref selectedContraAccount, value); } }
    public string SelectedContraAccountNr { get { return selectedContraAccountNr; } set { Set(() => SelectedContraAccountNr, ref selectedContraAccountNr, value); } }
    public Kostenkonto SelectedCostUnit { get { return selectedCostUnit; } set { Set(() => SelectedCostUnit, ref selectedCostUnit, value); } }
    public string SelectedCostUnitNr { get { return selectedCostUnitNr; } set { Set(() => SelectedCostUnitNr, ref selectedCostUnitNr, value); } }
    public Mehrwertsteuer SelectedVat { get { return selectedVatCode; } set { Set(() => SelectedVat, ref selectedVatCode, value); } }


    public bool IsBusy { get { return isBusy; } set { Set(ref isBusy, value); } }
    /// <summary>
    /// These flags decide which fields the edit applies. They are copied unchanged into
    /// MultipleAccountEntriesEdit.
    /// </summary>
    public bool IsAccountChecked { get { return isAccountChecked; } set { Set(ref isAccountChecked, value); } }
    public bool IsContraAccountChecked { get { return isContraAccountChecked; } set { Set(ref isContraAccountChecked, value); } }
    public bool IsCostUnitChecked { get { return isCostUnitChecked; } set { Set(ref isCostUnitChecked, value); } }
    public bool IsVatCodeChecked { get { return isVatCodeChecked; } set { Set(ref isVatCodeChecked, value); } }
    public bool IsTransistoryBookingChecked { get { return isTransistoryBookingChecked; } set { Set(ref isTransistoryBookingChecked, value); } }

    /// <summary>
    /// Set to true after every save call that returns a result, including when some entries failed.
    /// It stays unchanged when an exception occurs.
    /// </summary>
    public bool HasEditedBookings { get { return hasEditedBookings; } set { Set(ref hasEditedBookings, value); } }


    /// <summary>
    /// Each is the negation of a lock flag on the current security user.
    /// </summary>
    public bool CanEditTransistoryBooking { get { return !SecurityUserCache.Current.FarmdataLocked; } }
    public bool CanEditTransistoryBookingPreviousYear { get { return !SecurityUserCache.Current.FarmdataLockedPreviousYear; } }

    /// <summary>
    /// Setting any of these three amounts ticks IsTransistoryBookingChecked through the handler,
    /// even when the new value is null.
    /// </summary>
    public decimal? TransistoryBookingCurrentYear { get { return transistoryBookingCurrentYear; } set { Set(ref transistoryBookingCurrentYear, value); } }
    public decimal? TransistoryBookingYearBefore { get { return transistoryBookingYearBefore; } set { Set(ref transistoryBookingYearBefore, value); } }
    public decimal? TransistoryBookingYearAfter { get { return transistoryBookingYearAfter; } set { Set(ref transistoryBookingYearAfter, value); } }

    #endregion




    /// <summary>
    /// Exceptions here are logged and not rethrown, and IsBusy is reset in finally whatever
    /// happens.
    /// </summary>
    public override void Activated() {
      base.Activated();

      try {
        base.Activated();

        IsBusy = true;

        AllAccounts.Clear();
        AccountsCache.AllActiveNominalAccounts.ForEach(n => AllAccounts.Add(n));
        AllCostUnits.Clear();
        AccountsCache.AllActiveCostUnits.ForEach(n => AllCostUnits.Add(n));
        AllVatCodes.Clear();
        AccountsCache.AllActiveVatCodes.ForEach(n => AllVatCodes.Add(n));

        // The handler is attached only here, so the checkbox sync starts only after the first
        // activation. It is attached once for each call.
        PropertyChanged += EditCollectiveCollectionsDialogViewModel_PropertyChanged;

      } catch (Exception e) {
        log.Warn($"Exception occured while activating collective correction. Message: {e.Message}, StackTrace: {e.StackTrace}");

      } finally {
        IsBusy = false;
      }
    }



    /// <summary>
    /// Works in two directions, and the re-entry it causes stops after one step. For example,
    /// choosing an account raises SelectedAccount, which sets IsAccountChecked to true. That change
    /// re-enters the handler, but because the box is now ticked nothing is cleared. Unticking the
    /// box sets SelectedAccount to null, which re-enters the handler, but a null value ticks
    /// nothing.
    /// </summary>
    private void EditCollectiveCollectionsDialogViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {

      if (e.PropertyName == nameof(IsAccountChecked) && !IsAccountChecked) {
        SelectedAccount = null;
        SelectedAccountNr = null;
      }

      if (e.PropertyName == nameof(IsContraAccountChecked) && !IsContraAccountChecked) {
        SelectedContraAccount = null;
        SelectedContraAccountNr = null;
      }

      if (e.PropertyName == nameof(IsCostUnitChecked) && !IsCostUnitChecked) {
        SelectedCostUnit = null;
        SelectedCostUnitNr = null;
      }

      if (e.PropertyName == nameof(IsVatCodeChecked) && !IsVatCodeChecked)
        SelectedVat = null;

      if (e.PropertyName == nameof(SelectedAccount) && SelectedAccount != null)
        IsAccountChecked = true;

      if (e.PropertyName == nameof(SelectedContraAccount) && SelectedContraAccount != null) {
        IsContraAccountChecked = true;
        // A contra account whose number starts with "285", for example "28500", also ticks the
        // cost unit box. Nothing here unticks it again when a different account is chosen.
        if (SelectedContraAccount.SachkontoNr.StartsWith("285"))
          IsCostUnitChecked = true;
      }


      if (e.PropertyName == nameof(SelectedCostUnit) && SelectedCostUnit != null)
        IsCostUnitChecked = true;

      if (e.PropertyName == nameof(SelectedVat) && SelectedVat != null)
        IsVatCodeChecked = true;

      // A change to any of the three amounts ticks the box. No path in this class unticks it
      // automatically.
      if (e.PropertyName == nameof(TransistoryBookingCurrentYear) ||
          e.PropertyName == nameof(TransistoryBookingYearAfter) ||
          e.PropertyName == nameof(TransistoryBookingYearBefore))
        IsTransistoryBookingChecked = true;

    }

    /// <summary>
    /// Copies the dialog state into one MultipleAccountEntriesEdit and saves it in a single call.
    /// Errors are reported through log entries and alerts rather than thrown to the caller.
    /// </summary>
    internal async Task StartMultipleEditAsync() {
      try {
        IsBusy = true;

        // A new Accounting instance is created for each save.
        var editCollective = new Accounting();

        var multipleEdit = new MultipleAccountEntriesEdit {
          IsAccountChecked = IsAccountChecked,
          IsContraAccountChecked = IsContraAccountChecked,
          IsCostUnitChecked = IsCostUnitChecked,
          IsVatCodeChecked = IsVatCodeChecked,
          IsTransistoryBookingChecked = IsTransistoryBookingChecked,

          Account = SelectedAccount,
          ContraAccount = SelectedContraAccount,
          CostUnit = SelectedCostUnit,
          VatCode = SelectedVat,
          VatRounding = SecurityUserCache.Current.CurrentMandant.VatRounding,

          TransistoryBookingYearBefore = TransistoryBookingYearBefore,
          TransistoryBookingCurrentYear = TransistoryBookingCurrentYear,
          TransistoryBookingYearAfter = TransistoryBookingYearAfter
        };

        // The copy from ToList means the edit's list does not change if SelectedBookings changes
        // after this line.
        SelectedBookings.ToList().ForEach(multipleEdit.AccoungEntriesToEdit.Add);

        log.Info($"Start editing multiple entries. Entry Count: {multipleEdit.AccoungEntriesToEdit.Count}, IsContraAccountChecked: {IsContraAccountChecked}, IsCostUnitChecked: {IsCostUnitChecked}" +
                 $", IsVatCodeChecked: {IsVatCodeChecked}, ContraAccount: {multipleEdit.ContraAccount?.SachkontoNr}, CostUnit: {multipleEdit.CostUnit?.KostenkontoNr}, VatCode: {multipleEdit.VatCode?.Code}");

        // The save returns lists of the entries that succeeded and the entries that failed. Both
        // lists are used below for counting and for building the message.
        var result = await editCollective.SaveMultipleAccountEntryAsync(SecurityUserCache.Current, multipleEdit);

        log.Info($"Finished editing multiple entries. Successful Count: {result.SuccessfullyEditedAccountEntries.Count}, FailedCount: {result.FailedToEditAccountEntries.Count}");

        // Each failed booking's combined error text is logged as a separate warning.
        if (result.FailedToEditAccountEntries.Any()) {
          log.Warn($"Some account entries could not be edited. Failed count: {result.FailedToEditAccountEntries.Count}");
          foreach (var buchung in result.FailedToEditAccountEntries)
            log.Warn(buchung.GetAllErrorsAsString());
        }

        // The alert text is built from up to four parts. For example, with 3 successes and 1
        // failure that has errors e1 and e2, it holds the success text formatted with 3, then the
        // failure header, then one line with the entry's date, text and "<br/>e1<br/>e2", then the
        // footer. When every entry succeeds the text is built but no alert is shown.
        var sb = new StringBuilder();
        if (result.SuccessfullyEditedAccountEntries.Any())
          sb.Append(string.Format(CommonLocalization.SuccessfulMultipleEditAccountEntries, result.SuccessfullyEditedAccountEntries.Count));
        if (result.FailedToEditAccountEntries.Any()) {
          sb.Append(CommonLocalization.FailedEditMultipleAccountEntries);

          foreach (var buchung in result.FailedToEditAccountEntries) {
            var builder = new StringBuilder();
            foreach (var error in buchung.GetAllErrors())
              builder.Append("<br/>" + error);

            sb.Append(string.Format(CommonLocalization.FailedEditMultipleAccountEntry, buchung.Buchungsdatum, buchung.Buchungstext, builder.ToString()));
          }
          sb.Append(CommonLocalization.FailedEditMultipleAccountEntriesFooter);

          HasEditedBookings = true;

          DialogService.Current.Alert(sb.ToString(), CommonLocalization.MultipleEditAccountEntriesHeader, true);
        }

        // Reached after every save call that returns, whether or not any entries failed.
        HasEditedBookings = true;

      } catch (Exception e) {
        // On any exception a generic error alert is shown instead of per-entry details.
        log.Warn($"An unknown exception occured while trying to edit multiple account entries. Message: {e.Message}, StackTrace: {e.StackTrace}");
        DialogService.Current.Alert(CommonLocalization.MultipleEditUnknownError, CommonLocalization.MultipleEditUnknownErrorTitle, false);

      } finally {
        // Runs on every path, so the busy state never stays set after this method ends.
        IsBusy = false;
      }
    }

    #region fields

    private bool isBusy;

    /// <summary>
    /// Backing fields for the selection properties, set through Set in their setters.
    /// </summary>
    private string selectedAccountNr;
    private Sachkonto selectedAccount;
    private string selectedContraAccountNr;
    private Sachkonto selectedContraAccount;
    private Kostenkonto selectedCostUnit;
    private string selectedCostUnitNr;
    private Mehrwertsteuer selectedVatCode;

    private bool isAccountChecked;
    private bool isContraAccountChecked;
    private bool isCostUnitChecked;
    private bool isVatCodeChecked;
    private bool isTransistoryBookingChecked;

    /// <summary>
    /// Nullable, so an amount the user never entered is passed to the edit as null.
    /// </summary>
    private decimal? transistoryBookingYearBefore;
    private decimal? transistoryBookingCurrentYear;
    private decimal? transistoryBookingYearAfter;

    private bool hasEditedBookings;
    #endregion
  }
}
