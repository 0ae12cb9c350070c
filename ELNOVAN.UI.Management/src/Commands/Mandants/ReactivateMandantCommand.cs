/*
 * Reactivates the deactivated client selected in the list view model, then saves it and reloads
 * the list. A demo client also loses its demo flag and the demo prefix on its description.
 * Execution stops at once unless CanExecute holds, so a missing selection does nothing.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Mandants;
using System;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Management.Commands.Mandants
{
    public class ReactivateMandantCommand : BaseAsyncCommand
    {
        private DeactivatedMandantOverviewListViewModel viewModel;

        public ReactivateMandantCommand(DeactivatedMandantOverviewListViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null && viewModel.SelectedMandant != null;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            if (CanExecute(parameter))
            {
                var mandant = viewModel.SelectedMandant;
                // The description is cut by the prefix's length, on the assumption that it starts
                // with that prefix. A null description or one shorter than the prefix throws here,
                // before anything is saved.
                if (mandant.IsDemoMandant == true)
                {
                    mandant.IsDemoMandant = false;
                    mandant.Description = mandant.Description.Substring(ELNOVAN.Common.Localization.MandantSettingStrings.PrefixDemoMandant.Length);
                }
                // Clearing both delete stamps is what takes the client out of the deactivated list
                // once the reload below runs.
                mandant.DeleteTS = null;
                mandant.DeleteUser = null;
                await new ELNOVAN.CP.Management.Management().SaveMandantAsync(mandant, SecurityUserCache.Current);
                viewModel.LoadMandantDataCommand.Execute(true);
            }
        }
    }
}
