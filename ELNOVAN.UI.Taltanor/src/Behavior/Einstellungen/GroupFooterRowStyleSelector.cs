/*
 * Picks a style for grid group rows: a group whose first item is an MwstCodeZuordnung with a
 * non-empty JalleroTwinMwstNr gets BigGroupStyle, any other group gets SmallGroupStyle.
 */
using ELNOVAN.Common.Taltanor;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace ELNOVAN.UI.Taltanor.Behavior.Einstellungen
{
    public class GroupFooterRowStyleSelector : StyleSelector
    {
        public Style BigGroupStyle { get; set; }
        public Style SmallGroupStyle { get; set; }

        public override Style SelectStyle(object item, DependencyObject container)
        {
            CollectionViewGroup group;

            if ((group = item as CollectionViewGroup) != null)
            {
                // Only the first item decides, so a group mixing filled and empty numbers follows
                // its first row.
                if ((group.ItemCount > 0) && (group.Items.FirstOrDefault() is MwstCodeZuordnung rowData) && !string.IsNullOrEmpty(rowData.JalleroTwinMwstNr))
                {
                    return this.BigGroupStyle;
                }

                return this.SmallGroupStyle;
            }

            // Items that are not groups get null, so no style is chosen for them.
            return null;
        }
    }
}
