namespace ELNOVAN.UI.Banking.Commands.Hausbank
{
    using ELNOVAN.UI.Banking.Commands.Menu;
    using ELNOVAN.UI.Banking.ViewModels;
    using ELNOVAN.UI.Banking.ViewModels.Hausbank;
    using ELNOVAN.UI.Common.Base;

    /// <summary>
    /// Edit Command fro Hausbank
    /// </summary>
    public class EditHausbankCommand : BaseCommand
    {
        /// <summary>
        /// The _viewModel
        /// </summary>
        private HausbankOverviewViewModel viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditHausbankCommand" /> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        public EditHausbankCommand(HausbankOverviewViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        /// <summary>
        /// Determines whether this instance can execute the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override bool CanExecute(object parameter)
        {
            return this.viewModel != null && this.viewModel.CurrentHausbank != null;
        }

        /// <summary>
        /// Execute Edit Hausbank Command
        /// </summary>
        /// <param name="parameter"></param>
        public override void Execute(object parameter)
        {
            // Guards direct calls to Execute, which do not pass through the command manager's
            // CanExecute check.
            if (this.CanExecute(parameter))
            {
                // The edit view gets the same instance as the overview, so edits affect the listed
                // entry before any save.
                this.viewModel.BankingViewModel.EditHausbankViewModel.Hausbank = this.viewModel.CurrentHausbank;

                // To show the IBAN by default.
                if (this.viewModel.BankingViewModel.EditHausbankViewModel.Hausbank?.IsIban == false)
                {
                    this.viewModel.BankingViewModel.EditHausbankViewModel.Hausbank.IsIban = true;
                }

                // Switching happens after the Hausbank is assigned so the edit view opens with it
                // already set.
                var switchBankingViewCommand = new SwitchBankingViewCommand(
                    this.viewModel.BankingViewModel,
                    BankingViewType.EditHausbank);
                switchBankingViewCommand.Execute(null);
            }
        }
    }
}
