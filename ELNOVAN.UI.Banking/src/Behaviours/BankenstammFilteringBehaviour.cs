/*
 * Narrows the bank master list in a Telerik searchable control to the entries that match the typed
 * text. The supplied search path and search mode are ignored, and the control's escaped items are
 * always left out.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ELNOVAN.Common.Banking;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Banking.Behaviours
{
    public class BankenstammFilteringBehaviour : FilteringBehavior
    {
        public override IEnumerable<object> FindMatchingItems(string searchText, IList items,
            IEnumerable<object> escapedItems, string textSearchPath, TextSearchMode textSearchMode)
        {
            // Blank or whitespace text keeps every non-escaped item, of any type, and the result
            // is evaluated lazily.
            if (string.IsNullOrWhiteSpace(searchText))
                return items.OfType<object>().Where(x => !escapedItems.Contains(x));

            // Only Bankenstamm items survive. The clearing number is a plain substring test, so
            // "70" matches 700. The institute name is compared after lowercasing both sides, so
            // case is ignored.
            return items
                .OfType<Bankenstamm>()
                .Where(b => b.ClearingNummer.ToString().Contains(searchText) || b.Institut.ToLower().Contains(searchText.ToLower()))
                .Where(x => !escapedItems.Contains(x))
                .ToList();
        }
    }
}
