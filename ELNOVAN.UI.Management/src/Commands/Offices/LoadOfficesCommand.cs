/*
 * Loads the offices for the current security user in a background run and fills the overview list
 * with them. The shared busy flag stays set from BeforeExecute until completion.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Management.ViewModels.Offices;
using System.Collections.Generic;
using System.ComponentModel;

namespace ELNOVAN.UI.Management.Commands.Offices
{
    public class LoadOfficesCommand : BaseBackgroundWorkerCommand
    {
		#region // FIELDS

		public OfficesOverviewListViewModel viewModel;

        #endregion

        public LoadOfficesCommand(OfficesOverviewListViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        public override void BeforeExecute(object parameter)
        {
            base.BeforeExecute(parameter);
            viewModel.ManagementViewModel.IsBusy = true;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();

            // GetOfficesSelective receives the cached security user; which offices come back is
            // decided by the back end.
            eventArgs.Result = management.GetOfficesSelective(SecurityUserCache.Current);
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs eventArgs)
        {
            // If the run failed or did not return an office list, the existing list is left as it
            // is and only the busy flag is reset.
            if (eventArgs.Error == null && eventArgs.Result is List<ELNOVAN.Common.Management.Office>)
            {
                var filteredOffices = eventArgs.Result as List<ELNOVAN.Common.Management.Office>;

                viewModel.OfficesList.Clear();

                foreach (var office in filteredOffices)
                {
                    viewModel.OfficesList.Add(office);
                }
            }

            viewModel.ManagementViewModel.IsBusy = false;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null;
        }
    }
}
