/*
 * Saves a user from the user editor, together with settings, licences and, when shown, the theme.
 * BeforeExecute checks the password, except for an existing user who leaves both fields blank, and
 * requires the user name to start with the selected office's prefix and a hyphen. ExecuteAsync
 * copies role, office, password and groups onto the user, saves it, writes the settings and
 * reloads the user list. ExecuteAsyncCompleted puts a user with errors back into the editor, or
 * renews the cache when the logged-in user was saved, then applies the theme and closes the
 * editor.
 */
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.CP.Management;
using ELNOVAN.Common.Helper;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Extensions;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.ViewModels.Users;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ELNOVAN.Common.Localization;
using System.Windows.Input;

namespace ELNOVAN.UI.Management.Commands.Users
{
    public class SaveUserCommand : BaseBackgroundWorkerCommand, ICloseActionCommand, ICommand
    {
		#region // FIELDS

		private EditUserViewModelBase _viewModel;
        /// <summary>
        /// Injected back end used for saving and reloading; the other commands here create their
        /// own Management instead.
        /// </summary>
        private IManagement _management;

        #endregion

        #region // PROPERTIES

        public Action CloseAction { get; set; }

        #endregion

        public SaveUserCommand(IManagement management, EditUserViewModelBase viewModel)
		{
            _viewModel = viewModel;
            _management = management;
        }

        #region // OVERRIDES

        public override void BeforeExecute(object parameter)
		{
			base.BeforeExecute(parameter);

            if (!IsAllowedToLeavePasswordEmpty)
            {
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

			// This check runs even after a password failure, so one attempt can show two alerts.
			// For example, with prefix "AB", "AB-smith" passes, while "ABsmith" and "XY-smith"
			// fail.
			if (!_viewModel.User.UserName.StartsWith(_viewModel.SelectedOffice.OfficePrefix + "-"))
			{
				DialogService.Current.Alert(string.Format(ManagementLocalization.InvalidPrefix, _viewModel.SelectedOffice.OfficePrefix), ManagementLocalization.InvalidPrefixTitle);
				ShouldStop = true;
			}
		}

		public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
		{
			if (CanExecute(parameter))
			{
                // When users edit themselves, the role is not taken from the selection, so their
                // own role stays as loaded.
                if (_viewModel.User.UserID != SecurityUserCache.Current.UserID)
                {
                    _viewModel.User.RolesMember = ((int)_viewModel.SelectedRole.Role);
                }

                // A new user goes into the logged-in user's office whenever a security user is
                // cached, not into the selected office. Existing users take the selected office.
                if (_viewModel.User.IsNew)
                {
                    _viewModel.User.OfficeID = SecurityUserCache.Current != null ? SecurityUserCache.Current.OfficeID : _viewModel.SelectedOffice.OfficeID;
                }
                else
                {
                    _viewModel.User.OfficeID = _viewModel.SelectedOffice.OfficeID;
                }

                // The password is taken from the nested password editor's user and overwrites
                // whatever the user object held.
                _viewModel.User.Password = _viewModel.EditPasswordViewModel.User.Password;

                _viewModel.User.UserGroups = _viewModel.SelectedUserGroups.ToList();

                var entity = _management.SaveUser(_viewModel.User, SecurityUserCache.Current);
                // On validation errors nothing else is saved: no settings are written and the list
                // is not reloaded. The completion step shows the errors.
                if (entity.HasErrors)
                {
                    eventArgs.Result = new SaveUserCommandResult { User = entity, LoadedUserList = new List<ELNOVAN.Common.Management.User>() };
                    return;
                }

                var userSettingsList = new List<UserSetting>();

                if (_viewModel.SelectedLanguage != null)
                {
                    userSettingsList.Add(new UserSetting { Key = UserSettingStrings.Language, Value = _viewModel.SelectedLanguage.LanguageCode, UserID = entity.UserID });
                }

                // Each licence becomes a setting keyed by the string form of its licence type,
                // with the string form of IsActive as the value.
                foreach (var userLicense in _viewModel.UserLicenses)
                {
                    userSettingsList.Add(new UserSetting { Key = userLicense.UserLicenseType.ToString(), Value = userLicense.IsActive.ToString(), UserID = entity.UserID });
                }

                // The data pool user and password are written on every successful save, whatever
                // their values.
                userSettingsList.Add(new UserSetting { Key = UserSettingStrings.DataPoolUser, Value = _viewModel.DataPoolUserName, UserID = entity.UserID });
                userSettingsList.Add(new UserSetting { Key = UserSettingStrings.DataPoolPassword, Value = _viewModel.DataPoolPassword, UserID = entity.UserID });
                _management.SaveUserSettings(userSettingsList, SecurityUserCache.Current);

                var loadedUserList = _management.GetUsers(SecurityUserCache.Current, false);

                eventArgs.Result = new SaveUserCommandResult { User = entity, LoadedUserList = loadedUserList };

                // The theme is saved in a second SaveUserSettings call, after Result is set, and
                // only when the theme selector is visible.
                if (_viewModel.IsVisibleTheme == true)
                {
                    _management.SaveUserSettings(new List<UserSetting>() { new UserSetting { Key = UserSettingStrings.ThemeName, Value = _viewModel.SelectedTheme, UserID = entity.UserID } }, SecurityUserCache.Current);
                }
            }
		}

		public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs eventArgs)
		{
			// A failed save keeps the user in the editor.
			if (eventArgs.Error != null)
			{
				return;
			}

			// A save with errors empties the password fields as the password screen does, but
			// OldPassword gets OriginalPassword back instead of being blanked. The editor stays
			// open.
			if (eventArgs.Result is SaveUserCommandResult && (eventArgs.Result as SaveUserCommandResult).User.HasErrors)
			{
				var updatedUser = (eventArgs.Result as SaveUserCommandResult).User;

				updatedUser.AutoValidateOnChange = false;
				updatedUser.Password = string.Empty;
				updatedUser.PasswordConfirmation = string.Empty;
				updatedUser.OldPassword = updatedUser.OriginalPassword;
				updatedUser.AutoValidateOnChange = true;

				_viewModel.User = updatedUser;
				return;
			}
			else if (eventArgs.Result is SaveUserCommandResult)
			{
				var updatedUser = (eventArgs.Result as SaveUserCommandResult).User;
                var loadedUserList = (eventArgs.Result as SaveUserCommandResult).LoadedUserList;

                // The cache is renewed only when no security user is cached or the saved user is
                // the logged-in one; editing another user leaves the session unchanged.
                if (SecurityUserCache.Current == null || (SecurityUserCache.Current != null && SecurityUserCache.Current.UserID == updatedUser.UserID))
                {
                    RenewSecurityUser(updatedUser, _viewModel.IsVisibleTheme == true ? _viewModel.SelectedTheme : SecurityUserCache.Current.CurrentThemeName);
                }
			}

			// This is reached after a clean save and also when ExecuteAsync produced no result.
			// The error and failure branches return before it.
			if (_viewModel.IsVisibleTheme == true)
			{
				SettingsExtensions.SetTheme(_viewModel.SelectedTheme);
                SettingsExtensions.SetTheme(_viewModel.SelectedTheme);
            }

            // leave edit mode
            if (CloseAction != null)
            {
                // Here CloseAction is optional, unlike in SavePasswordCommand.
                CloseAction();
            }

        }

