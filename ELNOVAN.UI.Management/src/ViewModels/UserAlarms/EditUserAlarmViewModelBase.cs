/*
 * Backs a screen for creating or editing one user alarm: it holds the UserAlarm being edited plus
 * in-memory previews of its German and French display documents. Activated rebuilds the shared
 * management menu with Save and Cancel entries; Save sends the alarm to the management service and
 * returns to the user alarms overview only when no errors come back. The two choose-file commands
 * both run ChooseFileAsync, which reads the picked file and writes its path and bytes into the
 * UserAlarm and its preview stream. UserAlarm must be set before a file is chosen or saved, and
 * Deactivated clears the previews.
 */
using System;
using System.Reflection;
using System.Threading.Tasks;
using log4net;
using ELNOVAN.Common.Management;
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Management.ViewModels.Common;
using ELNOVAN.UI.Management.Localization;
using ELNOVAN.UI.Common.DialogService;
using ELNOVAN.UI.Common.Cache;
using System.Windows.Input;
using System.IO;

namespace ELNOVAN.UI.Management.ViewModels.UserAlarms
{
    /// <summary>
    /// Base class for EditUserAlarmViewModel
    /// </summary>
    public abstract class EditUserAlarmViewModelBase : ManagementViewModelBase
    {
        #region Fields

        /// <summary>
        /// Created in a static initializer, so the logger is named after this base class even when
        /// a derived view model is logging.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private UserAlarm userAlarm;
        /// <summary>
        /// Preview streams wrap the same byte arrays stored on UserAlarm, so the shown document and
        /// the saved data come from one read.
        /// </summary>
        private Stream documentSourceGermanFile;
        private Stream documentSourceFrenchFile;

        #endregion
        
        #region Properties

        /// <summary>
        /// UserAlarm object which should be saved
        /// </summary>
        public UserAlarm UserAlarm
        {
            get { return this.userAlarm; }
            set { this.Set(ref userAlarm, value); }
        }

        /// <summary>
        /// Document source of german file, which should be displayed to the user
        /// </summary>
        public Stream DocumentSourceGermanFile
        {
            get { return documentSourceGermanFile; }
            // Only this class and derived view models replace the previews; the view can only read
            // them.
            protected set { Set(ref documentSourceGermanFile, value); }
        }

