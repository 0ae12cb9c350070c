using ELNOVAN.CP.Betriebsdaten;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Betriebsdaten.Localization;
using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Betriebsdaten.Common
{
    public static class DaldaRiaHelper
    {
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static async Task ImportFromDaldaRiaAsync(BetriebsdatenViewModel mainViewModel, ELNOVAN.CP.Management.Management management, List<ELNOVAN.Common.Management.MandantSetting> mandantSettings,
            List<ELNOVAN.Common.Management.MandantSetting> mandantSettingsYear, ELNOVAN.CP.Betriebsdaten.Betriebsdaten betriebsdaten, bool forceImport = false)
        {
            try
            {
                var userSettings = await Task.Run(() => management.GetUserSettings(SecurityUserCache.Current.UserID));
                var dataPoolUser = userSettings.Find(u => u.Key == ELNOVAN.Common.Localization.UserSettingStrings.DataPoolUser);
                var importSetting = mandantSettings.Find(m => m.Key == ELNOVAN.Common.Localization.MandantSettingStrings.AteImportDialogShown);
                var lastImportSetting = mandantSettingsYear.Find(m => m.Key == ELNOVAN.Common.Localization.MandantSettingStrings.AteLastImport);
                var importDialogShown = false;
                if (!string.IsNullOrEmpty(importSetting?.Value))
                {
                    if (bool.TryParse(importSetting.Value, out bool result))
                    {
                        importDialogShown = result;
                    }
                }

                if (!string.IsNullOrEmpty(dataPoolUser?.Value))
                {
                    var hasDataOnDataPool = await betriebsdaten.HasDataFromDaldaRiaOnDataPoolAsync(SecurityUserCache.Current);
                    if (!importDialogShown && hasDataOnDataPool.HasData)
                    {
                        var dialogResult = DialogService.Current.ShowImportFromDaldaRiaDialog(mandantSettings);
                        if (dialogResult.Successful)
                        {
                            //Daten importieren
                            var mandantSettingsToSave = new List<ELNOVAN.Common.Management.MandantSetting>();
                            foreach (var item in dialogResult.SelectedItems)
                            {
                                string key = null;
                                switch (item.ItemType)
                                {
                                    case ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia.ImportFromDaldaRiaItemType.AnimalInventory:
                                        key = ELNOVAN.Common.Localization.MandantSettingStrings.AteTierregister;
                                        break;
                                    case ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia.ImportFromDaldaRiaItemType.GeneralInformation:
                                        key = ELNOVAN.Common.Localization.MandantSettingStrings.AteBetriebsdaten;
                                        break;
                                    case ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia.ImportFromDaldaRiaItemType.Parcels:
                                        key = ELNOVAN.Common.Localization.MandantSettingStrings.AteGrundstücke;
                                        break;
                                    case ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia.ImportFromDaldaRiaItemType.LandUse:
                                        key = ELNOVAN.Common.Localization.MandantSettingStrings.AteBodennutzung;
                                        break;
                                    case ELNOVAN.Common.Betriebsdaten.Model.ImportFromDaldaRia.ImportFromDaldaRiaItemType.Divisors:
                                        key = ELNOVAN.Common.Localization.MandantSettingStrings.AteDivisoren;
                                        break;
                                    default:
                                        break;
                                }

                                if (!string.IsNullOrEmpty(key))
                                {
                                    mandantSettingsToSave.Add(new ELNOVAN.Common.Management.MandantSetting
                                    {
                                        CreateTS = DateTime.Now,
                                        CreateUser = SecurityUserCache.Current.UserName,
                                        Key = key,
                                        Value = true.ToString(),
                                        MandantID = SecurityUserCache.Current.CurrentMandantID,
                                    });
                                }
                            }

                            mandantSettingsToSave.Add(new ELNOVAN.Common.Management.MandantSetting
                            {
                                CreateTS = DateTime.Now,
                                CreateUser = SecurityUserCache.Current.UserName,
                                MandantID = SecurityUserCache.Current.CurrentMandantID,
                                Key = ELNOVAN.Common.Localization.MandantSettingStrings.AteImportDialogShown,
                                Value = true.ToString()
                            });

                            mainViewModel.BusyContentName = BetriebsdatenLocalization.ImportFromDaldaRia;
                            await management.SaveMandantSettingsAsync(mandantSettingsToSave, SecurityUserCache.Current);
                            await betriebsdaten.ImportFromDaldaRiaAsync(SecurityUserCache.Current);

                            // The delivery time is recorded only once the import went through, so a failed import runs again.
                            mandantSettingsToSave.Clear();
                            mandantSettingsToSave.Add(new ELNOVAN.Common.Management.MandantSetting
                            {
                                CreateTS = DateTime.Now,
                                CreateUser = SecurityUserCache.Current.UserName,
                                MandantID = SecurityUserCache.Current.CurrentMandantID,
                                Key = ELNOVAN.Common.Localization.MandantSettingStrings.AteLastImport,
                                Jahr = SecurityUserCache.Current.CurrentYear,
                                Value = hasDataOnDataPool.LastDaldaRiaDeliveryTime.ToString()
                            });
                            await management.SaveMandantSettingsAsync(mandantSettingsToSave, SecurityUserCache.Current);
                            mainViewModel.BusyContentName = string.Empty;
                        }
                    }
                    else if (hasDataOnDataPool.HasData)
                    {
                        if (!forceImport)
                        {
                            //Nur von DaldaRia importieren, wenn noch keine Daten von DaldaRia da sind oder von DaldaRia neue Daten kamen.
                            if (!string.IsNullOrEmpty(lastImportSetting?.Value))
                            {
                                if (DateTime.TryParse(lastImportSetting.Value, out DateTime lastImportDate))
                                {
                                    var lastImportDatePlusMinute = lastImportDate.AddMinutes(1);
                                    if (!(lastImportDatePlusMinute < hasDataOnDataPool.LastDaldaRiaDeliveryTime))
                                    {
                                        return;
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }

                        mainViewModel.BusyContentName = BetriebsdatenLocalization.ImportFromDaldaRia;
                        await betriebsdaten.ImportFromDaldaRiaAsync(SecurityUserCache.Current);

                        var mandantSettingsToSave = new List<ELNOVAN.Common.Management.MandantSetting>();
                        mandantSettingsToSave.Add(new ELNOVAN.Common.Management.MandantSetting
                        {
                            CreateTS = DateTime.Now,
                            CreateUser = SecurityUserCache.Current.UserName,
                            MandantID = SecurityUserCache.Current.CurrentMandantID,
                            Jahr = SecurityUserCache.Current.CurrentYear,
                            Key = ELNOVAN.Common.Localization.MandantSettingStrings.AteLastImport,
                            Value = hasDataOnDataPool.LastDaldaRiaDeliveryTime.ToString()
                        });
                        await management.SaveMandantSettingsAsync(mandantSettingsToSave, SecurityUserCache.Current);
                        mainViewModel.BusyContentName = string.Empty;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warn($"ImportFromDaldaRiaAsync => Exception occured while importing from DaldaRia. Message: {ex.Message}, StackTrace: {ex.StackTrace}");
            }
        }
    }
}
