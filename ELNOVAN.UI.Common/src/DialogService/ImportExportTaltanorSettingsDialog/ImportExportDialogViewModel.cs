/*
 * Builds the items the import/export dialog lists from two flags and keeps a reference to each
 * item, so the commands can check afterwards whether it was ticked.
 */
using ELNOVAN.UI.Common.Localization;

namespace ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog
{
    /// <summary>
    /// The Taltanor settings offered for import or export: the rebooking scheme and the VAT code
    /// mapping. A part that is not offered stays null.
    /// </summary>
    public class ImportExportDialogViewModel : ImportExportDialogViewModelBase<ImportExportItem>
    {
        public ImportExportDialogViewModel(ImportExportDialogPurpose purpose, bool offerUmkontierungsschema, bool offerMwstCodeZuordnung)
        {
            Purpose = purpose;

            // The scheme is added before the mapping, so when both are offered they appear in
            // ImportExportItems in that order.
            if (offerUmkontierungsschema)
            {
                UmkontierungsschemaItem = new ImportExportItem(CommonLocalization.ImportExportUmkontierungsschema);
                ImportExportItems.Add(UmkontierungsschemaItem);
            }

            if (offerMwstCodeZuordnung)
            {
                MwstCodeZuordnungItem = new ImportExportItem(CommonLocalization.ImportExportMwstCodeZuordnung);
                ImportExportItems.Add(MwstCodeZuordnungItem);
            }
        }

        public ImportExportItem UmkontierungsschemaItem { get; private set; }

        public ImportExportItem MwstCodeZuordnungItem { get; private set; }

        /// <summary>
        /// An item that was never created reads as unchecked, since null?.IsChecked == true is
        /// false.
        /// </summary>
        public bool IsUmkontierungsschemaChecked => UmkontierungsschemaItem?.IsChecked == true;

        public bool IsMwstCodeZuordnungChecked => MwstCodeZuordnungItem?.IsChecked == true;
    }
}
