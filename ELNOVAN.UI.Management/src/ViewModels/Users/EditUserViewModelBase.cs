using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.Commands.Users;
using ELNOVAN.UI.Management.Common;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Management.Model;
using ELNOVAN.UI.Management.ViewModels.Common;

namespace ELNOVAN.UI.Management.ViewModels.Users
{
    /// <summary>
    /// Base of the create, edit and own-profile user screens: the edited user with its role,
    /// office, groups, language, theme, licences and data-pool credentials, and the save command
    /// that stores them. The own-profile dialog has no ManagementViewModel and no menu.
    /// </summary>
    public abstract class EditUserViewModelBase : ManagementViewModelBase
    {
        #region Fields

        private User user;
        private RoleViewModel selectedRole;
        private Office selectedOffice;
        private UserType selectedUserType;
        private LanguageModel selectedLanguage;
        private string selectedTheme;
        private bool isVisibleTheme;
        private string dataPoolUserName;
        private string dataPoolPassword;
        private bool isDataPoolEditable;
        private bool canEditPassword;
        private bool canRequiredRestart;
        private bool hasChanges;
        private string loadedLanguageCode;
        private string loadedTheme;
        private SaveUserCommand saveUserCommand;

        #endregion

        #region Constructors

        protected EditUserViewModelBase(IManagement management, ManagementViewModel managementViewModel)
            : base(managementViewModel)
        {
            Management = management;
            EditPasswordViewModel = new EditPasswordViewModel();
            SaveUserCommand = new SaveUserCommand(management, this);
            Languages.Add(new LanguageModel(ManagementLocalization.LanguageGerman, "de-CH"));
            Languages.Add(new LanguageModel(ManagementLocalization.LanguageFrench, "fr-CH"));
        }

        #endregion

        #region Properties

        protected IManagement Management { get; }

        /// <summary>
        /// The password dialog model works on the same user, so the password typed on this screen
        /// is the one SaveUserCommand takes from it.
        /// </summary>
        public User User
        {
            get { return user; }
            set
            {
                if (user != null)
                {
                    user.PropertyChanged -= OnUserPropertyChanged;
                }
                Set(() => User, ref user, value);
                EditPasswordViewModel.User = value;
                HasChanges = false;
                if (user != null)
                {
                    user.PropertyChanged += OnUserPropertyChanged;
                }
            }
        }

        public EditPasswordViewModel EditPasswordViewModel { get; }

        public ObservableCollection<RoleViewModel> Roles { get; } = new ObservableCollection<RoleViewModel>();

        public RoleViewModel SelectedRole
        {
            get { return selectedRole; }
            set { Set(() => SelectedRole, ref selectedRole, value); }
        }

        public ObservableCollection<Office> Offices { get; } = new ObservableCollection<Office>();

        public Office SelectedOffice
        {
            get { return selectedOffice; }
            set { Set(() => SelectedOffice, ref selectedOffice, value); }
        }

        public ObservableCollection<UserGroup> UserGroupsList { get; } = new ObservableCollection<UserGroup>();

        public ObservableCollection<UserGroup> FilteredUserGroupsList { get; } = new ObservableCollection<UserGroup>();

        public ObservableCollection<UserGroup> SelectedUserGroups { get; } = new ObservableCollection<UserGroup>();

        public List<UserType> UserTypes { get; } = Enum.GetValues(typeof(UserType)).Cast<UserType>().Distinct().ToList();

        /// <summary>
        /// The chosen type is written to the user, which is what the save sends.
        /// </summary>
        public UserType SelectedUserType
        {
            get { return selectedUserType; }
            set
            {
                Set(() => SelectedUserType, ref selectedUserType, value);
                if (User != null)
                {
                    User.UserType = (int)value;
                }
            }
        }

        public ObservableCollection<LanguageModel> Languages { get; } = new ObservableCollection<LanguageModel>();

        public LanguageModel SelectedLanguage
        {
            get { return selectedLanguage; }
            set { Set(() => SelectedLanguage, ref selectedLanguage, value); }
        }

        public List<string> Themes { get; } = Enum.GetNames(typeof(ThemeNames)).ToList();

        public string SelectedTheme
        {
            get { return selectedTheme; }
            set { Set(() => SelectedTheme, ref selectedTheme, value); }
        }

