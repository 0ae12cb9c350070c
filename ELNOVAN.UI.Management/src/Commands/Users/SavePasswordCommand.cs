/*
 * Changes a user's password from the password editor. BeforeExecute checks the new password first
 * against the password policy and then against its confirmation, showing an alert and stopping at
 * the first failure. ExecuteAsync saves the user with the previous password attached. On a clean
 * save, ExecuteAsyncCompleted renews the cached security user with the current theme and closes
 * the editor; on errors it blanks the password fields and puts the returned user back into the
 * editor.
 */
using ELNOVAN.CP.Management;
using ELNOVAN.Common.Helper;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Extensions;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using ELNOVAN.Common;

namespace ELNOVAN.UI.Management.Commands.Users
{
    /// <summary>
    /// Saves a changed password and refreshes the cached security user from the saved entity, keeping
    /// the session.
    /// </summary>
    public class SavePasswordCommand : BaseBackgroundWorkerCommand, ICloseActionCommand, ICommand
    {
		#region // FIELDS

		private EditPasswordViewModel _viewModel;

		#endregion

		#region // PROPERTIES

		public Action CloseAction { get; set; }

		#endregion

		public SavePasswordCommand(EditPasswordViewModel viewModel)
		{
            _viewModel = viewModel;
		}

		#region // OVERRIDES

		public override void BeforeExecute(object parameter)
		{
			base.BeforeExecute(parameter);

            // The policy is checked before the match with the confirmation, so a weak password is
            // reported even when both fields agree.
            if (!ELNOVAN.Common.Helper.InputCheck.CheckPasswordPolicy(_viewModel.User.Password))
            {
                DialogService.Current.Alert(ManagementLocalization.PasswordPolicyFailed, ManagementLocalization.PasswordPolicyFailedTitle);
                ShouldStop = true;
            }
			else if (!ELNOVAN.Common.Helper.InputCheck.CheckPassword(_viewModel.User.Password, _viewModel.User.PasswordConfirmation))
			{
				DialogService.Current.Alert(ManagementLocalization.InvalidPassword, ManagementLocalization.InvalidPasswordTitle);
                ShouldStop = true;
            }
		}

		public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
		{
            ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();

            var entity = _viewModel.User;
            entity.Password = _viewModel.User.Password;
            // OriginalPassword is sent as OldPassword along with the new password in the same
            // save.
            entity.OldPassword = entity.OriginalPassword;
            
            var result = new SavePasswordCommandResult();
            result.User = management.SaveUser(entity, SecurityUserCache.Current);

            eventArgs.Result = result;
		}

		public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs eventArgs)
		{
            // An error during the save gives a null result, and nothing in the UI changes.
            var result = eventArgs.Error == null ? eventArgs.Result as SavePasswordCommandResult : null;

            if (result is SavePasswordCommandResult)
			{
                var updatedUser = result.User;

                if (!updatedUser.HasErrors)
                {
                    SaveUserCommand.RenewSecurityUser(updatedUser, SecurityUserCache.Current.CurrentThemeName);
                    // CloseAction is invoked without a null check, so it must be set before a
                    // successful save completes.
                    CloseAction.Invoke();
                }
                else
                {
                    // Auto-validation is switched off while the three password fields are emptied,
                    // so emptying them does not trigger validation on change. It is switched back
                    // on afterwards.
                    updatedUser.AutoValidateOnChange = false;
                    updatedUser.Password = string.Empty;
                    updatedUser.PasswordConfirmation = string.Empty;
                    updatedUser.OldPassword = string.Empty;
                    updatedUser.AutoValidateOnChange = true;

                    _viewModel.User = updatedUser;
                }
            }
		}

		/// <summary>
		/// A blank or whitespace password disables the command before any policy check runs.
		/// </summary>
		public override bool CanExecute(object parameter)
		{
            // VALIDATE USER ENTITY
            return _viewModel != null && _viewModel.User != null && !string.IsNullOrWhiteSpace(_viewModel.User.Password);
		}

		#endregion
	}

    /// <summary>
    /// Carries the user returned by SaveUser from the background run to its completion step.
    /// </summary>
    public class SavePasswordCommandResult
    {
        public ELNOVAN.Common.Management.User User { get; set; }

    }
}