        /// <summary>
        /// Document source of french file, which should be displayed to the user
        /// </summary>
        public Stream DocumentSourceFrenchFile
        {
            get { return documentSourceFrenchFile; }
            protected set { Set(ref documentSourceFrenchFile, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Command which is used by the Choose file button for german file
        /// </summary>
        public ICommand ChooseGermanFileCommand { get; }

        /// <summary>
        /// Command which is used by the Choose file button for french file
        /// </summary>
        public ICommand ChooseFrenchFileCommand { get; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="managementViewModel"></param>
        protected EditUserAlarmViewModelBase(ManagementViewModel managementViewModel) : base(managementViewModel)
        {
            // Both commands share ChooseFileAsync and differ only in which language's file name,
            // data and preview they fill.
            ChooseGermanFileCommand = new RelayCommand(async p => await ChooseFileAsync(LanguageType.German));
            ChooseFrenchFileCommand = new RelayCommand(async p => await ChooseFileAsync(LanguageType.French));
        }

        #endregion
        
        #region Methods

        /// <summary>
        ///     Specifies the actions which should be executed, when this ViewModel gets activated.
        /// </summary>
        public override void Activated()
        {
            // The menu is shared by all management views, so it is cleared before this view's own
            // entries are added.
            base.Activated();
            this.ManagementViewModel.Menu.Clear();
            // The can-execute check keeps Save disabled while no UserAlarm is set, because
            // SaveUserAlarmAsync reads its properties right away.
            this.ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Save, new RelayCommand(async p => await SaveUserAlarmAsync(), p => UserAlarm != null)));
            // Cancel only switches the main view; edits already made to the UserAlarm object are
            // not rolled back here.
            this.ManagementViewModel.Menu.Add(new MenuViewModel(ManagementLocalization.Cancel, new RelayCommand(p => this.ManagementViewModel.MainView = MainViewType.UserAlarmsOverview)));
        }

        /// <summary>
        ///     Specifies the actions which should be executed, when this ViewModel gets deactivated.
        /// </summary>
        public override void Deactivated()
        {
            base.Deactivated();
            // After leaving the view, no preview is shown until a file is chosen again; UserAlarm
            // itself keeps its value.
            this.DocumentSourceGermanFile = null;
            this.DocumentSourceFrenchFile = null;
        }

        #endregion
        
        #region Private Methods

        /// <summary>
        /// Saves the user alarm
        /// </summary>
        /// <returns></returns>
        private async Task SaveUserAlarmAsync()
        {
            // Set before the try so the finally block resets it on every path, including the early
            // return on validation errors.
            ManagementViewModel.IsBusy = true;

            try
            {
                ELNOVAN.CP.Management.Management service = new ELNOVAN.CP.Management.Management();
                log.Debug($"SaveUserAlarmAsync => Start to save user alarm. " +
                    $"ShowFrom: {UserAlarm.ShowFrom}, " +
                    $"ShowUntil: {UserAlarm.ShowUntil}, " +
                    $"DisplayFileNameGerman: {UserAlarm.DisplayFileNameGerman}, " +
                    $"DisplayFileNameFrench: {UserAlarm.DisplayFileNameFrench}, " +
                    $"CloseApplication: {UserAlarm.CloseApplication}");
                // The alarm is sent together with the cached current security user, and the
                // service returns the alarm as saved, which may carry validation errors.
                UserAlarm savedUserAlarm = await service.SaveUserAlarmAsync(SecurityUserCache.Current, UserAlarm);
                // A null result fails this check (null == true is false), so it is handled like
                // success: logged and followed by navigation to the overview.
                if (savedUserAlarm?.HasErrors == true)
                {
                    log.Warn($"SaveUserAlarmAsync => Finished saving user alarm ended with erros. " +
                       $"ShowFrom: {savedUserAlarm?.ShowFrom}, " +
                       $"ShowUntil: {savedUserAlarm?.ShowUntil}, " +
                       $"DisplayFileNameGerman: {savedUserAlarm?.DisplayFileNameGerman}, " +
                       $"DisplayFileNameFrench: {savedUserAlarm?.DisplayFileNameFrench}, " +
                       $"CloseApplication: {savedUserAlarm?.CloseApplication}, " +
                       $"Errors: {savedUserAlarm?.GetAllErrorsAsString()}");
                    // The user stays on this view with the alarm unchanged, so the entries can be
                    // corrected and saved again.
                    DialogService.Current.Alert(string.Format(ManagementLocalization.ErrorWhileSavingUserAlarm, savedUserAlarm?.GetAllErrorsAsString()), ManagementLocalization.ErrorWhileSavingUserAlarmTitle, true);
                    return;
                }

                log.Debug($"SaveUserAlarmAsync => Successfully saved user alarm. " +
                       $"ShowFrom: {savedUserAlarm?.ShowFrom}, " +
                       $"ShowUntil: {savedUserAlarm?.ShowUntil}, " +
                       $"DisplayFileNameGerman: {savedUserAlarm?.DisplayFileNameGerman}, " +
                       $"DisplayFileNameFrench: {savedUserAlarm?.DisplayFileNameFrench}, " +
                       $"CloseApplication: {savedUserAlarm?.CloseApplication}");
                // Navigation happens only here, after a save without errors; both error paths
                // leave the user on the edit view.
                ManagementViewModel.MainView = MainViewType.UserAlarmsOverview;
            }
            catch (Exception e)
            {
                // Any exception from the service call ends up here, and the user is again left on
                // the edit view.
                log.Warn($"SaveUserAlarmAsync => Finished saving user alarm ended with exception. Exception: {e.Message}, StackTrace: {e.StackTrace}");
                DialogService.Current.Alert(string.Format(ManagementLocalization.ErrorWhileSavingUserAlarm, e.Message), ManagementLocalization.ErrorWhileSavingUserAlarmTitle, true);
            }
            finally
            {
                ManagementViewModel.IsBusy = false;
            }
        }

        /// <summary>
        /// Opens a file dialog to choose a file
        /// </summary>
        /// <param name="languageType"></param>
        /// <returns></returns>
        private async Task ChooseFileAsync(LanguageType languageType)
        {
            // The filter index is stored as localized text and is turned into the dialog's numeric
            // filter index with int.Parse.
            string fileName = DialogService.Current.OpenFileDialog(
                ManagementLocalization.ChooseFileDialogTitle,
                ManagementLocalization.ChooseFileDialogFileName,
                ManagementLocalization.ChooseFileFileExtension,
                ManagementLocalization.ChooseFileFilter,
                int.Parse(ManagementLocalization.ChooseFileFilterIndex));

            // A null or empty name means the dialog was cancelled, so nothing changes and the busy
            // flag is not touched.
            if (!string.IsNullOrEmpty(fileName))
            {
                ManagementViewModel.IsBusy = true;

                try
                {
                byte[] bytes;
                // Opened read-only and closed by the using block before the bytes are stored, so
                // the file is not kept open during the edit.
                using (FileStream fileStream = File.Open(fileName, FileMode.Open, FileAccess.Read))
                {
                    // The buffer is sized to the whole file so its full content is stored on the
                    // alarm in one array.
                    bytes = new byte[fileStream.Length];
                    await fileStream.ReadAsync(bytes, 0, (int)fileStream.Length);
                }

                // The UserAlarm is changed only after a successful read, so a failed read leaves
                // the earlier file name, data and preview in place.
                switch (languageType)
                {
                    case LanguageType.German:
                        UserAlarm.DisplayFileNameGerman = fileName;
                        UserAlarm.DisplayDataGerman = bytes;
                        // The preview gets a new stream over the same bytes, replacing any earlier
                        // German preview.
                        DocumentSourceGermanFile = new MemoryStream(bytes);
                        break;
                    case LanguageType.French:
                        UserAlarm.DisplayFileNameFrench = fileName;
                        UserAlarm.DisplayDataFrench = bytes;
                        DocumentSourceFrenchFile = new MemoryStream(bytes);
                        break;
                }

                }
                catch (Exception e)
                {
                    // Errors such as a missing or locked file are logged with their stack trace
                    // and shown to the user as an alert.
                    log.Warn($"ChooseFileAsync => Reading the chosen file ended with exception. Exception: {e.Message}, StackTrace: {e.StackTrace}");
                    DialogService.Current.Alert(e.Message, ManagementLocalization.Error);
                }
                finally
                {
                    // IsBusy is reset in finally, so the screen is not left busy when opening or
                    // reading the file fails.
                    ManagementViewModel.IsBusy = false;
                }
            }
        }

        #endregion
    }
}
