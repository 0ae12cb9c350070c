/*
 * When the view loads, this code searches the visual tree under accountViewBase for a
 * RadMaskedTextInput tagged "belegnummer" and gives it logical and keyboard focus. If the control
 * is disabled at that point, focus has no effect, so the view also watches IsEnabledChanged. The
 * first time the control becomes enabled, focus is set again through the dispatcher and the
 * handler unsubscribes. FindVisualByTag is the depth-first search that locates the control.
 */
using ELNOVAN.Common.Banking;
using System;
using System.Windows.Controls;
using System.Windows.Input;
using ELNOVAN.UI.Banking.Localization;
using System.Windows.Media;
using ELNOVAN.UI.Common.Views;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Banking.Views.AccountingData
{
  /// <summary>
  /// Interaction logic for AccountingDataView.xaml
  /// </summary>
  public partial class AccountingDataView : UserControl {
    /// <summary>
    /// Set on each Loaded; stays null when no matching control exists, and both handlers check for
    /// that.
    /// </summary>
    private RadMaskedTextInput belegnummer;

    public AccountingDataView() {
      InitializeComponent();
      // The search runs on Loaded rather than in the constructor because the templated visual
      // children under accountViewBase are only available once the control is loaded.
      Loaded += AccountingDataView_Loaded;
    }

    private void AccountingDataView_Loaded(object sender, System.Windows.RoutedEventArgs e) {
      //boc https://stackoverflow.com/questions/1042134/wpf-set-focus-on-a-control-on-start-up
      belegnummer = FindVisualByTag<RadMaskedTextInput>(accountViewBase, "belegnummer");
      if (belegnummer != null) {
        belegnummer.Focus();
        // Removing before adding keeps exactly one subscription even if Loaded fires again, for
        // example after the view is re-attached to the tree.
        belegnummer.IsEnabledChanged -= BelegnummerOnIsEnabledChanged;
        belegnummer.IsEnabledChanged += BelegnummerOnIsEnabledChanged;
        belegnummer.Focus();
        Keyboard.Focus(belegnummer);
      }
      //eoc
    }

    private void BelegnummerOnIsEnabledChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs) {
      if ((bool)dependencyPropertyChangedEventArgs.NewValue && belegnummer != null) {
        // Focus is posted at Input priority instead of being set inline, so it runs after the
        // current enable change has been processed.
        Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input,
          new Action(() => {
            belegnummer.Focus();
            Keyboard.Focus(belegnummer);
          }));

        // One-shot: after the first enable, later enable toggles no longer move focus.
        belegnummer.IsEnabledChanged -= BelegnummerOnIsEnabledChanged;
      }
    }

    /// <summary>
    /// Depth-first pre-order walk that returns the first T whose Tag equals tag, checking each
    /// child before its descendants; returns null when nothing matches.
    /// </summary>
    public static T FindVisualByTag<T>(Visual myVisual, string tag) where T : System.Windows.FrameworkElement {
      for (var i = 0; i < VisualTreeHelper.GetChildrenCount(myVisual); i++) {
        var childVisual = (Visual)VisualTreeHelper.GetChild(myVisual, i);
        T child;
        if ((child = childVisual as T) != null &&
            (string)child.Tag == tag) {
          return child;
        }

        var result = FindVisualByTag<T>(childVisual, tag);
        if (result != null) {
          return result;
        }
      }
      return null;
    }
  }
}
