/*
 * Async command that fills the settings view model. When restoring defaults it first asks for
 * confirmation. It fetches the VAT code mapping list and the MandantSettings, loads all VAT codes
 * into the static MwstCodeZuordnung.VatCodes, then replaces the view model's mapping list. Five
 * account settings are copied in by key. The busy flag is raised for the fetch and cleared before
 * the view model is updated.
 */
using ELNOVAN.CP.Taltanor;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Taltanor.Localization;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ELNOVAN.UI.Taltanor.ViewModels.Einstellungen;

namespace ELNOVAN.UI.Taltanor.Commands.Einstellungen
{
    public class LoadEinstellungenCommand : BaseAsyncCommand
    {
        private readonly EinstellungenViewModel viewModel;
        /// <summary>
        /// When true, the command asks first and passes the flag to GetMwstCodeZuordnungList.
        /// </summary>
        private readonly bool restoreDefaults;

        public LoadEinstellungenCommand(EinstellungenViewModel viewModel, bool restoreDefaults=false)
        {
            this.viewModel = viewModel;
            this.restoreDefaults = restoreDefaults;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            // Declining returns before IsBusy is set, so nothing is fetched or changed.
            if(restoreDefaults && !DialogService.Current.Confirm(TaltanorLocalization.ConfirmTaltanorSettingsRestoreDefaults, TaltanorLocalization.TaltanorSettingsRestoreOfficeDefaults, TaltanorLocalization.TaltanorRestoreOfficeDefaults, TaltanorLocalization.Cancel))
            {
                return;
            }

            // IsBusy is reset in the finally block, so an exception does not leave the screen
            // marked busy.
            this.viewModel.TaltanorViewModel.IsBusy = true;
            try
            {

            var taltanor = new CP.Taltanor.Taltanor();

            // The mapping list is fetched through Task.Run, while the settings call is awaited
            // directly; both finish before the view model changes.
            var mwstZuordnungList = await Task.Run(()=> taltanor.GetMwstCodeZuordnungList(SecurityUserCache.Current, restoreDefaults));
            var mandantSettings = await taltanor.GetAllEinstellungenAsync(SecurityUserCache.Current);

            var result = new LoadEinstellungenCommandResult
            {
                MwstCodeZuordnungList = mwstZuordnungList,
                MandantSettings = mandantSettings
            };

            await CacheHelper.LoadAllVatCodesAsync();
            // VatCodes is static, so every MwstCodeZuordnung shares the codes loaded here; it is
            // assigned before Init runs on the loaded rows.
            ELNOVAN.Common.Taltanor.MwstCodeZuordnung.VatCodes = AccountsCache.AllVatCodes;

            this.viewModel.TaltanorViewModel.IsBusy = false;

            // The list is cleared even when the fetched list is null, leaving the grid empty in
            // that case.
            this.viewModel.MwstCodeZuordnungList.Clear();

            if (result.MwstCodeZuordnungList != null)
            {
                // Every row is initialised before any is added to the view model's list.
                result.MwstCodeZuordnungList.ForEach(m => m.Init());
                result.MwstCodeZuordnungList.ForEach(this.viewModel.MwstCodeZuordnungList.Add);
            }

            if (result.MandantSettings != null)
            {
                // Find returns null when a key is missing, so that account comes back empty while
                // the others still load.
                try
                {
                    this.viewModel.Finanzkonto = result.MandantSettings.Find(m => m.Key == ELNOVAN.Common.Localization.MandantSettingStrings.TaltanorFinanzkonto)?.Value;
                        
                    this.viewModel.SachkontoVorgabe = result.MandantSettings.Find(m => m.Key == ELNOVAN.Common.Localization.MandantSettingStrings.TaltanorDefaultSachkonto)?.Value;
                        
                    this.viewModel.KostenkontoVorgabe = result.MandantSettings.Find(m => m.Key == ELNOVAN.Common.Localization.MandantSettingStrings.TaltanorDefaultKostenkonto)?.Value;

                    this.viewModel.SachkontoRabatt = result.MandantSettings.Find(m => m.Key == ELNOVAN.Common.Localization.MandantSettingStrings.TaltanorRabattSachkonto)?.Value;

                    this.viewModel.KostenkontoRabatt = result.MandantSettings.Find(m => m.Key == ELNOVAN.Common.Localization.MandantSettingStrings.TaltanorRabattKostenkonto)?.Value;
                }
                catch (Exception)
                {

                }
            }
            }
            finally
            {
                this.viewModel.TaltanorViewModel.IsBusy = false;
            }
        }
    }

    /// <summary>
    /// Carries the two fetched lists; ExecuteAsync checks each for null.
    /// </summary>
    public class LoadEinstellungenCommandResult
    {
        public List<ELNOVAN.Common.Taltanor.MwstCodeZuordnung> MwstCodeZuordnungList { get; set; }
        public List<ELNOVAN.Common.Management.MandantSetting> MandantSettings { get; set; }
    }
}
