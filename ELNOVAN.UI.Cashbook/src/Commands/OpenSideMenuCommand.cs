using ELNOVAN.UI.Cashbook.Model;
using ELNOVAN.UI.Cashbook.ViewModels;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using System.Windows.Input;

namespace ELNOVAN.UI.Cashbook.Commands
{
    /// <summary>
    /// Command for opening side menu items.
    /// </summary>
    public class OpenSideMenuCommand : BaseCommand
    {
        private readonly CashbookViewModel cashbookViewModel;
        private readonly CashbookSideMenuItem viewModel;
        private readonly CashbookViewType cashbookViewType;
        private readonly ICommand additionalCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenSideMenuCommand"/> class.
        /// </summary>
        /// <param name="cashbookViewModel">The parent cashbook view model.</param>
        /// <param name="viewModel">The side menu item view model.</param>
        /// <param name="cashbookViewType">Type of the corresponding cashbook view.</param>
        /// <param name="additionalCommand">An optional command executed instead of switching the view.</param>
        public OpenSideMenuCommand(CashbookViewModel cashbookViewModel, CashbookSideMenuItem viewModel, CashbookViewType cashbookViewType, 
            ICommand additionalCommand = null)
        {
            this.cashbookViewModel = cashbookViewModel;
            this.viewModel = viewModel;
            this.cashbookViewType = cashbookViewType;
            this.additionalCommand = additionalCommand;
        }

        /// <summary>
        /// Determines whether this command can be executed with the given parameter.
        /// </summary>
        /// <param name="parameter">An object as parameter.</param>
        /// <returns>
        /// True if private field "viewModel" is not null and private field "cashbookViewModel" is not null too; otherwise, false.
        /// </returns>
        public override bool CanExecute(object parameter)
        {
            return viewModel != null && cashbookViewModel != null;
        }

        /// <summary>
        /// Executes this command with the given parameter.
        /// <para>Sets private filed "viewModel" IsSelected to true, private field "cashbookViewModel" property "CashbookViewType"
        /// to given CashbookViewType. Additionally sets the name of the selected action to <see cref="SecurityUserCache.Current.CurrentActionName"/>.</para>
        /// </summary>
        /// <param name="parameter">An object as parameter.</param>
        public override void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                // None marks a menu entry with no view of its own: it is not selected and does not
                // change the current action name.
                if(cashbookViewType != CashbookViewType.None)
                { 
                    viewModel.IsSelected = true;
                    // The current action name follows the selected menu entry; it is set before
                    // the view switch or additional command runs.
                    SecurityUserCache.Current.CurrentActionName = viewModel.Name;
                }

                // An additional command replaces the view switch rather than adding to it, so the
                // view type stays as it was.
                if (additionalCommand == null)
                {
                    if (cashbookViewType != CashbookViewType.None)
                    {
                        cashbookViewModel.CashbookViewType = cashbookViewType;
                    }
                }
                else
                {
                    // The command parameter is passed on unchanged, and CanExecute of the
                    // additional command is not checked first.
                    additionalCommand.Execute(parameter);
                }
            }
        }
    }
}
