/*
 * Switches the controlling area to the view tied to a side menu item, or runs a supplied command
 * instead. Execute marks the item selected and records its name as the current action whenever a
 * real view type is given. It then either hands off to the additional command or sets the view
 * type on the shared controlling view model.
 */
using System.Windows.Input;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Controlling.ViewModels;
using ELNOVAN.UI.Controlling.Model;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Controlling.Commands.Menu
{
    public class OpenSideMenuCommand : BaseCommand
    {
        #region fieldsPrivate

        private ControllingViewModel controllingViewModel;

        private ControllingSideMenuItem viewModel;

        private ControllingViewType controllingViewType;

        private ICommand additionalCommand;

        #endregion

        #region Constructor
        /// <summary>
        /// additionalCommand, when given, replaces the view switch, but the selection and the
        /// action name are still updated first.
        /// </summary>
        public OpenSideMenuCommand(ControllingViewModel controllingViewModel, ControllingSideMenuItem viewModel, ControllingViewType controllingViewType, ICommand additionalCommand = null)
        {
            this.controllingViewModel = controllingViewModel;
            this.viewModel = viewModel;
            this.controllingViewType = controllingViewType;
            this.additionalCommand = additionalCommand;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Wenn ViewModel vorhanden ist, kann ausgeführt werden.
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public override bool CanExecute(object parameter)
        {
            return viewModel != null;
        }

        public override void Execute(object parameter)
        {
            // Without a menu item nothing happens, because CanExecute returns false.
            if(CanExecute(parameter))
            {
                if (controllingViewType != ControllingViewType.None)
                {
                    viewModel.IsSelected = true;

                    SecurityUserCache.Current.CurrentActionName = viewModel.Name;
                }

                if (additionalCommand == null)
                {
                    if (controllingViewType != ControllingViewType.None)
                    {
                        // Going through None first means the setter receives a changed value
                        // twice, so choosing the view that is already open still registers as a
                        // switch.
                        if (controllingViewModel.ViewType == controllingViewType)
                        {
                            controllingViewModel.ViewType = ControllingViewType.None;
                        }
                        controllingViewModel.ViewType = controllingViewType;
                    }
                }
                else
                {
                    additionalCommand.Execute(parameter);
                }
            }
        }

        #endregion
    }
}
