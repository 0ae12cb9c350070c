/*
 * Sets up the WinBiz import options as six checkable items, each starting checked or not from one
 * bit of importOrders. The options form three pairs, each a parent with an AktivInaktiv child.
 * While the view model is active it listens to every item. When a parent's IsChecked changes, its
 * child is enabled to match, and it is also unchecked when the parent is turned off.
 */
using ELNOVAN.Common.Localization;
using ELNOVAN.UI.Common.DialogService.ImportExportTaltanorSettingsDialog;
using ELNOVAN.UI.Common.Localization;
using System;
using System.Linq;
using ELNOVAN.Common;
using static ELNOVAN.Common.Extensions.BankingExtensions;

namespace ELNOVAN.UI.Common.DialogService.WinBizImportDialog
{
    public class WinBizImportDialogViewModel : ImportExportDialogViewModelBase<WinBizImportExportItem>
    {
        public WinBizImportDialogViewModel(int importOrders)
        {
            // Bits 1 to 6, as tested by IsBitSet, map in order to the six items added below.
            var importKontenplan = importOrders.IsBitSet(1);
            var importKontenplanAktivInaktiv = importOrders.IsBitSet(2);
            var importKostenkontenplan = importOrders.IsBitSet(3);
            var importKostenkontenplanAktivInaktiv = importOrders.IsBitSet(4);
            var importMehrwertsteuer = importOrders.IsBitSet(5);
            var importMehrwertsteuerAktivInAktiv = importOrders.IsBitSet(6);

            Purpose = ImportExportDialogPurpose.WinBizImport;

            // The items are created enabled or not by the base class alone. Here only IsChecked is
            // set, so a child that starts checked under an unchecked parent keeps its state until
            // that parent is toggled.
            ImportExportItems.Add(new WinBizImportExportItem(WinBizImportExportItemType.Kontenplan, CommonLocalization.WinBizImportKontenplan) { IsChecked = importKontenplan });
            ImportExportItems.Add(new WinBizImportExportItem(WinBizImportExportItemType.KontenplanAktivInaktiv, CommonLocalization.WinBizImportKontenplanAktivInaktiv) { IsChecked = importKontenplanAktivInaktiv });
            ImportExportItems.Add(new WinBizImportExportItem(WinBizImportExportItemType.Kostenkontenplan, CommonLocalization.WinBizImportKostenKontenplan) { IsChecked = importKostenkontenplan });
            ImportExportItems.Add(new WinBizImportExportItem(WinBizImportExportItemType.KostenkontenplanAktivInaktiv, CommonLocalization.WinBizImportKostenKontenplanAktivInaktiv) { IsChecked = importKostenkontenplanAktivInaktiv });
            ImportExportItems.Add(new WinBizImportExportItem(WinBizImportExportItemType.Mehrwertsteuer, CommonLocalization.WinBizImportMehrwertsteuern) { IsChecked = importMehrwertsteuer });
            ImportExportItems.Add(new WinBizImportExportItem(WinBizImportExportItemType.MehrwertsteuerAktivInaktiv, CommonLocalization.WinBizImportMehrwertsteuernAktivInaktiv) { IsChecked = importMehrwertsteuerAktivInAktiv });
        }

        public override void Activated()
        {
            base.Activated();
            Hint = CommonLocalization.ImportWinBizWarning;

            // Items are subscribed here rather than in the constructor, so changes are tracked
            // only between Activated and Deactivated.
            foreach (var item in ImportExportItems)
            {
                item.PropertyChanged += OnItemPropertyChanged;
            }
        }

        public override void Deactivated()
        {
            // Removes each subscription made in Activated, before the base class deactivates.
            foreach (var item in ImportExportItems)
            {
                item.PropertyChanged -= OnItemPropertyChanged;
            }
            base.Deactivated();
        }

        private void OnItemPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            var itemSource = sender as WinBizImportExportItem;
            // Events from senders that are not WinBiz items, or about any property other than
            // IsChecked, are ignored.
            if (e.PropertyName == BindableBase.GetPropertyName( () => itemSource.IsChecked) &&
                itemSource != null)
            {
                // All three calls run, but SetEnabled acts only when the item's type is that
                // pair's parent, so at most one of them changes anything.
                SetEnabled(itemSource, WinBizImportExportItemType.Kontenplan,
                    WinBizImportExportItemType.KontenplanAktivInaktiv);

                SetEnabled(itemSource, WinBizImportExportItemType.Kostenkontenplan,
                    WinBizImportExportItemType.KostenkontenplanAktivInaktiv);

                SetEnabled(itemSource, WinBizImportExportItemType.Mehrwertsteuer,
                    WinBizImportExportItemType.MehrwertsteuerAktivInaktiv);
            }
        }

        private void SetEnabled(WinBizImportExportItem item, WinBizImportExportItemType parentType, WinBizImportExportItemType type)
        {
            if (item.Type == parentType)
            {
                // ToList copies the items and Find takes the first one with the child type. If
                // there is no such item, nothing happens.
                var child = ImportExportItems.ToList().Find(i => i.Type == type);
                if (child != null)
                {
                    child.IsEnabled = item.IsChecked;
                    if (item.IsChecked == false)
                    {
                        // Unchecking the child raises its own IsChecked change and calls the
                        // handler again. The child's type is no pair's parent, though, so that
                        // second call does nothing.
                        child.IsChecked = false;
                    }
                }
            }
        }
    }
}
