/*
 * One WinBiz import option: the base item's display name, plus a type that is fixed in the
 * constructor. The view model matches items by this type to link each parent option to its
 * AktivInaktiv child.
 */
using ELNOVAN.Common;
using System;
using ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog;

namespace ELNOVAN.UI.Common.DialogService.WinBizImportDialog
{
    public class WinBizImportExportItem : ImportExportItem
    {
        private WinBizImportExportItemType type;
        public WinBizImportExportItem(WinBizImportExportItemType type, string displayName)
            : base(displayName)
        {
            Type = type;
        }

        public WinBizImportExportItemType Type
        {
            get { return this.type; }
            // The private setter keeps the type from being changed from outside once the item is
            // built.
            private set { this.Set(() => this.Type, ref this.type, value); }
        }
    }
}