        /// <summary>
        /// The theme is offered only to the logged-in user for their own account.
        /// </summary>
        public bool IsVisibleTheme
        {
            get { return isVisibleTheme; }
            set { Set(() => IsVisibleTheme, ref isVisibleTheme, value); }
        }

        public ObservableCollection<UserLicenseModel> UserLicenses { get; } = new ObservableCollection<UserLicenseModel>();

        public string DataPoolUserName
        {
            get { return dataPoolUserName; }
            set { Set(() => DataPoolUserName, ref dataPoolUserName, value); }
        }

        public string DataPoolPassword
        {
            get { return dataPoolPassword; }
            set { Set(() => DataPoolPassword, ref dataPoolPassword, value); }
        }

        public bool IsDataPoolEditable
        {
            get { return isDataPoolEditable; }
            set { Set(() => IsDataPoolEditable, ref isDataPoolEditable, value); }
        }

        public bool CanEditPassword
        {
            get { return canEditPassword; }
            set { Set(() => CanEditPassword, ref canEditPassword, value); }
        }

        /// <summary>
        /// Set by callers whose save may be followed by a restart of the program.
        /// </summary>
        public bool CanRequiredRestart
        {
            get { return canRequiredRestart; }
            set { Set(() => CanRequiredRestart, ref canRequiredRestart, value); }
        }

        /// <summary>
        /// Language and theme take effect on a restart; it is required when either differs from
        /// the loaded value.
        /// </summary>
        public bool RestartRequired
        {
            get
            {
                return CanRequiredRestart
                    && ((SelectedLanguage != null && SelectedLanguage.LanguageCode != loadedLanguageCode)
                        || (IsVisibleTheme && SelectedTheme != loadedTheme));
            }
        }

        public bool HasChanges
        {
            get { return hasChanges; }
            set { Set(() => HasChanges, ref hasChanges, value); }
        }

        public virtual bool IsUserGroupVisible => true;

        public SaveUserCommand SaveUserCommand
        {
            get { return saveUserCommand; }
            set { Set(() => SaveUserCommand, ref saveUserCommand, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads the offices and roles to choose from. Within the administration area the menu gets
        /// Save and Cancel; the own-profile dialog, whose user is set before activation, loads the
        /// user's settings here.
        /// </summary>
        public override void Activated()
        {
            base.Activated();

            Offices.Clear();
            var offices = Management.GetOfficesSelective(SecurityUserCache.Current);
            if (offices != null)
            {
                offices.ForEach(Offices.Add);
            }

            Roles.Clear();
            foreach (Role role in Enum.GetValues(typeof(Role)).Cast<Role>().Distinct())
            {
                // The same rule as the role filter of the client list: only roles below the
                // current user's.
                if ((int)role < SecurityUserCache.Current.RolesMember)
                {
                    Roles.Add(new RoleViewModel { Role = role, RoleName = RoleHelper.GetRoleMemberName(role) });
                }
            }

            if (ManagementViewModel != null)
            {
                SaveUserCommand.CloseAction = () => ManagementViewModel.MainView = MainViewType.UsersOverviewList;
                ManagementViewModel.Menu.Clear();
                ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Save, SaveUserCommand));
                ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Cancel, new RelayCommand(p => ManagementViewModel.MainView = MainViewType.UsersOverviewList)));
            }
            else if (User != null)
            {
                new LoadUserSettingsCommand(null, this).Execute(null);
            }
        }

        /// <summary>
        /// Lists the groups not yet picked.
        /// </summary>
        public void UpdateFilteredUserGroupList()
        {
            FilteredUserGroupsList.Clear();
            foreach (var userGroup in UserGroupsList.Where(g => SelectedUserGroups.All(s => s.UserGroupId != g.UserGroupId)))
            {
                FilteredUserGroupsList.Add(userGroup);
            }
        }

        /// <summary>
        /// Remembers the language and theme as loaded, the reference of RestartRequired.
        /// </summary>
        internal void SetLoadedLanguageAndTheme(string languageCode, string theme)
        {
            loadedLanguageCode = languageCode;
            loadedTheme = theme;
        }

        private void OnUserPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HasChanges = true;
        }

        #endregion
    }
}
