namespace ELNOVAN.UI.Banking.Commands.Zahlungen
{
    using System;
    using System.Threading.Tasks;
    using ELNOVAN.Common.Banking;
    using ELNOVAN.UI.Banking.ViewModels.Zahlungen;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;

    /// <summary>
    /// Command for loading zahlung list.
    /// </summary>
    public class LoadZahlungListCommand : BaseAsyncCommand
    {
        /// <summary>
        /// The view model
        /// </summary>
        private readonly ILoadZahlungViewModel viewModel;

        /// <summary>
        /// Passed unchanged to the payment query to filter transferred payments; a null hausbank
        /// means no bank filter.
        /// </summary>
        private readonly bool isUeberwiesen;

        private readonly Hausbank hausbank;

        private readonly Action commandFinishedAction;

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadZahlungListCommand" /> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public LoadZahlungListCommand(ILoadZahlungViewModel viewModel, bool isUeberwiesen = false, Hausbank hausbank = null, Action commandFinishedAction = null)
        {
            this.viewModel = viewModel;
            this.isUeberwiesen = isUeberwiesen;
            this.hausbank = hausbank;
            this.commandFinishedAction = commandFinishedAction;
        }

        /// <summary>
        /// Determines whether the command can be executed
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns>
        /// <c>true</c> if the command can be executed; otherwise, <c>false</c>
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            return this.viewModel != null;
        }

        /// <summary>
        /// Execute the method for the given command instance
        /// </summary>
        /// <param name="parameter">
        /// The command parameter
        /// </param>
        /// <returns></returns>
        public override async Task ExecuteAsync(object parameter)
        {
            if (this.CanExecute(parameter))
            {
                this.viewModel.BankingViewModel.IsBusy = true;
                try
                {

                var paymentList = await new CP.Banking.Banking().GetAllPaymentsAsync(SecurityUserCache.Current, isUeberwiesen, hausbank);
                // CanExecute is checked again after the await because the view model may have
                // changed meanwhile.
                if (paymentList != null && this.CanExecute(parameter))
                {
                    viewModel.ZahlungList.Clear();
                    paymentList.ForEach(viewModel.ZahlungList.Add);
                }

                if (commandFinishedAction != null)
                {
                    commandFinishedAction.Invoke();
                }

                }
                finally
                {
                // Busy is cleared after the finished action, so that action runs while the view is
                // still busy.
                viewModel.BankingViewModel.IsBusy = false;
                }
            }
        }
    }
}
