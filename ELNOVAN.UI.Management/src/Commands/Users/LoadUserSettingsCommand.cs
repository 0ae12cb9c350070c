/*
 * Reads the edited user's stored settings on a worker thread and maps them onto the selections of
 * EditUserViewModelBase. Anything not found falls back to a default. The settings are fetched once
 * into a list and then looked up by key. Office, role and language are matched against the view
 * model's own option lists, so a stored value missing from a list lands on the first option or on
 * the previous choice. The busy flag is set around the whole load and cleared in finally, so it is
 * reset even when the service call throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.Model;
using ELNOVAN.UI.Management.ViewModels;
using ELNOVAN.UI.Management.ViewModels.Users;

namespace ELNOVAN.UI.Management.Commands.Users
{
    /// <summary>
    /// Fills the user screen from the edited user and its stored settings: office, role, language,
    /// theme, licences and data-pool credentials. A new user has no settings yet and gets the
    /// defaults. managementViewModel may be null (own-profile dialog).
    /// </summary>
    public class LoadUserSettingsCommand : BaseAsyncCommand
    {
        /// <summary>
        /// Every use of this field is null-checked, so the load also runs for the own-profile
        /// dialog.
        /// </summary>
        private readonly ManagementViewModel managementViewModel;
        private readonly EditUserViewModelBase viewModel;

        public LoadUserSettingsCommand(ManagementViewModel managementViewModel, EditUserViewModelBase viewModel)
        {
            this.managementViewModel = managementViewModel;
            this.viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return viewModel != null && viewModel.User != null;
        }

        public override async Task ExecuteAsync(object parameter)
        {
            if (!CanExecute(parameter))
            {
                return;
            }

            User user = viewModel.User;
            if (managementViewModel != null)
            {
                managementViewModel.IsBusy = true;
            }

            try
            {
                var management = new ELNOVAN.CP.Management.Management();
                // A new user has no UserID to query, so the service call is skipped. A null result
                // from GetUserSettings counts as no settings, so every lookup below takes its
                // default.
                List<UserSetting> settings = user.IsNew
                    ? new List<UserSetting>()
                    : await Task.Run(() => management.GetUserSettings(user.UserID)) ?? new List<UserSetting>();

                // A new user keeps the office chosen by the caller.
                viewModel.SelectedOffice = viewModel.Offices.FirstOrDefault(o => o.OfficeID == user.OfficeID) ?? viewModel.SelectedOffice;
                // RolesMember is compared with the int value of each Role. An unmatched value
                // selects the first role, or null when Roles is empty.
                viewModel.SelectedRole = viewModel.Roles.FirstOrDefault(r => (int)r.Role == user.RolesMember) ?? viewModel.Roles.FirstOrDefault();

                // Without a stored Language setting the logged-in user's language is used. A code
                // not found in Languages selects the first language.
                string language = settings.Find(s => s.Key == UserSettingStrings.Language)?.Value ?? SecurityUserCache.Current?.Language;
                viewModel.SelectedLanguage = viewModel.Languages.FirstOrDefault(l => l.LanguageCode == language) ?? viewModel.Languages.FirstOrDefault();

                // The theme choice is shown only when the edited user is the logged-in user.
                viewModel.IsVisibleTheme = SecurityUserCache.Current != null && user.UserID == SecurityUserCache.Current.UserID;
                viewModel.SelectedTheme = settings.Find(s => s.Key == UserSettingStrings.ThemeName)?.Value ?? ThemeNames.Office2016.ToString();

                viewModel.UserLicenses.Clear();
                foreach (UserLicenseType userLicenseType in Enum.GetValues(typeof(UserLicenseType)))
                {
                    // TryParse leaves isActive false for a missing or non-boolean value, so an
                    // unstored licence shows as inactive. Each UserLicenseType value gets one
                    // entry, labelled by its resource text or else its enum name.
                    bool.TryParse(settings.Find(s => s.Key == userLicenseType.ToString())?.Value, out bool isActive);
                    viewModel.UserLicenses.Add(new UserLicenseModel(userLicenseType, ManagementLocalization.ResourceManager.GetString(userLicenseType.ToString()) ?? userLicenseType.ToString(), isActive));
                }

                viewModel.DataPoolUserName = settings.Find(s => s.Key == UserSettingStrings.DataPoolUser)?.Value;
                viewModel.DataPoolPassword = settings.Find(s => s.Key == UserSettingStrings.DataPoolPassword)?.Value;

                // Runs after all selections are set, so it receives the language code and theme
                // that were actually chosen, including any fallbacks.
                viewModel.SetLoadedLanguageAndTheme(viewModel.SelectedLanguage?.LanguageCode, viewModel.SelectedTheme);
            }
            finally
            {
                if (managementViewModel != null)
                {
                    managementViewModel.IsBusy = false;
                }
            }
        }
    }
}
