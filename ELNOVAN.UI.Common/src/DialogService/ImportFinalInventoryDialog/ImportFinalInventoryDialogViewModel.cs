/*
 * Builds the item list of the final-inventory import from the client's settings. The constructor
 * adds one ImportFinalInventoryItem per part in a fixed order, and for each part it looks up the
 * matching Ate* setting to decide whether the part is left to DaldaRia. Parts that have no such
 * setting are always offered normally.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ELNOVAN.Common.Betriebsdaten.Model.ImportFinalInventory;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Common.DialogService.ImportFinalInventoryDialog
{
    /// <summary>
    /// Lists the parts of last year's data that can be taken over. A part the client takes from
    /// DaldaRia (its Ate* client setting is true) is neither offered checked nor changeable, because
    /// the DaldaRia import fills it.
    /// </summary>
    public class ImportFinalInventoryDialogViewModel : BaseViewModel
    {
        public ImportFinalInventoryDialogViewModel(List<MandantSetting> mandantSettings)
        {
            // These eight Add calls fix the order of SubItems.
            Add(mandantSettings, ImportFinalInventoryItemType.StockInventory, CommonLocalization.ImportFinalInventoryItemStockInventory);
            Add(mandantSettings, ImportFinalInventoryItemType.AnimalInventory, CommonLocalization.ImportFinalInventoryItemAnimalInventory);
            Add(mandantSettings, ImportFinalInventoryItemType.Demands, CommonLocalization.ImportFinalInventoryItemDemands);
            Add(mandantSettings, ImportFinalInventoryItemType.GeneralInformation, CommonLocalization.ImportFinalInventoryItemGeneralInformation);
            Add(mandantSettings, ImportFinalInventoryItemType.Parcels, CommonLocalization.ImportFinalInventoryItemParcels);
            Add(mandantSettings, ImportFinalInventoryItemType.LandUse, CommonLocalization.ImportFinalInventoryItemLandUse);
            Add(mandantSettings, ImportFinalInventoryItemType.Divisors, CommonLocalization.ImportFinalInventoryItemDivisors);
            Add(mandantSettings, ImportFinalInventoryItemType.Delivery, CommonLocalization.ImportFinalInventoryItemDelivery);
        }

        public ObservableCollection<ImportFinalInventoryItem> SubItems { get; } = new ObservableCollection<ImportFinalInventoryItem>();

        private void Add(List<MandantSetting> mandantSettings, ImportFinalInventoryItemType type, string displayText)
        {
            // The same negated value is passed for both item flags, so the two flags never differ.
            bool fromDaldaRia = IsSet(mandantSettings, DaldaRiaSettingKey(type));
            SubItems.Add(new ImportFinalInventoryItem(displayText, type, !fromDaldaRia, !fromDaldaRia));
        }

        /// <summary>
        /// Only five of the eight types have a setting; StockInventory, Demands and Delivery fall
        /// to default, return null and are never treated as DaldaRia parts.
        /// </summary>
        private static string DaldaRiaSettingKey(ImportFinalInventoryItemType type)
        {
            switch (type)
            {
                case ImportFinalInventoryItemType.AnimalInventory:
                    return MandantSettingStrings.AteTierregister;
                case ImportFinalInventoryItemType.GeneralInformation:
                    return MandantSettingStrings.AteBetriebsdaten;
                case ImportFinalInventoryItemType.Parcels:
                    return MandantSettingStrings.AteGrundstücke;
                case ImportFinalInventoryItemType.LandUse:
                    return MandantSettingStrings.AteBodennutzung;
                case ImportFinalInventoryItemType.Divisors:
                    return MandantSettingStrings.AteDivisoren;
                default:
                    return null;
            }
        }

        private static bool IsSet(List<MandantSetting> mandantSettings, string key)
        {
            // A null key or a null settings list gives no setting. Find takes the first entry with
            // that key, so a later duplicate key is ignored.
            var setting = key == null ? null : mandantSettings?.Find(s => s.Key == key);
            // Only a value that bool.TryParse reads as true counts, for example "True" or "true";
            // "1", "yes" or any other unparsable value leaves the part offered.
            return setting != null && bool.TryParse(setting.Value, out bool value) && value;
        }
    }
}
