/*
 * Freezable collection of BehaviorBinding items with a settable Owner object.
 */
using System.Windows;

namespace ELNOVAN.UI.Common.Behaviors.Command
{
    public class BehaviorBindingCollection : FreezableCollection<BehaviorBinding>
    {
        public DependencyObject Owner { get; set; }
    }
}
