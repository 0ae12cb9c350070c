/*
 * Runs when a banking side-menu entry is chosen. It marks the entry as selected and stores the
 * entry's name as the current action in the shared security user cache. It then either hands off
 * to an optional extra command or switches the shared banking view model to the entry's view type.
 * A view type of None skips both the selection and the view switch, so only the extra command, if
 * one was given, runs.
 */
namespace ELNOVAN.UI.Banking.Commands.Menu
{
    using ELNOVAN.UI.Banking.Model;
    using ELNOVAN.UI.Banking.ViewModels;
    using ELNOVAN.UI.Common.Base;
    using ELNOVAN.UI.Common.Cache;
    using System.Windows.Input;

    public class OpenSideMenuCommand : BaseCommand
    {
        private readonly BankingViewModel bankingViewModel;
        private readonly BankingSideMenuItem viewModel;
        private readonly BankingViewType bankingViewType;
        private readonly ICommand additionalCommand;

        public OpenSideMenuCommand(
            BankingViewModel bankingViewModel,
            BankingSideMenuItem viewModel,
            BankingViewType bankingViewType,
            ICommand additionalCommand = null)
        {
            this.bankingViewModel = bankingViewModel;
            this.viewModel = viewModel;
            this.bankingViewType = bankingViewType;
            this.additionalCommand = additionalCommand;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null && bankingViewModel != null;
        }

        public override void Execute(object parameter)
        {
            // Execute checks CanExecute again, so calling it while either model is null does
            // nothing instead of throwing.
            if (this.CanExecute(parameter))
            {
                if (bankingViewType != BankingViewType.None)
                {
                    viewModel.IsSelected = true;
                    SecurityUserCache.Current.CurrentActionName = viewModel.Name;
                }

                // An extra command replaces the view switch rather than adding to it: when one is
                // given, the banking view model's view type is left unchanged.
                if (additionalCommand != null)
                {
                    additionalCommand.Execute(parameter);
                }
                else
                {
                    if (bankingViewType != BankingViewType.None)
                    {
                        // If the requested view is already shown, the type is first reset to None.
                        // The assignment below is then a real change, for example when the same
                        // entry is clicked twice in a row.
                        if (bankingViewModel.BankingViewType == bankingViewType)
                        {
                            bankingViewModel.BankingViewType = BankingViewType.None;
                        }

                        bankingViewModel.BankingViewType = bankingViewType;
                    }
                }
            }
        }
    }
}
