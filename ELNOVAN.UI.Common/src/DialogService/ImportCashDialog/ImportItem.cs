/*
 * Holds one entry of the cash import dialog: a display text fixed at construction plus enabled,
 * checked and imported-before flags. Every value is stored through the inherited BindableBase Set
 * helper.
 */
using ELNOVAN.Common;

namespace ELNOVAN.UI.Common.DialogService.ImportCashDialog
{
    public class ImportItem : BindableBase
    {
        #region Fields
        private string displayText;
        private bool isEnabled;
        private bool isChecked;
        private bool isImportedBefore;
        #endregion

        /// <summary>
        /// With only a text given, the item starts enabled, checked and not imported before.
        /// </summary>
        public ImportItem(string displayText, bool isEnabled = true, bool isChecked = true, bool isImportedBefore = false)
        {
            DisplayText = displayText;
            IsEnabled = isEnabled;
            IsChecked = isChecked;
            IsImportedBefore = isImportedBefore;
        }

        #region Properties
        public string DisplayText
        {
            get { return displayText; }
            // Only the constructor assigns the text, so it stays fixed afterwards.
            private set { Set(ref displayText, value); }
        }

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { Set(ref isEnabled, value); }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { Set(ref isChecked, value); }
        }

        public bool IsImportedBefore
        {
            get { return isImportedBefore; }
            set { Set(ref isImportedBefore, value); }
        }
        #endregion
    }
}
