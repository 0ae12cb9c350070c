/*
 * Gives keyboard focus to the field tagged "belegnummer" when the view loads, and again the first
 * time that field becomes enabled afterwards. The Loaded handler finds the field with
 * FindVisualByTag, stores it in a field, focuses it and subscribes to its IsEnabledChanged event.
 * The handler for that event queues a focus call and then unsubscribes itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ELNOVAN.UI.Common.Views;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Banking.Views.BookTransaction
{
    /// <summary>
    /// Interaction logic for BookTransactionView.xaml
    /// </summary>
    public partial class BookTransactionView : UserControl
    {
        public BookTransactionView()
        {
            InitializeComponent();
            Loaded += BookTransactionView_Loaded;
        }

        private void BookTransactionView_Loaded(object sender, RoutedEventArgs e)
        {
            // The search runs in Loaded because the visual tree is only built by then; the result
            // is cached for the enabled-change handler.
            belegnummer = FindVisualByTag<RadMaskedTextInput>(AccountViewBase, "belegnummer");
            if (belegnummer != null)
            {
                belegnummer.Focus();

                // Removing the handler before adding it means a repeated Loaded event never
                // subscribes it twice.
                belegnummer.IsEnabledChanged -= BelegnummerOnIsEnabledChanged;
                belegnummer.IsEnabledChanged += BelegnummerOnIsEnabledChanged;

                belegnummer.Focus();
                Keyboard.Focus(belegnummer);
            }
        }

        private void BelegnummerOnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            if ((bool)dependencyPropertyChangedEventArgs.NewValue)
            {
                if (belegnummer != null)
                {
                    // Focus is queued at input priority instead of set at once, so it runs after
                    // the current enable change has been processed.
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input,
                    new Action(() =>
                    {
                        belegnummer.Focus();
                        Keyboard.Focus(belegnummer);

                    }));
                    // Only the first switch to enabled pulls focus back; a later Loaded subscribes
                    // again.
                    belegnummer.IsEnabledChanged -= BelegnummerOnIsEnabledChanged;
                }
            }
        }

        RadMaskedTextInput belegnummer;

        /// <summary>
        /// Depth-first pre-order search: each child is tested before its descendants, the first
        /// match in tree order wins, and null means no element of type T has that Tag.
        /// </summary>
        public static T FindVisualByTag<T>(Visual myVisual, string tag) where T : FrameworkElement
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(myVisual); i++)
            {
                Visual childVisual = (Visual)VisualTreeHelper.GetChild(myVisual, i);
                T result = childVisual as T;
                if (result != null)
                {
                    if ((string)result.Tag == tag)
                        return result;
                }
                result = FindVisualByTag<T>(childVisual, tag);
                if (result != null)
                    return result;
            }
            return null;
        }
    }
}
