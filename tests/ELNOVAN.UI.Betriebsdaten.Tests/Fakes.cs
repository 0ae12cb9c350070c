using System.Collections.Generic;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.DialogService.ImportFromDaldaRiaDialog;

namespace ELNOVAN.UI.Betriebsdaten.Tests
{
    // The host side of the tests: App.config maps the services to these. Each re-implements its interface over the
    // real facade and answers only what the tests call.

    /// <summary>
    /// The client's land use, plots, divisors, inventory and deliveries of the year on the server; saves are recorded.
    /// </summary>
    public class FakeBetriebsdaten : CP.Betriebsdaten.Betriebsdaten, IBetriebsdaten
    {
        /// <summary>
        /// These statics are shared by every instance and every test, and nothing in these classes
        /// clears them, so each test must set the values it depends on.
        /// </summary>
        public static List<Bodennutzung> LandUse = new List<Bodennutzung>();
        public static List<BodennutzungDetail> LandUseDetails = new List<BodennutzungDetail>();
        public static decimal FarmAreaOfPlots;
        public static List<Divisor> Divisors = new List<Divisor>();
        public static List<Inventar> Inventory = new List<Inventar>();
        public static List<Lieferung> Deliveries = new List<Lieferung>();
        /// <summary>
        /// Records every object passed to any of the save methods below, in call order, including
        /// inventory entries that are refused.
        /// </summary>
        public static List<object> Saved = new List<object>();

        public new Task<List<Bodennutzung>> GetBodennutzungListAsync(SecurityUser securityUser, int businessYear) => Task.FromResult(new List<Bodennutzung>(LandUse));

        public new Task<List<BodennutzungDetail>> GetBodennutzungDetailListAsync(SecurityUser securityUser, int businessYear) => Task.FromResult(new List<BodennutzungDetail>(LandUseDetails));

        public new Task<decimal> GetBetriebsflächeAusGrundstückenAsync(SecurityUser securityUser, int businessYear) => Task.FromResult(FarmAreaOfPlots);

        public new Task<List<Divisor>> GetDivisorenListAsync(SecurityUser securityUser, int businessYear) => Task.FromResult(new List<Divisor>(Divisors));

        /// <summary>
        /// Unlike the other getters, this one filters by account number. It ignores the year and
        /// the opening flag, so opening and closing inventory requests get the same entries.
        /// </summary>
        public new Task<List<Inventar>> GetInventarAsync(SecurityUser securityUser, string accountNumber, int businessYear, bool isOpeningInventory) => Task.FromResult(Inventory.FindAll(i => i.Konto == accountNumber));

        public new Task<List<Lieferung>> GetLieferungenListAsync(SecurityUser securityUser, int businessYear) => Task.FromResult(new List<Lieferung>(Deliveries));

        /// <summary>
        /// Answers no whatever years are passed, and so does the delete check below.
        /// </summary>
        public new Task<bool> CanCopyInventoryDataAsync(SecurityUser securityUser, int fromYear, int toYear) => Task.FromResult(false);

        public new Task<bool> CanDeleteInventoryDataAsync(SecurityUser securityUser, int yearToDelete) => Task.FromResult(false);

        /// <summary>
        /// Always reports that data is present, with a fixed delivery time.
        /// </summary>
        public new Task<HasDataOnDataPoolResult> HasDataFromDaldaRiaOnDataPoolAsync(SecurityUser securityUser) => Task.FromResult(new HasDataOnDataPoolResult { HasData = true, LastDaldaRiaDeliveryTime = new System.DateTime(2024, 3, 1) });

        /// <summary>
        /// The exception is thrown when the method is called, not stored in a returned task, so the
        /// caller's import path meets a TimeoutException at the call.
        /// </summary>
        public new Task<ImportFromDaldaRiaResult> ImportFromDaldaRiaAsync(SecurityUser securityUser) => throw new System.TimeoutException();

