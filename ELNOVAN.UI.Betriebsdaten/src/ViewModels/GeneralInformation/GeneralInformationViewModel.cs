/*
 * Drives the general information page of the Betriebsdaten screen. It first fills eight
 * AtEigenschaft choice lists, then reads the Mandant settings that pick an entry in seven of them
 * plus four free-text Zusatz fields, and finally reads the global divisors and the DaldaRia lock
 * flag. This order matters because settings and divisors are resolved by element code against
 * lists that must already be filled. Activation builds the Save and Cancel menu entries, plus a
 * DaldaRia entry for administrators; Cancel simply reloads everything. A PropertyChanged handler
 * keeps Arbeitskrafteinheiten in step with entered working days, and a command fetches the company
 * type from the data pool and lets the user accept it.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Betriebsdaten.Commands.GeneralInformation;
using ELNOVAN.UI.Betriebsdaten.Common;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Extensions;
using ELNOVAN.UI.Common.ViewModels;
using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Telerik.ReportViewer.Common;

namespace ELNOVAN.UI.Betriebsdaten.ViewModels.GeneralInformation
{
  using DialogResources = ELNOVAN.UI.Betriebsdaten.Localization.BetriebsdatenLocalization;
  using CommonResources = ELNOVAN.UI.Common.Localization.CommonLocalization;
  /// <summary>
  /// Represents the general information view model.
  /// </summary>
  public class GeneralInformationViewModel : BetriebsdatenOverviewViewModelBase
  {
    /// <summary>
    /// Logs the company-type request and the DaldaRia toggle.
    /// </summary>
    private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #region Variables

    /// <summary>
    /// Each ...List holds the choices filled by LoadDataAsync, and the paired field holds the
    /// selected entry, which is either an item of that list or null.
    /// </summary>
    private readonly ObservableCollection<AtEigenschaft> produktionKatasterZoneList = new ObservableCollection<AtEigenschaft>();
    private AtEigenschaft produktionKatasterZone;

    private readonly ObservableCollection<AtEigenschaft> produktionFormList = new ObservableCollection<AtEigenschaft>();
    private AtEigenschaft produktionForm;

    private readonly ObservableCollection<AtEigenschaft> betriebTypList = new ObservableCollection<AtEigenschaft>();
    private AtEigenschaft betriebTyp;

    private readonly ObservableCollection<AtEigenschaft> regionList = new ObservableCollection<AtEigenschaft>();
    private AtEigenschaft region;

    private readonly ObservableCollection<AtEigenschaft> groesseList = new ObservableCollection<AtEigenschaft>();
    private AtEigenschaft groesse;

    private readonly ObservableCollection<AtEigenschaft> eigentumVerhaeltnisList = new ObservableCollection<AtEigenschaft>();
    private AtEigenschaft eigentumVerhaeltnis;

    private readonly ObservableCollection<AtEigenschaft> landbauformStatistikList = new ObservableCollection<AtEigenschaft>();
    private AtEigenschaft landbauformStatistik;

    /// <summary>
    /// Collects every setting that GetAtEigenschaft parsed to an element code; entries are appended
    /// on each load and nothing here removes them.
    /// </summary>
    private readonly List<MandantSetting> mandantSettings = new List<MandantSetting>();

    private readonly ObservableCollection<AtEigenschaft> globalDivisorBetriebList = new ObservableCollection<AtEigenschaft>();
    private AtEigenschaft globalDivisorBetrieb;

    /// <summary>
    /// Holds only divisors whose KostenkontoType is Globaldivisor; GetDivisorValue reads the totals
    /// below from this list.
    /// </summary>
    private readonly ObservableCollection<Divisor> divisorList = new ObservableCollection<Divisor>();
    private decimal? gveTotalEigene;
    private decimal? gveTotalAnwesend;
    private decimal? arbeitstageTotal;
    private decimal? arbeitskrafteinheitenTotal;
    private decimal? verbrauchereinheitenTotal;
    private string zusatz1;
    private string zusatz2;
    private string zusatz3;
    private string zusatz4;
    private ICommand saveCommand;
    private ICommand requestCompanyTypeCommand;
    private bool isSideMenuLoading;
    private bool isGeneralInformationFromDaldaRia;


    #endregion

    #region Constants

    /// <summary>
    /// Working days that make up one Arbeitskrafteinheit. Loading multiplies by it and
    /// OnPropertyChanged divides by it, so 1.5 units show as 420 days, and 350 entered days become
    /// 1.25 units.
    /// </summary>
    private static readonly decimal TotalWorkingDaysPerYear = 280;

    #endregion


    /// <summary>
    /// Initializes a new instance of the <see cref="GeneralInformationViewModel"/> class.
    /// </summary>
    /// <param name="betriebsdatenViewModel">Instance of the betriebsdaten view model.</param>
    public GeneralInformationViewModel(BetriebsdatenViewModel betriebsdatenViewModel) 
      : base(betriebsdatenViewModel) => SaveCommand = new SaveGeneralInformationCommand(this);

    #region Properties

    /// <summary>
    /// Returns the live list filled by GetAtEigenschaft, not a copy.
    /// </summary>
    public List<MandantSetting> MandantSettings => mandantSettings;

    public ObservableCollection<AtEigenschaft> ProduktionKatasterZoneList => produktionKatasterZoneList;

    public AtEigenschaft ProduktionKatasterZone
    {
      get => produktionKatasterZone;
      set => Set(() => ProduktionKatasterZone, ref produktionKatasterZone, value);
    }

    public ObservableCollection<AtEigenschaft> ProduktionFormList => produktionFormList;

    public AtEigenschaft ProduktionForm
    {
      get => produktionForm;
      set => Set(() => ProduktionForm, ref produktionForm, value);
    }

    public ObservableCollection<Divisor> DivisorList => divisorList;

    public ObservableCollection<AtEigenschaft> GlobalDivisorBetriebList => globalDivisorBetriebList;

    public AtEigenschaft GlobalDivisorBetrieb
    {
      get => globalDivisorBetrieb;
      set => Set(() => GlobalDivisorBetrieb, ref globalDivisorBetrieb, value);
    }

    public decimal? GveTotalEigene
    {
      get => gveTotalEigene;
      set => Set(() => GveTotalEigene, ref gveTotalEigene, value);
    }

    public decimal? GveTotalAnwesend
    {
      get => gveTotalAnwesend;
      set => Set(() => GveTotalAnwesend, ref gveTotalAnwesend, value);
    }

    /// <summary>
    /// Changes to this value are watched by OnPropertyChanged, which derives
    /// ArbeitskrafteinheitenTotal from it.
    /// </summary>
    public decimal? ArbeitstageTotal
    {
      get => arbeitstageTotal;
      set => Set(() => ArbeitstageTotal, ref arbeitstageTotal, value);
    }

    public decimal? ArbeitskrafteinheitenTotal
    {
      get => arbeitskrafteinheitenTotal;
      set => Set(() => ArbeitskrafteinheitenTotal, ref arbeitskrafteinheitenTotal, value);
    }

    public decimal? VerbrauchereinheitenTotal
    {
      get => verbrauchereinheitenTotal;
      set => Set(() => VerbrauchereinheitenTotal, ref verbrauchereinheitenTotal, value);
    }

    public string Zusatz1
    {
      get => zusatz1;
      set => Set(() => Zusatz1, ref zusatz1, value);
    }

    public string Zusatz2
    {
      get => zusatz2;
      set => Set(() => Zusatz2, ref zusatz2, value);
    }

    public string Zusatz3
    {
      get => zusatz3;
      set => Set(() => Zusatz3, ref zusatz3, value);
    }

    public string Zusatz4
    {
      get => zusatz4;
      set => Set(() => Zusatz4, ref zusatz4, value);
    }

    public ObservableCollection<AtEigenschaft> BetriebTypList => betriebTypList;

    public AtEigenschaft BetriebTyp
    {
      get => betriebTyp;
      set => Set(() => BetriebTyp, ref betriebTyp, value);
    }

    public ObservableCollection<AtEigenschaft> RegionList => regionList;

    public AtEigenschaft Region
    {
      get => region;
      set => Set(() => Region, ref region, value);
    }

    public ObservableCollection<AtEigenschaft> GroesseList => groesseList;

    public AtEigenschaft Groesse
    {
      get => groesse;
      set => Set(() => Groesse, ref groesse, value);
    }

    public ObservableCollection<AtEigenschaft> EigentumVerhaeltnisList => eigentumVerhaeltnisList;

    public AtEigenschaft EigentumVerhaeltnis
    {
      get => eigentumVerhaeltnis;
      set => Set(() => EigentumVerhaeltnis, ref eigentumVerhaeltnis, value);
    }

    public ObservableCollection<AtEigenschaft> LandbauformStatistikList => landbauformStatistikList;

    public AtEigenschaft LandbauformStatistik
    {
      get => landbauformStatistik;
      set => Set(() => LandbauformStatistik, ref landbauformStatistik, value);
    }


    #endregion

    #region Operational Properties

    /// <summary>
    /// Marks a load started by InitDataAsync; LoadAllDataAsync reads it to decide whether to leave
    /// the busy indicator on.
    /// </summary>
    internal bool IsSideMenuLoading { get => isSideMenuLoading; set => base.Set(ref isSideMenuLoading, value); }

    /// <summary>
    /// The data is locked when the base class locks it, or when the general information is marked
    /// as coming from DaldaRia.
    /// </summary>
    public override bool FarmdataLocked => base.FarmdataLocked || IsGeneralInformationFromDaldaRia;

    /// <summary>
    /// Loaded from the AteBetriebsdaten setting and changed by
    /// ChangeGeneralInformationCreatedInDaldaRiaAsync; FarmdataLocked is computed from it.
    /// </summary>
    public bool IsGeneralInformationFromDaldaRia
    {
      get => isGeneralInformationFromDaldaRia;
      private set => base.Set(ref isGeneralInformationFromDaldaRia, value);
    }

    public ICommand SaveCommand
    {
      get => saveCommand;
      private set => Set(() => SaveCommand, ref saveCommand, value);
    }

    /// <summary>
    /// Stays null until ActivateAsync assigns it, and every activation replaces it with a new
    /// instance.
    /// </summary>
    public ICommand RequestCompanyTypeCommand
    {
      get => requestCompanyTypeCommand;
      private set => base.Set(ref requestCompanyTypeCommand, value);
    }



    #endregion

    #region Methods
    
    /// <inheritdoc />
    public override void Activated()
    {
      base.Activated();

      // Called without awaiting, so Activated returns before the data and menu entries are in
      // place.
      ActivateAsync();
    }


    /// <inheritdoc />
    protected override async Task ActivateAsync()
    {
      await base.ActivateAsync();

      // Data is loaded before the menu entries are added.
      await LoadAllDataAsync();

      AddMenuEntry(new MenuViewModel(
        DialogResources.Save,
        SaveCommand)
      {
        Tag = CommonResources.Save
      });

      // Cancel discards unsaved edits by reloading every list, setting and divisor.
      AddMenuEntry(new MenuViewModel(
        DialogResources.Cancel,
        new RelayCommand(async p =>
        {
          await LoadAllDataAsync();
        })));

      // The DaldaRia menu is offered only to users with the BetriebsdatenAdministration role.
      if (SecurityUserCache.Current.CheckAccess(Role.BetriebsdatenAdministration))
      {
        // Activation runs again after every lock toggle, so the header check keeps the DaldaRia
        // menu from being added twice.
        if (!BetriebsdatenViewModel.Menu.Any(m => m.Header == DialogResources.DaldaRia))
        {
          MenuViewModel daldaRiaMenu = new MenuViewModel(
             DialogResources.DaldaRia
          );

          // The checkable item takes its checked state from the flag when the item is created;
          // invoking it toggles the flag through ChangeGeneralInformationCreatedInDaldaRiaAsync.
          daldaRiaMenu.SubItems.Add(new MenuViewModel(
            DialogResources.GeneralInformationInDaldaRia,
            new RelayCommand(async p =>
            {
              await ChangeGeneralInformationCreatedInDaldaRiaAsync();
            }),
            isCheckable: true,
            isChecked: IsGeneralInformationFromDaldaRia));

          BetriebsdatenViewModel.Menu.Add(daldaRiaMenu);
        }
      }

      RequestCompanyTypeCommand = new RelayCommand(async p =>
      {
        await RequestCompanyTypeAsync();
      });
    }
    
    /// <inheritdoc />
    public override void Deactivated()
    {
      base.Deactivated();

      // Removes one subscription of the handler that LoadAllDataAsync adds.
      this.PropertyChanged -= OnPropertyChanged;
    }

    protected override async Task InitDataAsync()
    {
      // With the flag set before loading, LoadAllDataAsync leaves IsBusy on when it finishes.
      IsSideMenuLoading = true;

      await LoadAllDataAsync();

      IsSideMenuLoading = false;
    }

    private async Task LoadAllDataAsync()
    {
      BetriebsdatenViewModel.IsBusy = true;
      try
      {

      // Lists load one after another and before the settings and divisors, because
      // LoadMandantSettings and LoadDivisors look up selections by element code in these lists; a
      // list that is still empty makes its selection resolve to null.
      await LoadDataAsync(ProduktionKatasterZoneList, AtEigenschaftHelper.GetProductionKatastarZones);
      await LoadDataAsync(ProduktionFormList, AtEigenschaftHelper.GetProductionForms);
      await LoadDataAsync(BetriebTypList, AtEigenschaftHelper.GetOperationTypes);
      await LoadDataAsync(RegionList, AtEigenschaftHelper.GetRegions);
      await LoadDataAsync(GroesseList, AtEigenschaftHelper.GetSizes);
      await LoadDataAsync(EigentumVerhaeltnisList, AtEigenschaftHelper.GetPropertyRelations);
      await LoadDataAsync(LandbauformStatistikList, AtEigenschaftHelper.GetAgriculturalStatistics);
      await LoadDataAsync(GlobalDivisorBetriebList, AtEigenschaftHelper.GetGlobalDivisorBetriebUnit);

      await LoadMandantSettings();
      await LoadDivisors();

      // Attached only after the loads, so values assigned during the first load do not run the
      // recalculation; each call of this method adds another subscription.
      PropertyChanged += OnPropertyChanged;

      }
      finally
      {
        // Keeps the indicator on while IsSideMenuLoading is still true, as in a load started by
        // InitDataAsync, and clears it otherwise.
        BetriebsdatenViewModel.IsBusy = IsSideMenuLoading;
      }
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      if (propertyChangedEventArgs.PropertyName == GetPropertyName(() => ArbeitstageTotal))
      {
        // Divides days by 280 and rounds to two places: 100 days gives 0.357…, which becomes 0.36
        // units. GetDecimal turns the nullable quotient into a plain decimal before rounding.
        ArbeitskrafteinheitenTotal = Math.Round(
          ((ArbeitstageTotal / TotalWorkingDaysPerYear) as decimal?).GetDecimal(),
          2);
      }

      if (propertyChangedEventArgs.PropertyName == nameof(IsGeneralInformationFromDaldaRia))
      {
        // FarmdataLocked is computed from the flag, so a change to the flag is forwarded as a
        // FarmdataLocked change.
        OnPropertyChanged(nameof(FarmdataLocked));
      }
    }

    private async Task LoadDataAsync(
      ObservableCollection<AtEigenschaft> property,
      Func<int, int, List<AtEigenschaft>> loadMethod)
    {
      // Clearing first makes a reload replace the entries instead of appending to them; a null
      // result leaves the list empty.
      property.Clear();

      // The loader runs on the thread pool with the user's language code and current year; the
      // results are added only after the await.
      List<AtEigenschaft> result = await Task.Run(() => loadMethod(
        SecurityUserCache.Current.LanguageCode,
        SecurityUserCache.Current.CurrentYear));

      result?.ForEach(property.Add);
    }

    private async Task LoadMandantSettings()
    {
      var management = new Management();

      // Settings for the current year supply the seven selections and the Zusatz texts.
      var loadedMandantSettings = await Task.Run(() =>
        management.GetMandantSettings(SecurityUserCache.Current, SecurityUserCache.Current.CurrentYear));

      // Each selection is null when its key has no setting, its value is not an integer, or no
      // list item has that element code.
      ProduktionKatasterZone = GetAtEigenschaft(
        loadedMandantSettings,
        MandantSettingStrings.Produktionskatasterzone,
        ProduktionKatasterZoneList);
      ProduktionForm = GetAtEigenschaft(
        loadedMandantSettings,
        MandantSettingStrings.Produktionsform,
        ProduktionFormList);
      BetriebTyp = GetAtEigenschaft(
        loadedMandantSettings,
        MandantSettingStrings.StatistikZuordnungBetriebstyp,
        BetriebTypList);
      Region = GetAtEigenschaft(
        loadedMandantSettings,
        MandantSettingStrings.StatistikZuordnungRegion,
        RegionList);
      Groesse = GetAtEigenschaft(
        loadedMandantSettings,
        MandantSettingStrings.StatistikZuordnungGroesse,
        GroesseList);
      EigentumVerhaeltnis = GetAtEigenschaft(
        loadedMandantSettings,
        MandantSettingStrings.StatistikZuordnungEigentumsverhaeltnis,
        EigentumVerhaeltnisList);
      LandbauformStatistik = GetAtEigenschaft(
        loadedMandantSettings,
        MandantSettingStrings.StatistikZuordnungLandbauform,
        LandbauformStatistikList);

      Zusatz1 = GetString(loadedMandantSettings, MandantSettingStrings.Zusatz1);
      Zusatz2 = GetString(loadedMandantSettings, MandantSettingStrings.Zusatz2);
      Zusatz3 = GetString(loadedMandantSettings, MandantSettingStrings.Zusatz3);
      Zusatz4 = GetString(loadedMandantSettings, MandantSettingStrings.Zusatz4);

      // The DaldaRia flag comes from a second query made without the year argument.
      IsGeneralInformationFromDaldaRia = (await Task.Run(() =>
        management.GetMandantSettings(SecurityUserCache.Current)))
        .GetBoolValue(MandantSettingStrings.AteBetriebsdaten);

      // FarmdataLocked is computed, so its change is raised explicitly once the flag has been
      // loaded.
      OnPropertyChanged(nameof(FarmdataLocked));
    }

    private async Task LoadDivisors()
    {
      // Loads all divisors for the current year; only the global ones are kept below.
      var divisoren = await new ELNOVAN.CP.Betriebsdaten.Betriebsdaten().GetDivisorenListAsync(
        SecurityUserCache.Current,
        SecurityUserCache.Current.CurrentYear);

      DivisorList.Clear();

      divisoren.Where(d => d.KostenkontoType == (int)ELNOVAN.Common.Enums.DivisorKostenkontoTypeEnum.Globaldivisor).ToList().ForEach(DivisorList.Add);

      // Each total is null when no divisor of that type was loaded.
      GveTotalEigene = GetDivisorValue(DivisorType.GVETotalEigene);
      GveTotalAnwesend = GetDivisorValue(DivisorType.GVETotalAnwesend);
      ArbeitskrafteinheitenTotal = GetDivisorValue(DivisorType.Arbeitskrafteinheiten);
      VerbrauchereinheitenTotal = GetDivisorValue(DivisorType.Verbrauchereinheiten);

      // Working days are derived rather than loaded: 1.5 units times 280 gives 420, and a null
      // unit value gives null.
      ArbeitstageTotal = ArbeitskrafteinheitenTotal * TotalWorkingDaysPerYear;

      // The Text of the Divisor_V entry is matched against the ElementCode of the
      // GlobalDivisorBetrieb choices; if no such divisor exists, the current selection is left
      // unchanged.
      var globalDivisor = DivisorList.Find(d => d.Type == (int)DivisorType.Divisor_V);
      if (globalDivisor != null)
      {
        GlobalDivisorBetrieb = GlobalDivisorBetriebList.Find(g => g.ElementCode == globalDivisor.Text);
      }
    }

    /// <summary>
    /// Finds the setting by key, parses its value as an integer element code and returns the list
    /// item with that code; for example, the value "3" selects the item whose ElementCode is 3. The
    /// setting is added to MandantSettings whenever it parses, even if no list item matches.
    /// </summary>
    private AtEigenschaft GetAtEigenschaft(List<MandantSetting> loadedMandantSettings, string keyName, ObservableCollection<AtEigenschaft> list)
    {
      if (loadedMandantSettings.Any())
      {
        int elementCode = 0;
        MandantSetting setting = loadedMandantSettings.Find(m => m.Key == keyName);

        if (setting != null && int.TryParse(setting.Value, out elementCode))
        {
          MandantSettings.Add(setting);

          return list.Find(a => a.ElementCode == elementCode);
        }
      }

      return null;
    }

    /// <summary>
    /// Returns the raw value for the key, or null when there are no settings or the key is missing.
    /// </summary>
    private string GetString(List<MandantSetting> loadedMandantSettings, string keyName)
    {
      if (loadedMandantSettings.Any())
      {
        MandantSetting setting = loadedMandantSettings.Find(m => m.Key == keyName);

        return setting?.Value;
      }

      return null;
    }

    #region Get divisor methods

    /// <summary>
    /// Returns the value of the first loaded divisor of the given type, or null when there is none.
    /// </summary>
    private decimal? GetDivisorValue(DivisorType divisorType)
    {
      Divisor divisor = DivisorList.Find(d => d.Type == (int)divisorType);
      if (divisor == null)
      {
        return null;
      }

      return divisor.Value;
    }

    #endregion

    /// <summary>
    /// Asks the data pool for the company type and compares it with the current BetriebTyp. There
    /// are three cases: none selected, a different one selected, or the same one selected. Only the
    /// first two can change BetriebTyp, and only after the user confirms.
    /// </summary>
    private async Task RequestCompanyTypeAsync()
    {
      try
      {
        BetriebsdatenViewModel.IsBusy = true;

        Log.Info($"{nameof(RequestCompanyTypeAsync)} => Started to get company type from the datapool.");

        var result = await new ELNOVAN.CP.Betriebsdaten.Betriebsdaten().GetCompanyTypeFromDataPoolAsync(SecurityUserCache.Current);

        Log.Info($"{nameof(RequestCompanyTypeAsync)} => Finished getting the company type from the datapool. Successful: {result.Successful}, CompanyTypeNr: {result.CompanyTypeNr}");

        // A null result and an unsuccessful result both end in the same alert.
        if (result != null)
        {
          if (result.Successful == true)
          {
            var companyTypeNr = result.CompanyTypeNr;
            // newCompanyType is null when the returned number is not in BetriebTypList; the dialog
            // texts then receive a null code and text.
            var newCompanyType = BetriebTypList.Find(b => b.ElementCode == companyTypeNr);

            if (BetriebTyp == null)
            {
              if (DialogService.Current.Confirm(
              string.Format(DialogResources.SelectNewCompanyType, newCompanyType?.ElementCode, newCompanyType?.Text),
              DialogResources.SelectNewCompanyTypeTitle))
              {
                // Looks the item up again by number, which gives the same item as newCompanyType.
                BetriebTyp = BetriebTypList.Find(b => b.ElementCode == companyTypeNr);
              }
            }
            else if (BetriebTyp?.ElementCode != companyTypeNr)
            {
              if (DialogService.Current.Confirm(
                string.Format(DialogResources.SelectChangedCompanyType, BetriebTyp?.ElementCode, BetriebTyp?.Text, newCompanyType?.ElementCode, newCompanyType?.Text),
                DialogResources.SelectChangedCompanyTypeTitle))
              {
                BetriebTyp = newCompanyType;
              }
            }
            else
            {
              // Only informs the user; the answer is ignored and BetriebTyp stays as it is.
              DialogService.Current.Confirm(
                string.Format(DialogResources.SelectCompanyTypeSameExists, newCompanyType?.ElementCode, newCompanyType?.Text),
                DialogResources.SelectCompanyTypeSameExistsTitle);
            }
          }
          else
          {
            DialogService.Current.Alert(
              DialogResources.SelectNewCompanyTypeNotSuccessful,
              DialogResources.SelectNewCompanyTypeNotSuccessfulTitle);
          }
        }
        else
        {
          DialogService.Current.Alert(
            DialogResources.SelectNewCompanyTypeNotSuccessful,
            DialogResources.SelectNewCompanyTypeNotSuccessfulTitle);
        }
      }
      catch(Exception exception)
      {
        // Any exception from the request is logged as a warning and shown with the same alert as
        // an unsuccessful result.
        Log.Warn("RequestCompanyTypeAsync => Failed to get company type due to an exception. " +
          "Message: " + exception.Message + ", StackTrace: " + exception.StackTrace);

        DialogService.Current.Alert(
            DialogResources.SelectNewCompanyTypeNotSuccessful,
            DialogResources.SelectNewCompanyTypeNotSuccessfulTitle);
      }
      finally
      {
        // Clears the busy indicator unconditionally, unlike LoadAllDataAsync, which looks at
        // IsSideMenuLoading.
        BetriebsdatenViewModel.IsBusy = false;
      }
    }

    /// <summary>
    /// Toggles the DaldaRia flag for the current Mandant. The new value is saved as the
    /// AteBetriebsdaten setting, then applied locally, and then the view is deactivated and
    /// activated again so its menus and data are rebuilt.
    /// </summary>
    private async Task ChangeGeneralInformationCreatedInDaldaRiaAsync()
    {
      try
      {
        BetriebsdatenViewModel.IsBusy = true;
        Log.Debug($"{nameof(ChangeGeneralInformationCreatedInDaldaRiaAsync)} => Change general information created in daldaria to {!IsGeneralInformationFromDaldaRia}");

        // The new state is saved first, and the flag is flipped only after saving succeeded.
        bool newIsGeneralInformationFromDaldaRia = !IsGeneralInformationFromDaldaRia;

        Management management = new Management();

        Log.Debug($"{nameof(ChangeGeneralInformationCreatedInDaldaRiaAsync)} => Start to save general information mandant setting to database.");
        await management.SaveMandantSettingsAsync(
          new List<MandantSetting>()
          {
            new MandantSetting
            {
              // The bool is stored in its string form, True or False.
              Key = MandantSettingStrings.AteBetriebsdaten,
              Value = newIsGeneralInformationFromDaldaRia.ToString(),
              MandantID = SecurityUserCache.Current.CurrentMandantID
            }
          },
          SecurityUserCache.Current
        );
        Log.Debug($"{nameof(ChangeGeneralInformationCreatedInDaldaRiaAsync)} => Finished saving general information mandant setting to database.");
        IsGeneralInformationFromDaldaRia = newIsGeneralInformationFromDaldaRia;

        OnPropertyChanged(nameof(FarmdataLocked));
        Log.Debug($"{nameof(ChangeGeneralInformationCreatedInDaldaRiaAsync)} => Changed property '{nameof(ChangeGeneralInformationCreatedInDaldaRiaAsync)}'.");

        // Deactivating first removes one handler subscription; ActivateAsync then reloads the
        // data, which adds one again.
        Deactivated();
        await ActivateAsync();
      }
      catch (Exception ex)
      {
        // A failed save is only logged; because the flag is assigned after the save, it keeps its
        // old value.
        Log.Error($"{nameof(ChangeGeneralInformationCreatedInDaldaRiaAsync)} => Exception occured while saving general information setting. Message: {ex.Message}, StackTrace: {ex.StackTrace}");
      }
      finally
      {
        // The busy indicator is cleared whether or not the save succeeded.
        BetriebsdatenViewModel.IsBusy = false;
      }
    }

    #endregion
  }
}
