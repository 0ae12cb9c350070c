// Stand-in for Telerik.Windows.Controls.Data.PropertyGrid (Telerik UI for WPF, not served by any registry). The code
// imports the namespace but uses none of its members; this type only makes the namespace exist.
namespace Telerik.Windows.Controls.Data.PropertyGrid
{
    public class PropertyDefinition
    {
    }
}