        public new Task<Divisor> SaveDivisorAsync(SecurityUser securityUser, Divisor divisor)
        {
            Saved.Add(divisor);
            return Task.FromResult(divisor);
        }

        /// <summary>
        /// Returns the stored object itself, or null when no entry has this id.
        /// </summary>
        public new Task<Inventar> GetSingleInventoryEntryAsync(SecurityUser securityUser, System.Guid inventoryId) => Task.FromResult(Inventory.Find(i => i.InventarID == inventoryId));

        // An entry without a count is refused with its error and not stored.
        public new Task<Inventar> SaveInventarEntryAsync(SecurityUser securityUser, Inventar inventar)
        {
            Saved.Add(inventar);
            // The entry is recorded before the check. A missing count puts the error on the entry
            // and leaves Inventory unchanged. A valid entry is added only if the list does not
            // already contain it, so saving it again creates no duplicate.
            if (inventar.Anzahl == null)
                inventar.Errors["Anzahl"] = new List<string> { "Anzahl fehlt" };
            else if (!Inventory.Contains(inventar))
                Inventory.Add(inventar);
            return Task.FromResult(inventar);
        }

        public new Task<Bodennutzung> SaveBodennutzungAsync(SecurityUser securityUser, Bodennutzung bodennutzung)
        {
            Saved.Add(bodennutzung);
            return Task.FromResult(bodennutzung);
        }

        public new Task<BodennutzungDetail> SaveBodennutzungDetailAsync(SecurityUser securityUser, BodennutzungDetail bodennutzungDetail)
        {
            Saved.Add(bodennutzungDetail);
            return Task.FromResult(bodennutzungDetail);
        }
    }

    /// <summary>
    /// The client's cost units on the server.
    /// </summary>
    public class FakeAccounting : CP.Accounting.Accounting, IAccounting
    {
        public static List<Kostenkonto> CostUnits = new List<Kostenkonto>();

        /// <summary>
        /// The active-only flag is ignored: every cost unit in the list is returned.
        /// </summary>
        public new List<Kostenkonto> GetCostUnits(System.Guid mandantID, bool loadOnlyActiveCostUnits = true) => new List<Kostenkonto>(CostUnits);
    }

    /// <summary>
    /// The client's settings on the server, the user's a DataPool login; saves succeed and are recorded.
    /// </summary>
    public class FakeManagement : CP.Management.Management, IManagement
    {
        public static List<MandantSetting> Settings = new List<MandantSetting>();
        public static List<MandantSetting> SavedSettings = new List<MandantSetting>();

        public new List<MandantSetting> GetMandantSettings(SecurityUser securityUser, int? year = null) => new List<MandantSetting>(Settings);

        /// <summary>
        /// Returns the same single setting for any user id.
        /// </summary>
        public new List<UserSetting> GetUserSettings(System.Guid userId) => new List<UserSetting> { new UserSetting { Key = UserSettingStrings.DataPoolUser, Value = "pool" } };

        public new Task<bool> SaveMandantSettingsAsync(List<MandantSetting> mandantSettings, SecurityUser securityUser)
        {
            // Every save succeeds. The settings are appended in order, and repeated saves keep
            // their duplicates.
            SavedSettings.AddRange(mandantSettings);
            return Task.FromResult(true);
        }
    }

    /// <summary>
    /// The DaldaRia import dialog confirmed with no area chosen; the other dialogs are the real ones.
    /// </summary>
    public class FakeDialogService : WpfDialogService, IDialogService
    {
        /// <summary>
        /// The passed settings are ignored, and the result is confirmed with an empty item list.
        /// </summary>
        public new ImportFromDaldaRiaDialogResult ShowImportFromDaldaRiaDialog(List<MandantSetting> mandantSettings) =>
            new ImportFromDaldaRiaDialogResult(true, new List<ImportFromDaldaRiaItem>());
    }
}
