/*
 * Deletes the selected office in three stages. BeforeExecute refuses the office the logged-in user
 * belongs to; for any other office it asks for confirmation and then sets the busy flag.
 * ExecuteAsync asks the management back end whether any client or user is still linked to the
 * office, removes the office only if neither is, and then reloads the office list.
 * ExecuteAsyncCompleted rebuilds the bound list on success or shows an alert on failure, and it
 * clears the busy flag in both cases.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Offices;
using System.ComponentModel;

namespace ELNOVAN.UI.Management.Commands.Offices
{
    public class DeleteOfficeCommand : BaseBackgroundWorkerCommand
    {
		#region // FIELDS

		public OfficesOverviewListViewModel viewModel;

        #endregion

        public DeleteOfficeCommand(OfficesOverviewListViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override void BeforeExecute(object parameter)
        {
            // The check compares IDs, so a separate object for the logged-in user's office is
            // still refused.
            if (SecurityUserCache.Current.OfficeID == viewModel.CurrentOffice.OfficeID)
            {
                DialogService.Current.Alert(ManagementLocalization.CannotDeleteCurrentOffice, ManagementLocalization.CannotDeleteCurrentOfficeTitle);
                ShouldStop = true;
            }
            else
            {
                // Confirm returns true for the delete button, and its negation becomes ShouldStop.
                // If the user cancels, the busy flag is never set.
                ShouldStop = !DialogService.Current.Confirm(string.Format(ManagementLocalization.ConfirmOfficeRemoval, viewModel.CurrentOffice.Description), ManagementLocalization.DeleteOfficeTitle, ManagementLocalization.DeleteLower, ManagementLocalization.CancelLower, false);
                if (!ShouldStop)
                {
                    viewModel.ManagementViewModel.IsBusy = true;
                }
            }
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();
            bool isRemovalSuccessfull = false;

            // check if any user/mandant is attached to this office
            bool isSameOfficeAssocatedToMandant = management.HasOfficeMandantAssociations(viewModel.CurrentOffice, SecurityUserCache.Current);
            bool isSameOfficeAssocatedToUser = management.HasOfficeUserAssociations(viewModel.CurrentOffice, SecurityUserCache.Current);
            // An office that is still linked to a client or a user is not removed.
            // isRemovalSuccessfull stays false and no Result is set.
            if (!isSameOfficeAssocatedToMandant && !isSameOfficeAssocatedToUser)
            {
                isRemovalSuccessfull = management.RemoveOffice(viewModel.CurrentOffice, SecurityUserCache.Current);
            }

            if (isRemovalSuccessfull)
            {
                var officeList = management.GetOfficesSelective(SecurityUserCache.Current);
                eventArgs.Result = officeList;
            }
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // Error is checked first because RunWorkerCompletedEventArgs.Result throws when the
            // work failed. A null Result, from a blocked or failed removal, goes to the failure
            // alert.
            if (e.Error == null && e.Result is System.Collections.Generic.List<ELNOVAN.Common.Management.Office>)
            {
                // The selection is cleared and the same OfficesList collection is emptied and
                // refilled, so anything bound to it keeps its reference.
                viewModel.CurrentOffice = null;
                viewModel.OfficesList.Clear();
                foreach (var office in e.Result as System.Collections.Generic.List<ELNOVAN.Common.Management.Office>)
                {
                    viewModel.OfficesList.Add(office);
                }
            }
            else
            {
                DialogService.Current.Alert(ManagementLocalization.DeletingOfficeFailed, ManagementLocalization.DeleteOfficeTitle);
            }
            viewModel.ManagementViewModel.IsBusy = false;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null && viewModel.CurrentOffice != null;
        }
    }
}
