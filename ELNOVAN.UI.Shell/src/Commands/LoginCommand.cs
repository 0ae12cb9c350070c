/*
 * Signs a user in from the login view model and stores the session in SecurityUserCache.
 * BeforeExecute marks the view model busy. ExecuteAsync checks the credentials through
 * IManagement; on success it loads the user's current mandant, office and nominal-account count
 * into a LoginCommandResult held in the worker result, and it may also update the remembered
 * credentials. ExecuteAsyncCompleted copies that result into the cache and invokes CloseAction, or
 * shows a wrong-username alert when no result was produced. The CommandFinished handler clears the
 * busy flag.
 */
using System;
using System.ComponentModel;

using ELNOVAN.CP.Accounting;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Helper;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Shell.ViewModels;
using ELNOVAN.UI.Shell.Localization;
using ELNOVAN.UI.Shell.Properties;
using ELNOVAN.Common;
using ELNOVAN.UI.Common.Cache;

namespace ELNOVAN.UI.Shell.Commands
{
    public class LoginCommand : BaseBackgroundWorkerCommand, ICloseActionCommand
    {
        private ELNOVAN.UI.Shell.ViewModels.LoginViewModel viewModel;
        private ELNOVAN.Common.ServiceInterface.IManagement management;

        public LoginCommand(ELNOVAN.UI.Shell.ViewModels.LoginViewModel viewModel, ELNOVAN.Common.ServiceInterface.IManagement management)
        {
            this.viewModel = viewModel;
            this.management = management;
            // IsBusy is set in BeforeExecute and is cleared only by this CommandFinished handler.
            this.CommandFinished += OnCommandFinished;
        }

        /// <summary>
        /// This is invoked only after a successful login; when it is null, nothing is closed.
        /// </summary>
        public System.Action CloseAction { get; set; }

        public override void BeforeExecute(object parameter)
        {
            base.BeforeExecute(parameter);

            viewModel.IsBusy = true;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            if (this.CanExecute(parameter))
            {
                // A null user means the credentials were rejected; Result then stays unset, and
                // the completion step reports this as a wrong username.
                var user = management.Login(viewModel.Username, viewModel.Password);

                if (user != null)
                {
                    var mandant = management.GetMandant(user.CurrentMandantID, user);
                    var office = management.GetOffice(user.OfficeID, user);

                    // The count is read once here and cached, so ShowModuleViewCommand can require
                    // imported accounts without querying again.
                    long accountCount = new Accounting().CountNominalAccounts(user.CurrentMandantID, true);
                    // Result is set before the settings are saved, so a failure while saving still
                    // ends in a successful login.
                    eventArgs.Result = new LoginCommandResult()
                    {
                        SecurityUser = user,
                        Mandant = mandant,
                        Office = office,
                        AccountCount = accountCount
                    };

                    //save Login-Name / Password to Aplication Settings
                    try
                    {
                        // Credentials are remembered or cleared only when RoleCheck.Access returns
                        // false for MANDANTADMINISTRATOR and REGULARUSER; otherwise the stored
                        // settings stay as they were.
                        if (RoleCheck.Access(user.RolesMember, Role.MANDANTADMINISTRATOR, Role.REGULARUSER) == false )
                        {
                            if (viewModel.SavePassword)
                            {
                                Settings.Default.UserName = viewModel.Username;                                    
                                // The password is stored only in the form returned by
                                // CryptoHelper.EncryptText, never as typed.
                                Settings.Default.Password = CryptoHelper.EncryptText(viewModel.Password);

                            }
                            else
                            {
                                // Unticking SavePassword erases both previously stored values
                                // before saving.
                                Settings.Default.UserName = string.Empty;
                                Settings.Default.Password = string.Empty;
                            }

                            Settings.Default.Save();
                        }
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
            }
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // Any other result, including null after a rejected login or a failed CanExecute, ends
            // in the wrong-username alert.
            if (e.Result is LoginCommandResult)
            {
                LoginCommandResult result = e.Result as LoginCommandResult;
                ELNOVAN.UI.Common.Cache.SecurityUserCache.Current = result.SecurityUser;
                SecurityUserCache.Current.CurrentMandant = result.Mandant;
                // CurrentYear comes from the user record, while the mandant, office and account
                // count come from the separate lookups made in ExecuteAsync.
                SecurityUserCache.Current.CurrentYear = result.SecurityUser.CurrentYear;

                SecurityUserCache.Current.Office = result.Office;

                SecurityUserCache.Current.AccountCount = result.AccountCount;

                if (this.CloseAction != null)
                    this.CloseAction();
            }
            else
            {
                DialogService.Current.Alert(ShellLocalization.AlertWrongUsername, ShellLocalization.AlertWrongUsernameTitle);
            }
        }

        public override bool CanExecute(object parameter)
        {
            // Empty strings pass this check; only a null username or password blocks execution.
            return viewModel != null && viewModel.Username != null && viewModel.Password != null;
        }

        private void OnCommandFinished(object sender, EventArgs eventArgs)
        {
            viewModel.IsBusy = false;
        }
    }

    /// <summary>
    /// Carries the login data from the work step to the completion step, where it is copied into
    /// SecurityUserCache.
    /// </summary>
    public class LoginCommandResult
    {
        public SecurityUser SecurityUser { get; set; }
        public ELNOVAN.Common.Management.Mandant Mandant { get; set; }
        public ELNOVAN.Common.Management.Office Office { get; set; }
        public long AccountCount { get; set; }
    }
}
