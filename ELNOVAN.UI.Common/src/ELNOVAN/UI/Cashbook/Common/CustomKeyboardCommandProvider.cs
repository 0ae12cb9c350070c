/*
 * Supplies keyboard commands for a Telerik grid view. For each key it takes the grid's default
 * command set, but for Return it hands back an empty list, so the grid does nothing on Enter and
 * the key is left to other handlers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace ELNOVAN.UI.Cashbook.Common
{
    public class CustomKeyboardCommandProvider : DefaultKeyboardCommandProvider
    {
        GridViewDataControl grid;

        public CustomKeyboardCommandProvider(GridViewDataControl grid)
            : base(grid)
        {
            this.grid = grid;
        }

        public override IEnumerable<ICommand> ProvideCommandsForKey(Key key)
        {
            //disable custom keyboard commands on GridView if using "Enter key" custom commands
            List<ICommand> commands = base.ProvideCommandsForKey(key).ToList();
            if (key == Key.Return)
            {
                commands.Clear();
                commands.Remove(RadGridViewCommands.MoveDown);
            }
            
            return commands;
        }
    }
}
