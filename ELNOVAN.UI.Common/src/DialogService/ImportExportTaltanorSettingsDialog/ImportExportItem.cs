/*
 * Represents one named entry in the settings import/export dialog, the item type that
 * ImportExportDialogViewModelBase is constrained to. A new item starts checked and enabled, and
 * all three properties are publicly settable through the inherited Set helper.
 */
using ELNOVAN.Common;
using System.Linq.Expressions;

namespace ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog
{
    public class ImportExportItem : BindableBase
    {
        #region Fields
        private string displayName;
        private bool isChecked, isEnabled;
        #endregion

        #region Constructor
        public ImportExportItem(string displayName)
        {
            this.DisplayName = displayName;

            // Every item therefore starts selected and selectable until a caller changes these
            // flags.
            IsChecked = true;
            IsEnabled = true;
        }
        #endregion

        #region Properties
        public string DisplayName
        {
            get { return displayName; }
            set { this.Set(() => DisplayName, ref displayName, value); }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { this.Set(() => IsChecked, ref isChecked, value); }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { this.Set(() => IsEnabled, ref isEnabled, value); }
        }

        #endregion
    }
}
