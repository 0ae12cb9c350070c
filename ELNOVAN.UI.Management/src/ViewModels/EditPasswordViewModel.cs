/*
 * Holds the bindable state of a password edit dialog: the user being edited, the dialog title and
 * a command that saves the password. The SecurityUser constructor first runs the parameterless
 * one, so SavePasswordCommand already exists and is bound to this instance before the user record
 * is loaded and the title is built from its last name.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Management;
using ELNOVAN.CP.Management;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Management.Commands.Users;
using ELNOVAN.UI.Management.Localization;
using System;


namespace ELNOVAN.UI.Management.ViewModels
{
    public class EditPasswordViewModel : BindableBase
    {
        #region private Variables
        /// <summary>
        /// Only stored and raised here; no code in this class assigns it, so it stays false unless
        /// a caller or a binding sets it.
        /// </summary>
        private bool _isNotNewUser;
        private User _user;
        private string _dialogTitle;
        private ICloseActionCommand _savePasswordCommand;
        #endregion

        #region Constructor
        public EditPasswordViewModel(SecurityUser user): this()
        {
            var management = new CP.Management.Management();

            // The record is fetched by the caller's UserID with the SecurityUser passed along, and
            // the title below reads User, so this load has to come first.
            User = management.GetUser(user.UserID, user);
            
            DialogTitle = String.Format(ManagementLocalization.EditPasswordDialogTitle, User.LastName);
        }

        public EditPasswordViewModel()
        {
            SavePasswordCommand = new SavePasswordCommand(this);
        }
        #endregion

        #region public Property
        public bool IsNotNewUser
        {
            get
            {
                return _isNotNewUser;
            }
            set
            {
                Set(() => IsNotNewUser, ref _isNotNewUser, value);
            }
        }

        public User User
        {
            get
            {
                return _user;
            }
            set
            {
                Set(() => User, ref _user, value);
            }
        }

        public string DialogTitle
        {
            get
            {
                return _dialogTitle;
            }
            set
            {
                Set(() => DialogTitle, ref _dialogTitle, value);
            }
        }

        public ICloseActionCommand SavePasswordCommand
        {
            get
            {
                return _savePasswordCommand;
            }
            private set
            {
                Set(() => SavePasswordCommand, ref _savePasswordCommand, value);
            }
        }
        #endregion
    }
}
