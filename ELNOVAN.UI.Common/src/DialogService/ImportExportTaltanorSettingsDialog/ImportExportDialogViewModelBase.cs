/*
 * Base view model for an import, export or restore-defaults dialog over items of type TItemType.
 * It holds the header, description text, hint, command button text, the two commands and an
 * observable item list. The three texts are derived from Purpose by SetImportExportText. That
 * method runs once on activation and again whenever a PropertyChanged event names Purpose, through
 * a handler attached only between Activated and Deactivated. Derived classes can override
 * SetImportExportText to supply other texts.
 */
using ELNOVAN.Common;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;


namespace ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog
{
    public class ImportExportDialogViewModelBase<TItemType> : BaseViewModel where TItemType : ImportExportItem
    {

        #region Fields
        private string header;
        private ImportExportDialogPurpose purpose;
        private string importExportText;
        private string hint;
        private string importExportCommandText;
        /// <summary>
        /// Readonly and created once, so bindings always see the same collection instance; callers
        /// fill or clear it rather than replace it.
        /// </summary>
        private readonly ObservableCollection<TItemType> importExportItems = new ObservableCollection<TItemType>();
        private ICommand importExportCommand, cancelCommand;
        #endregion

        #region Properties

        public string Header
        {
            get { return header; }
            set { Set(() => Header, ref header, value); }
        }

        public ObservableCollection<TItemType> ImportExportItems
        {
            get { return importExportItems; }
        }

        public ImportExportDialogPurpose Purpose
        {
            get { return purpose; }
            set { Set(() => Purpose, ref purpose, value); }
        }

        public string ImportExportText
        {
            get { return importExportText; }
            set { Set(() => ImportExportText, ref importExportText, value); }
        }

        public string Hint
        {
            get { return hint; }
            set { Set(ref hint, value); }
        }

        public string ImportExportCommandText
        {
            get { return importExportCommandText; }
            // Only SetImportExportText assigns this text, so the button text always follows
            // Purpose.
            private set { Set(() => ImportExportCommandText, ref importExportCommandText, value); }
        }

        public ICommand ImportExportCommand
        {
            get { return importExportCommand; }
            set { Set(() => ImportExportCommand, ref importExportCommand, value); }
        }

        public ICommand CancelCommand
        {
            get { return cancelCommand; }
            set { Set(() => CancelCommand, ref cancelCommand, value); }
        }

        #endregion


        #region Public Methods
        public override void Activated()
        {
            base.Activated();
            // The handler picks up later Purpose changes, while the direct call fills the texts
            // for a Purpose assigned before activation.
            PropertyChanged += OnPropertyChanged;
            SetImportExportText();
        }

        public override void Deactivated()
        {
            base.Deactivated();
            // Once detached, Purpose changes made while inactive no longer rewrite the texts until
            // the next activation.
            PropertyChanged -= OnPropertyChanged;
        }
        #endregion

        #region Protected Methods

        protected virtual void SetImportExportText()
        {
            // A Purpose value without a case leaves all three texts as they were.
            switch (Purpose)
            {
                case ImportExportDialogPurpose.Import:
                    Header = CommonLocalization.Import;
                    ImportExportText = CommonLocalization.ImportText;
                    ImportExportCommandText = CommonLocalization.Import;
                    break;
                case ImportExportDialogPurpose.Export:
                    Header = CommonLocalization.Export;
                    ImportExportText = CommonLocalization.ExportText;
                    ImportExportCommandText = CommonLocalization.Export;
                    break;
                // Restore defaults gets its own command text, whereas Import and WinBizImport both
                // reuse CommonLocalization.Import for the button.
                case ImportExportDialogPurpose.RestoreDefaults:
                    Header = CommonLocalization.RestoreDefaults;
                    ImportExportText = CommonLocalization.RestoreDefaultsText;
                    ImportExportCommandText = CommonLocalization.RestoreDefaultsCommandText;
                    break;
                case ImportExportDialogPurpose.WinBizImport:
                    Header = CommonLocalization.WinBizImportTitle;
                    ImportExportText = CommonLocalization.WinBizImportHinweis;
                    ImportExportCommandText = CommonLocalization.Import;
                    break;
            }
        }
        #endregion

        #region Private Methods
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Matching only Purpose means the Header and text changes raised by
            // SetImportExportText itself do not trigger it again.
            if (propertyChangedEventArgs.PropertyName == BindableBase.GetPropertyName(() => Purpose))
            {
                SetImportExportText();
            }
        }

        #endregion

    }
}