        /// <summary>
        /// The cached security user is rebuilt from the saved entity; the session goes on with its client, year,
        /// office, account count and options, and with the given theme.
        /// </summary>
        internal static void RenewSecurityUser(User updatedUser, string themeName)
        {
            // The old instance is kept in session so its values can be copied onto the new one
            // before the cache is overwritten.
            var session = SecurityUserCache.Current;
            SecurityUserCache.Current = new ELNOVAN.Common.SecurityUser(updatedUser, session.CurrentMandantID, session.CurrentYear)
            {
                Office = session.Office,
                AccountCount = session.AccountCount,
                ShowAccountKind = session.ShowAccountKind,
                ShowSimpleBookingTemplates = session.ShowSimpleBookingTemplates,
                AutoUpdateBelegNummer = session.AutoUpdateBelegNummer,
                CurrentThemeName = themeName
            };
            // CurrentMandant is set after construction and carries the client object over, next to
            // the CurrentMandantID passed to the constructor.
            SecurityUserCache.Current.CurrentMandant = session.CurrentMandant;
        }

		public override bool CanExecute(object parameter)
		{
			// VALIDATE USER ENTITY
			return _viewModel != null && _viewModel.User != null && _viewModel.EditPasswordViewModel != null;
		}

		#endregion

		/// <summary>
		/// True only for an existing user whose password and confirmation are both blank or
		/// whitespace. A new user always goes through the password checks.
		/// </summary>
		private bool IsAllowedToLeavePasswordEmpty
		{
			get
			{
				User user = _viewModel.User;

				bool isAllowedToLeavePasswordEmpty = !user.IsNew && string.IsNullOrWhiteSpace(user.Password) && string.IsNullOrWhiteSpace(user.PasswordConfirmation);
				return isAllowedToLeavePasswordEmpty;
			}
		}
	}

    /// <summary>
    /// Carries the saved user and, after a clean save, the reloaded user list. On errors the list
    /// is empty.
    /// </summary>
    public class SaveUserCommandResult
    {
        public ELNOVAN.Common.Management.User User { get; set; }

        public List<ELNOVAN.Common.Management.User> LoadedUserList { get; set; }

    }
}
