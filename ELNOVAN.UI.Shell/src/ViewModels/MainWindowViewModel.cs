using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

using ELNOVAN.Common;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Localization;
using ELNOVAN.Common.Management;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Extensions;
using ELNOVAN.UI.Common.Interfaces;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Shell.Commands;
using ELNOVAN.UI.Shell.Dialogs;
using ELNOVAN.UI.Shell.UserAlarms;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Shell.ViewModels
{
    /// <summary>
    /// The main window's state: the login, the module list with the selected module, the busy
    /// state, the apps menu and the shell menu commands.
    /// </summary>
    public class MainWindowViewModel : BaseViewModel
    {
        private readonly IUnityContainer container;
        private readonly IManagement management;
        private List<UserSetting> userSettings;
        private ModuleViewModel selectedModule;
        private Visibility isMenuVisible = Visibility.Collapsed;

        public MainWindowViewModel(IUnityContainer container, IManagement management, IBusyContentViewModel busyContentViewModel)
        {
            this.container = container;
            this.management = management;
            BusyContentViewModel = busyContentViewModel;
            Modules = new ObservableCollection<ModuleViewModel>();

            ChangeLogedInUserCommand = new ChangeLogedInUserCommand(this);
            ChangePasswordCommand = new ChangePasswordCommand(this);
            EditLogedInUserCommand = new EditLogedInUserCommand(this);
            HelpCommand = new HelpCommand(this);
            InfoCommand = new InfoCommand(this);
            LicenseCommand = new LicenseCommand(this);
            OnlineSupportCommand = new OnlineSupportCommand(this);
            LogoutCommand = new LogoutCommand(management);
            ShowMenuCommand = new RelayCommand(p => IsMenuVisible = IsMenuVisible == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible, null);
        }

        public ObservableCollection<ModuleViewModel> Modules { get; private set; }

        /// <summary>
        /// The module on screen; the session keeps its ID, so the next login opens it again.
        /// </summary>
        public ModuleViewModel SelectedModule
        {
            get { return selectedModule; }
            set
            {
                Set(ref selectedModule, value);
                if (SecurityUserCache.Current != null && value?.Module != null)
                {
                    SecurityUserCache.Current.CurrentMenuString = value.Module.ModuleID.ToString();
                }
            }
        }

        public IBusyContentViewModel BusyContentViewModel { get; private set; }

        /// <summary>
        /// The apps menu with the module list.
        /// </summary>
        public Visibility IsMenuVisible
        {
            get { return isMenuVisible; }
            set { Set(ref isMenuVisible, value); }
        }

        public ChangeLogedInUserCommand ChangeLogedInUserCommand { get; private set; }
        public ChangePasswordCommand ChangePasswordCommand { get; private set; }
        public EditLogedInUserCommand EditLogedInUserCommand { get; private set; }
        public HelpCommand HelpCommand { get; private set; }
        public InfoCommand InfoCommand { get; private set; }
        public LicenseCommand LicenseCommand { get; private set; }
        public OnlineSupportCommand OnlineSupportCommand { get; private set; }
        public LogoutCommand LogoutCommand { get; private set; }
        public RelayCommand ShowMenuCommand { get; private set; }

        /// <summary>
        /// Login, then the TAN confirmation, the terms (until accepted) and the welcome page (until
        /// the user turns it off); on success the user's settings are restored, the modules are
        /// loaded and the alarm check starts. False when the user gives up or declines the terms.
        /// </summary>
        public bool Login()
        {
            LoginViewModel loginViewModel = new LoginViewModel(management);
            LoginDialog loginDialog = new LoginDialog();
            loginViewModel.LoginCommand.CloseAction = () => loginDialog.Close();
            loginDialog.DataContext = loginViewModel;
            loginDialog.ShowDialog();

            if (SecurityUserCache.Current == null)
            {
                return false;
            }

            userSettings = management.GetUserSettings(SecurityUserCache.Current.UserID) ?? new List<UserSetting>();
            SecurityUserCache.InstallationType = management.GetInstallationType();

            if (!ConfirmTan() || !AcceptAgbAndWelcome())
            {
                return false;
            }

            RestoreUserSettings();
            LoadModules();
            UserAlarmsRepository.StartSchedulerAsync();
            return true;
        }

        private bool ConfirmTan()
        {
            bool confirmed = false;
            TanLoginDialog tanLoginDialog = new TanLoginDialog();
            TanLoginDialogViewModel tanLoginDialogViewModel = new TanLoginDialogViewModel(() =>
            {
                confirmed = true;
                tanLoginDialog.Close();
            });

            User user = management.GetUser(SecurityUserCache.Current.UserID, SecurityUserCache.Current);
            TanLoginDialogViewModel.SetTanSendingMethod(tanLoginDialogViewModel, userSettings.GetUserSettingAsEnum<TanSendingMethod>(UserSettingStrings.TanSendingMethod), user);

            // Only a client administrator may move to another office on the way in.
            if (SecurityUserCache.Current.CheckAccess(Role.MANDANTADMINISTRATOR))
            {
                tanLoginDialogViewModel.Offices = management.GetOffices();
            }

            tanLoginDialog.DataContext = tanLoginDialogViewModel;
            tanLoginDialog.ShowDialog();
            return confirmed;
        }

        /// <summary>
        /// The terms, while the user has not accepted them: accepting stores the date, declining
        /// ends the start. Then the welcome page, unless the user turned it off there.
        /// </summary>
        private bool AcceptAgbAndWelcome()
        {
            User user = management.GetUser(SecurityUserCache.Current.UserID, SecurityUserCache.Current);
            // Saving the user keeps the stored password, as the office change of the TAN step does.
            user.PasswordConfirmation = user.Password;
            user.OldPassword = user.OriginalPassword;

            if (user.AgbAcceptedOn == null)
            {
                if (new AcceptAgbDialog().ShowDialog() != true)
                {
                    return false;
                }

                user.AgbAcceptedOn = System.DateTime.Now;
                user = management.SaveUser(user, SecurityUserCache.Current);
            }

            if (user.ShowWelcomeScreenAgain != false)
            {
                new ShowWelcomeDialog { DataContext = new ShowWelcomeDialogViewModel(user, management) }.ShowDialog();
            }

            return true;
        }

        /// <summary>
        /// The session options and the theme the user left; the handlers App holds save them again
        /// when they change.
        /// </summary>
        private void RestoreUserSettings()
        {
            SecurityUserCache.Current.ShowAccountKind = userSettings.GetUserSetting<bool>(UserSettingStrings.ShowAccountKind);
            SecurityUserCache.Current.ShowSimpleBookingTemplates = userSettings.GetUserSetting<bool>(UserSettingStrings.ShowSimpleBookingTemplates);
            SecurityUserCache.Current.AutoUpdateBelegNummer = userSettings.GetUserSetting<bool>(UserSettingStrings.AutoUpdateBelegNummer);

            string themeName = userSettings.GetUserSetting<string>(UserSettingStrings.ThemeName);
            if (!string.IsNullOrEmpty(themeName))
            {
                SecurityUserCache.Current.CurrentThemeName = themeName;
                SettingsExtensions.SetTheme(themeName);
            }
        }

        /// <summary>
        /// Every registered module joins the list. The list starts on the first module; the one
        /// the user left is opened through its switch command, which checks the client first.
        /// </summary>
        private void LoadModules()
        {
            string lastMenu = SecurityUserCache.Current.CurrentMenuString;

            Modules.Clear();
            foreach (IModule module in container.ResolveAll<IModule>().OrderBy(m => m.ModuleID))
            {
                Modules.Add(new ModuleViewModel(this, module));
            }

            SelectedModule = Modules.FirstOrDefault();
            if (SelectedModule != null)
            {
                SelectedModule.Module.ActivateAsync();

                ModuleViewModel lastModule = System.Enum.TryParse(lastMenu, out AppIdentification lastModuleId)
                    ? Modules.FirstOrDefault(m => m.Module.ModuleID == lastModuleId)
                    : null;
                if (lastModule != null && lastModule != SelectedModule)
                {
                    lastModule.ShowModuleViewCommand.Execute(null);
                }
            }
        }

        /// <summary>
        /// Puts the main window where the user left it.
        /// </summary>
        public void RestoreUserPreferences(RadWindow window)
        {
            window.Left = userSettings.GetUserSetting(UserSettingStrings.WindowLeft, window.Left);
            window.Top = userSettings.GetUserSetting(UserSettingStrings.WindowTop, window.Top);
            window.Height = userSettings.GetUserSetting(UserSettingStrings.WindowHeight, window.Height);
            window.Width = userSettings.GetUserSetting(UserSettingStrings.WindowWidth, window.Width);
            window.WindowState = userSettings.GetUserSettingAsEnum<WindowState>(UserSettingStrings.WindowState);
        }

        /// <summary>
        /// Stores the window's placement when it closes.
        /// </summary>
        public void SaveUserPreferences(WindowState windowState, double left, double top, double height, double width)
        {
            var settings = new List<UserSetting>
            {
                new UserSetting { Key = UserSettingStrings.WindowState, Value = windowState.ToString(), UserID = SecurityUserCache.Current.UserID },
                new UserSetting { Key = UserSettingStrings.WindowLeft, Value = left.ToString(), UserID = SecurityUserCache.Current.UserID },
                new UserSetting { Key = UserSettingStrings.WindowTop, Value = top.ToString(), UserID = SecurityUserCache.Current.UserID },
                new UserSetting { Key = UserSettingStrings.WindowHeight, Value = height.ToString(), UserID = SecurityUserCache.Current.UserID },
                new UserSetting { Key = UserSettingStrings.WindowWidth, Value = width.ToString(), UserID = SecurityUserCache.Current.UserID }
            };
            management.SaveUserSettings(settings, SecurityUserCache.Current);
        }
    }
}
