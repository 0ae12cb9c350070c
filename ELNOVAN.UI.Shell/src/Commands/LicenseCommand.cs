/*
 * Shows which licence types the logged-in user holds. The user's settings are loaded on the
 * background step and passed on through the worker result. They are turned into an HTML fragment
 * that the alert displays. Each value of UserLicenseType is looked up by name among the settings,
 * and the fragment lists the licensed types first, then the unlicensed ones.
 */
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Shell.Localization;

namespace ELNOVAN.UI.Shell.Commands
{
    public class LicenseCommand : BaseBackgroundWorkerCommand
    {
        private ViewModels.MainWindowViewModel _viewModel;

        public LicenseCommand(ViewModels.MainWindowViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            ELNOVAN.CP.Management.Management management = new ELNOVAN.CP.Management.Management();
            eventArgs.Result = management.GetUserSettings(ELNOVAN.UI.Common.Cache.SecurityUserCache.Current.UserID);
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // The pattern match skips the alert when Result is null or is not a List<UserSetting>.
            if (e.Result is List<UserSetting> userSettings)
            {
                DialogService.Current.Alert(GetLicenseOverview(userSettings), ShellLocalization.Licence, true);
            }
        }

        /// <summary>
        /// The licence overview as HTML: the licensed modules, then the others.
        /// </summary>
        public static string GetLicenseOverview(List<UserSetting> userSettings)
        {
            System.Collections.Generic.List<ELNOVAN.Common.Management.UserSetting> hasLicense = new System.Collections.Generic.List<UserSetting>();
            System.Collections.Generic.List<ELNOVAN.Common.Management.UserSetting> notHasLicense = new System.Collections.Generic.List<UserSetting>();

            // Every enum value lands in exactly one of the two lists, so each licence type appears
            // once in the output.
            foreach (UserLicenseType userLicenseType in Enum.GetValues(typeof(UserLicenseType)))
            {
                bool hasValueLicense = false;
                ELNOVAN.Common.Management.UserSetting userSetting = userSettings.Find(u => u.Key == userLicenseType.ToString());
                // The value must parse as a bool: "True" or "false" in any letter case counts.
                // "yes", an empty value or a missing setting falls to the else branch.
                if (userSetting != null && bool.TryParse(userSetting.Value, out hasValueLicense))
                {
                    if (hasValueLicense)
                    {
                        hasLicense.Add(userSetting);
                    }
                    else
                    {
                        notHasLicense.Add(userSetting);
                    }
                }
                else
                {
                    // For a missing or unparseable setting, a placeholder is made with Value False
                    // and the current user's ID, so the type still shows as not licensed.
                    notHasLicense.Add(new ELNOVAN.Common.Management.UserSetting() { Key = userLicenseType.ToString(), Value = false.ToString(), UserID = ELNOVAN.UI.Common.Cache.SecurityUserCache.Current.UserID });
                }
            }

            System.Text.StringBuilder message = new System.Text.StringBuilder();

            // Each heading and list is emitted only when its list is non-empty. With one licensed
            // type and nothing unlicensed, the output is the licensed heading, <ul>, one <li> with
            // that type's localized name, and </ul>.
            if (hasLicense.Count > 0)
            {
                message.AppendLine(ShellLocalization.LicenseDialogLicensedFor);
                message.AppendLine("<ul>");
                foreach (UserSetting userSetting in hasLicense)
                {
                    // The setting key, which is the enum name, serves as the resource name.
                    // ResourceManager.GetString returns null for an unknown name, which formats as
                    // an empty item.
                    message.AppendLine(string.Format("<li>{0}</li>", ManagementLocalization.ResourceManager.GetString(userSetting.Key)));
                }
                message.AppendLine("</ul>");
            }

            if (notHasLicense.Count > 0)
            {
                message.AppendLine(ShellLocalization.LicenseDialogNotLicensedFor);
                message.AppendLine("<ul>");
                foreach (UserSetting userSetting in notHasLicense)
                {
                    message.AppendLine(string.Format("<li>{0}</li>", ManagementLocalization.ResourceManager.GetString(userSetting.Key)));
                }
                message.AppendLine("</ul>");
            }
            return message.ToString();
        }

        public override bool CanExecute(object parameter)
        {
            return _viewModel != null
                && _viewModel.SelectedModule != null
                && _viewModel.SelectedModule.Module != null;
        }
    }
}
