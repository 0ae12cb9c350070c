/*
 * Bindable checkbox entry that pairs a PrintInventorySection with its description text. Only
 * IsChecked is writable from outside; section and description are fixed at construction.
 */
using ELNOVAN.Common;
using ELNOVAN.Common.Betriebsdaten.Model.InventoryReport;

namespace ELNOVAN.UI.Betriebsdaten.Model.PrintInventory
{
    public class PrintInventoryTypeItem : BindableBase
    {
        private string description;
        private bool isChecked;
        private PrintInventorySection printSection;

        public PrintInventoryTypeItem(PrintInventorySection printSection, string description)
        {
            PrintSection = printSection;
            Description = description;
        }

        public string Description
        {
            get { return description; }
            private set { Set(ref description, value); }
        }

        /// <summary>
        /// IsChecked starts false because the constructor does not assign it.
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set { Set(ref isChecked, value); }
        }

        public PrintInventorySection PrintSection
        {
            get { return printSection; }
            private set { Set(ref printSection, value); }
        }
    }
}
