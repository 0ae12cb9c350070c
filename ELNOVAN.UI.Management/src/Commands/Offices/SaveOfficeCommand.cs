/*
 * Saves the office being edited and, on success, returns to the offices overview. ExecuteAsync
 * saves through the management back end and, if the saved office has no errors, also reloads the
 * office list; both go back in an EditOfficeCommandResult. ExecuteAsyncCompleted puts the returned
 * office, with any validation errors, back into the editor. It switches the main view only when
 * there are no errors and clears the busy flag either way.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Management.ViewModels.Offices;
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace ELNOVAN.UI.Management.Commands.Offices
{
    public class SaveOfficeCommand : BaseBackgroundWorkerCommand, ICloseActionCommand, ICommand
    {
		#region // FIELDS

		private readonly EditOfficeViewModelBase viewModel;

        #endregion

        #region // PROPERTIES

        public Action CloseAction { get; set; }

        #endregion

        public SaveOfficeCommand(EditOfficeViewModelBase viewModel)
        {
            this.viewModel = viewModel;
        }

        #region // OVERRIDES

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            if (CanExecute(parameter))
            {
                ELNOVAN.Common.Management.Office entity = viewModel.EditOffice;
                ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();
                if (viewModel.EditOffice is ELNOVAN.Common.Management.Office)
                {
                    var updatedOffice = management.SaveOffice(entity, SecurityUserCache.Current);
                    // If the saved office has HasErrors set, the reload is skipped and the method
                    // returns at once with an empty list. The completion step reads the errors
                    // from SavedOffice.
                    if (updatedOffice.HasErrors)
                    {
                        eventArgs.Result = new EditOfficeCommandResult { SavedOffice = updatedOffice, LoadedOfficeList = new System.Collections.Generic.List<ELNOVAN.Common.Management.Office>() };
                        return;
                    }

                    var loadedOfficeList = management.GetOfficesSelective(SecurityUserCache.Current);

                    eventArgs.Result = new EditOfficeCommandResult { SavedOffice = updatedOffice, LoadedOfficeList = loadedOfficeList };
                }
            }
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // A failed run gives a null result, so neither the editor nor the view changes and
            // only the busy flag is cleared.
            var commandResult = e.Error == null ? e.Result as EditOfficeCommandResult : null;
            if (commandResult is EditOfficeCommandResult)
            {
                // The returned office replaces the edited one even when it has errors, so the
                // editor can show them.
                viewModel.EditOffice = commandResult.SavedOffice;
            }

            if (commandResult is EditOfficeCommandResult && commandResult.SavedOffice is ELNOVAN.Common.Management.Office && !commandResult.SavedOffice.HasErrors)
            {
                viewModel.ManagementViewModel.MainView = ELNOVAN.UI.Management.ViewModels.MainViewType.OfficesOverviewList;
            }

            viewModel.ManagementViewModel.IsBusy = false;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null && viewModel.EditOffice != null;
        }
        #endregion
    }

    /// <summary>
    /// Carries the saved office, and after a clean save the reloaded office list, from the
    /// background run to its completion step.
    /// </summary>
    public class EditOfficeCommandResult
    {
        public ELNOVAN.Common.Management.Office SavedOffice { get; set; }

        public System.Collections.Generic.List<ELNOVAN.Common.Management.Office> LoadedOfficeList { get; set; }
    }
}
