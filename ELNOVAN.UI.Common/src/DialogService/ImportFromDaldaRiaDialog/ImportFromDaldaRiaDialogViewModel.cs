/*
 * Builds the checklist of the DaldaRia import from the client settings passed in. The constructor
 * calls Add once per item type, in the order the items appear in SubItems. Add gets the type's
 * setting key from SettingKey, looks up that setting and derives the item's starting check state
 * from it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;

namespace ELNOVAN.UI.Common.DialogService.ImportFromDaldaRiaDialog
{
    /// <summary>
    /// Lists the parts that can be taken from DaldaRia. Each is checked as its Ate* client setting
    /// says; a part without a setting yet is checked.
    /// </summary>
    public class ImportFromDaldaRiaDialogViewModel : BaseViewModel
    {
        /// <summary>
        /// A null settings list is allowed; every item then starts checked.
        /// </summary>
        public ImportFromDaldaRiaDialogViewModel(List<MandantSetting> mandantSettings)
        {
            Add(mandantSettings, ImportFromDaldaRiaItemType.AnimalInventory, CommonLocalization.ImportFromDaldaRiaItemAnimalInventory);
            Add(mandantSettings, ImportFromDaldaRiaItemType.GeneralInformation, CommonLocalization.ImportFromDaldaRiaItemGeneralInformation);
            Add(mandantSettings, ImportFromDaldaRiaItemType.Parcels, CommonLocalization.ImportFromDaldaRiaItemParcels);
            Add(mandantSettings, ImportFromDaldaRiaItemType.LandUse, CommonLocalization.ImportFromDaldaRiaItemLandUse);
            Add(mandantSettings, ImportFromDaldaRiaItemType.Divisors, CommonLocalization.ImportFromDaldaRiaItemDivisors);
        }

        public ObservableCollection<ImportFromDaldaRiaItem> SubItems { get; } = new ObservableCollection<ImportFromDaldaRiaItem>();

        private void Add(List<MandantSetting> mandantSettings, ImportFromDaldaRiaItemType type, string displayText)
        {
            string key = SettingKey(type);
            // A type without a key, or a key absent from the list, gives no setting; with
            // duplicate keys, Find takes the first match.
            var setting = key == null ? null : mandantSettings?.Find(s => s.Key == key);
            // Only a value that parses as false unchecks the item: "false" or "False" unchecks,
            // while "true", an unparsable "0" or "no", or a missing setting leaves it checked.
            bool isChecked = setting == null || !bool.TryParse(setting.Value, out bool value) || value;
            SubItems.Add(new ImportFromDaldaRiaItem(displayText, type, isChecked));
        }

        /// <summary>
        /// Maps each item type to its Ate* setting key; any other type gets null, which Add treats
        /// as no setting, so that item starts checked.
        /// </summary>
        private static string SettingKey(ImportFromDaldaRiaItemType type)
        {
            switch (type)
            {
                case ImportFromDaldaRiaItemType.AnimalInventory:
                    return MandantSettingStrings.AteTierregister;
                case ImportFromDaldaRiaItemType.GeneralInformation:
                    return MandantSettingStrings.AteBetriebsdaten;
                case ImportFromDaldaRiaItemType.Parcels:
                    return MandantSettingStrings.AteGrundstücke;
                case ImportFromDaldaRiaItemType.LandUse:
                    return MandantSettingStrings.AteBodennutzung;
                case ImportFromDaldaRiaItemType.Divisors:
                    return MandantSettingStrings.AteDivisoren;
                default:
                    return null;
            }
        }
    }
}
