/*
 * Holds the list of import items shown in the cash import dialog, together with a flag for whether
 * cash data may be imported. Callers query an item's checked state by its display text.
 */
namespace ELNOVAN.UI.Common.DialogService.ImportCashDialog
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using ELNOVAN.UI.Common.ViewModels;
    using Telerik.Windows.Diagrams.Core;

    public class ShowImportCashDialogViewModel : BaseViewModel
    {
        public ShowImportCashDialogViewModel(IEnumerable<ImportItem> items, bool canImportCashData)
        {
            this.Items.Clear();
            items.ForEach(this.Items.Add);
            this.CanImportCashData = canImportCashData;
        }

        private bool canImportCashData;
        public ObservableCollection<ImportItem> Items { get; } = new ObservableCollection<ImportItem>();

        public bool CanImportCashData
        {
            get { return this.canImportCashData; }
            set { this.Set(ref this.canImportCashData, value); }
        }

        public bool IsChecked(string displayName)
        {
            // Uses the first item whose DisplayText equals displayName, so duplicates resolve to
            // the earliest one. It returns false when no item matches.
            return this.Items.FirstOrDefault(i => displayName == i.DisplayText)?.IsChecked ?? false;
        }
    }
}
