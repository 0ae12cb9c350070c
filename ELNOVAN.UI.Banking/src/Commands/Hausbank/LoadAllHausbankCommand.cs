namespace ELNOVAN.UI.Banking.Commands.Hausbank
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using ELNOVAN.UI.Banking.ViewModels.Hausbank;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;

    /// <summary>  
    /// Loads all valid hausbank
    /// </summary>
    public class LoadAllHausbankCommand : BaseBackgroundWorkerCommand
    {
        /// <summary>
        /// The _viewmodel
        /// </summary>
        private HausbankOverviewViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadAllHausbankCommand" /> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public LoadAllHausbankCommand(HausbankOverviewViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// Befores the execute.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public override void BeforeExecute(object parameter)
        {
            base.BeforeExecute(parameter);
            // Busy is raised on the UI thread before the background load starts;
            // ExecuteAsyncCompleted always clears it.
            this.viewModel.BankingViewModel.IsBusy = true;
        }

        /// <summary>
        /// Determines whether this instance can execute the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override bool CanExecute(object parameter)
        {
            return this.viewModel != null;
        }

        /// <summary>
        /// Executes the asynchronous method.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="eventArgs">The <see cref="DoWorkEventArgs"/> instance containing the event data.</param>
        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            // If the view model is missing, Result stays null and the completed handler leaves the
            // list unchanged.
            if (this.CanExecute(parameter))
            {
                CP.Banking.Banking cpBanking = new CP.Banking.Banking();
                eventArgs.Result = cpBanking.GetAllHausbank(SecurityUserCache.Current);
            }
        }

        /// <summary>
        /// Executes the asynchronous completed method.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <param name="e">The <see cref="RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            this.viewModel.BankingViewModel.IsBusy = false;
            var hausbankList = e.Error == null ? e.Result as List<ELNOVAN.Common.Banking.Hausbank> : null;

            // A null or non-list result keeps the existing entries instead of clearing them.
            if (hausbankList != null)
            {
                this.viewModel.HausbankList.Clear();
                hausbankList.ForEach(h => this.viewModel.HausbankList.Add(h));
            }
        }
    }
}
