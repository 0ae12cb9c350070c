/*
 * Handles activation of a side menu entry. It marks the entry selected, records the entry's name
 * as the current action in the shared security user cache, and then either switches the main view
 * model to the entry's view type or runs the extra command instead. Entries whose view type is
 * None skip both selection and the view switch, so only the extra command runs, if there is one.
 */
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Taltanor.Model;
using ELNOVAN.UI.Taltanor.ViewModels;

namespace ELNOVAN.UI.Taltanor.Commands
{
    public class OpenSideMenuCommand : BaseCommand
    {
        private TaltanorViewModel taltanorViewModel;
        private TaltanorSideMenuItem viewModel;
        private TaltanorViewType taltanorViewType;
        private System.Windows.Input.ICommand additionalCommand;

        public OpenSideMenuCommand(TaltanorViewModel taltanorViewModel, TaltanorSideMenuItem viewModel, TaltanorViewType taltanorViewType, System.Windows.Input.ICommand additionalCommand = null)
        {
            this.taltanorViewModel = taltanorViewModel;
            this.viewModel = viewModel;
            this.taltanorViewType = taltanorViewType;
            this.additionalCommand = additionalCommand;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null && taltanorViewModel != null;
        }

        public override void Execute(object parameter)
        {
            // Execute re-checks CanExecute itself, so a direct call without both view models does
            // nothing instead of throwing.
            if (CanExecute(parameter))
            {
                if (taltanorViewType != TaltanorViewType.None)
                {
                    viewModel.IsSelected = true;
                    SecurityUserCache.Current.CurrentActionName = viewModel.Name;
                }

                // A supplied extra command replaces the view switch: the view type is not set even
                // when it is not None.
                if (additionalCommand == null)
                {
                    if (taltanorViewType != TaltanorViewType.None)
                    {
                        taltanorViewModel.TaltanorViewType = taltanorViewType;
                    }
                }
                else
                {
                    additionalCommand.Execute(parameter);
                }
            }
        }
    }
}
