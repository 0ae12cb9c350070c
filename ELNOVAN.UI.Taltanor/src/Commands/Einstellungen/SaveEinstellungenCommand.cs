/*
 * Async command that saves the settings view model. The VAT code mapping list is saved only when
 * the current mandant has ShowVatCode set; five account settings are then saved as MandantSetting
 * key/value pairs. Both outcomes go into SaveEinstellungenCommandResult and become one alert:
 * success, a list of invalid mappings, or a general failure. An exception while saving is caught
 * and reported as the general failure, and the busy flag is cleared before any alert.
 */
using ELNOVAN.CP.Taltanor;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Taltanor.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ELNOVAN.UI.Taltanor.ViewModels.Einstellungen;

namespace ELNOVAN.UI.Taltanor.Commands.Einstellungen
{
    public class SaveEinstellungenCommand : BaseAsyncCommand
    {
        private readonly EinstellungenViewModel viewModel;

        public SaveEinstellungenCommand(EinstellungenViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            this.viewModel.TaltanorViewModel.IsBusy = true;

            SaveEinstellungenCommandResult res = null;
            try
            {
            var taltanor = new CP.Taltanor.Taltanor();

            // A null user or mandant counts as ShowVatCode off, and a result built with true is
            // used instead of saving. The save is called directly, not awaited, and gets a
            // snapshot of the list via ToList.
            var mwstZuordnungRes = SecurityUserCache.Current?.CurrentMandant?.ShowVatCode == true
                ? taltanor.SaveMwstCodeZuordnungList(SecurityUserCache.Current, this.viewModel.MwstCodeZuordnungList.ToList())
                : new ELNOVAN.Common.Taltanor.SaveMwstCodeZuordnungResult(true, null);

            var mandMan = new CP.Management.Management();

            // These five keys are the ones LoadEinstellungenCommand reads, so each saved value is
            // found on the next load.
            var mandSettings = new List<ELNOVAN.Common.Management.MandantSetting>();
            mandSettings.Add(new ELNOVAN.Common.Management.MandantSetting
            {
                Key = ELNOVAN.Common.Localization.MandantSettingStrings.TaltanorFinanzkonto,
                Value = this.viewModel.Finanzkonto
            });
            mandSettings.Add(new ELNOVAN.Common.Management.MandantSetting
            {
                Key = ELNOVAN.Common.Localization.MandantSettingStrings.TaltanorDefaultSachkonto,
                Value = this.viewModel.SachkontoVorgabe
            });
            mandSettings.Add(new ELNOVAN.Common.Management.MandantSetting
            {
                Key = ELNOVAN.Common.Localization.MandantSettingStrings.TaltanorDefaultKostenkonto,
                Value = this.viewModel.KostenkontoVorgabe
            });
            mandSettings.Add(new ELNOVAN.Common.Management.MandantSetting
            {
                Key = ELNOVAN.Common.Localization.MandantSettingStrings.TaltanorRabattSachkonto,
                Value = this.viewModel.SachkontoRabatt
            });
            mandSettings.Add(new ELNOVAN.Common.Management.MandantSetting
            {
                Key = ELNOVAN.Common.Localization.MandantSettingStrings.TaltanorRabattKostenkonto,
                Value = this.viewModel.KostenkontoRabatt
            });

            // If the mapping save throws, this line is never reached and nothing of the settings
            // is saved here.
            bool mandSettingsRes = await mandMan.SaveMandantSettingsAsync(mandSettings, SecurityUserCache.Current);

            res = new SaveEinstellungenCommandResult
            {
                SaveMandantSettingsResult = mandSettingsRes,
                SaveMwstCodeZuordnungResult = mwstZuordnungRes
            };
            }
            catch (Exception)
            {
                res = null;
            }
            finally
            {
                this.viewModel.TaltanorViewModel.IsBusy = false;
            }

            // res is null only when saving threw, which the else branch below reports.
            if (res != null)
            {
                // Both succeeding gives the success alert. A failed mapping save comes before a
                // failed settings save, so both failing shows the invalid-codes alert. Only a
                // settings failure gives the general failure alert.
                if (res.SaveMandantSettingsResult && res.SaveMwstCodeZuordnungResult.IsSuccess)
                {
                    DialogService.Current.Alert(TaltanorLocalization.SaveEinstellungenSuccessfully, TaltanorLocalization.SaveEinstellungenSuccessfullyTitle);
                }
                else if(!res.SaveMwstCodeZuordnungResult.IsSuccess)
                {
                    DialogService.Current.Alert(string.Format(TaltanorLocalization.CouldNotSaveMwstZuordnung, GetInvalidCodesAsString(res.SaveMwstCodeZuordnungResult.InvalidCodes)), TaltanorLocalization.CouldNotSaveMwstZuordnungTitle, true);
                }
                else
                {
                    DialogService.Current.Alert(TaltanorLocalization.SaveEinstellungenFailed, TaltanorLocalization.SaveEinstellungenFailedTitle);
                }
            }
            else
            {
                DialogService.Current.Alert(TaltanorLocalization.SaveEinstellungenFailed, TaltanorLocalization.SaveEinstellungenFailedTitle);
            }
        }

        /// <summary>
        /// Formats each invalid mapping with InvalidCode and appends the entries back to back; null
        /// input gives an empty string.
        /// </summary>
        private static string GetInvalidCodesAsString(List<ELNOVAN.Common.Taltanor.MwstCodeZuordnung> invalidCodes)
        {
            if (invalidCodes == null)
                return string.Empty;
            
            var sb = new StringBuilder();
            
            foreach (var invalidCode in invalidCodes)
            {
                // JalleroTwinMwst is looked up again in the static VatCodes by JalleroTwinMwstNr
                // before its display name is read. A blank number or a null VatCodes sets it to
                // null; this changes the passed objects.
                invalidCode.JalleroTwinMwst = string.IsNullOrWhiteSpace(invalidCode.JalleroTwinMwstNr)
                    ? null
                    : ELNOVAN.Common.Taltanor.MwstCodeZuordnung.VatCodes?.Find(v => v.Code == invalidCode.JalleroTwinMwstNr);

                // When JalleroTwinMwstDisplayName is blank, the raw JalleroTwinMwstNr is shown
                // instead.
                sb.Append(string.Format(TaltanorLocalization.InvalidCode,
                    invalidCode.TaltanorMwst,
                    invalidCode.TaltanorMwstDisplayName,
                    string.IsNullOrWhiteSpace(invalidCode.JalleroTwinMwstDisplayName) ? invalidCode.JalleroTwinMwstNr : invalidCode.JalleroTwinMwstDisplayName));
            }

            return sb.ToString();
        }

    }

    /// <summary>
    /// Pairs the two save outcomes that ExecuteAsync turns into an alert.
    /// </summary>
    public class SaveEinstellungenCommandResult
    {
        public ELNOVAN.Common.Taltanor.SaveMwstCodeZuordnungResult SaveMwstCodeZuordnungResult { get; set; }
        public bool SaveMandantSettingsResult { get; set; }
    }
}
