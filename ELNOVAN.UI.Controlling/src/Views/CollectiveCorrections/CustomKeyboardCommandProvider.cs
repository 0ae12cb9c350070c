/*
 * Changes the grid's key handling in one case only. Return, while a new booking row is in edit
 * mode, yields the commands the default provider gives for Tab. Every other key, and Return on
 * existing rows, keeps the default commands.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ELNOVAN.Common;
using Telerik.Windows.Controls.GridView;

namespace ELNOVAN.UI.Controlling.Views.CollectiveCorrections
{
    public class CustomKeyboardCommandProvider : DefaultKeyboardCommandProvider
    {
        private GridViewDataControl gridViewDataControl;
        public CustomKeyboardCommandProvider(GridViewDataControl grid) : base(grid)
        {
            this.gridViewDataControl = grid;
        }

        public override IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            if (key == Key.Return)
            {
                // RowInEditMode is null when no row is being edited, so the pattern fails and
                // falls through to the default.
                if ((this.gridViewDataControl.RowInEditMode as FrameworkElement)?.DataContext is Buchung currentEditingBuchung && currentEditingBuchung?.IsNew == true)
                {
                    return base.ProvideCommandsForKey(Key.Tab).ToList();
                }
            }

            return base.ProvideCommandsForKey(key).ToList();
        }
    }
}
