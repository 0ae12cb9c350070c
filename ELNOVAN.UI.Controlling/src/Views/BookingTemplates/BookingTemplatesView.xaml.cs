/*
 * Steers keyboard focus in the booking template editor. Tab, or Enter, on the last input field
 * clears focus and moves it to the main window's menu item tagged with the localized Save text.
 * Elsewhere, Enter moves to the next field like Tab, after first taking focus away from that Save
 * item. Which field counts as last depends on the DataContext's VAT-code and cost-unit flags.
 * FindParent walks the visual tree upward and EnumVisual walks it downward.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ELNOVAN.Common;
using ELNOVAN.UI.Common.Controls;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;
using ELNOVAN.UI.Controlling.ViewModels.BookingTemplates;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Controlling.Views.BookingTemplates
{
  public partial class BookingTemplatesView
  {
    public BookingTemplatesView()
    {
      InitializeComponent();
    }

    private void BookingTemplatesView_OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
      FrameworkElement fourthPresenter = e.OriginalSource as FrameworkElement;
      UIElement someNewParent = e.OriginalSource as UIElement;

      // Passes for Tab unless exactly Shift is held, or for Enter unless exactly Control is held.
      if ((e.Key == Key.Tab && Keyboard.Modifiers != ModifierKeys.Shift) || (Keyboard.Modifiers != ModifierKeys.Control && e.Key == Key.Return))
      {
        if (IsLastElement(fourthPresenter))
        {
          Keyboard.ClearFocus();
          // With clearFocus false, EnumVisual focuses the Save item. Marking the event handled
          // stops Tab from also moving focus on its own.
          EnumVisual(Application.Current.MainWindow);
          e.Handled = true;
          return;
        }
      }

      // Enter inside an account selector that has no account or a title account is left unhandled,
      // so it is not turned into a move to the next field.
      if (Keyboard.Modifiers != ModifierKeys.Control && e.Key == Key.Return && someNewParent != null && !IsEmptyAccountSelector(someNewParent))
      {
        e.Handled = true;
        //clear focus from the save item in the main window
        EnumVisual(Application.Current.MainWindow, true);
        someNewParent.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
      }
    }

    /// <summary>
    /// The last field is the numeric input tagged "mwst" when the VAT code is shown. Otherwise, it
    /// is the account selector tagged "kostenrechnung" when the cost unit is shown, and otherwise
    /// the numeric input tagged "ausgaben". A DataContext that is not IAccountViewModelBase gives
    /// false.
    /// </summary>
    private bool IsLastElement(FrameworkElement originalSource)
    {
      IAccountViewModelBase accountViewModel = this.DataContext as IAccountViewModelBase;

      if (accountViewModel != null)
      {
        var parentBuchungstext = FindParent<RadMaskedNumericInput>(originalSource);
        if (accountViewModel.ShowVatCode)
        {
          return parentBuchungstext != null && (string)parentBuchungstext.Tag == "mwst";
        }
        else if (accountViewModel.ShowCostUnit)
        {
          var parentCostunit = FindParent<AccountSelector>(originalSource);
          return parentCostunit != null && (string)parentCostunit.Tag == "kostenrechnung";
        }
        else
        {
          return parentBuchungstext != null && (string)parentBuchungstext.Tag == "ausgaben";
        }
      }

      return false;
    }

    /// <summary>
    /// Returns false when the element is not inside an AccountSelector at all.
    /// </summary>
    public bool IsEmptyAccountSelector(UIElement uiElement)
    {
      var accountSelector = FindParent<AccountSelector>(uiElement);
      if (accountSelector != null)
      {
        var account = accountSelector.SelectedItem as IAccount;
        return account == null || account.IsTitle;
      }

      return false;
    }

    /// <summary>
    /// Starts from the parent, so the child itself is never returned. The nearest matching ancestor
    /// wins, and null comes back once the root is passed.
    /// </summary>
    public static T FindParent<T>(DependencyObject child) where T : DependencyObject
    {
      //get parent item
      DependencyObject parentObject = VisualTreeHelper.GetParent(child);

      //we've reached the end of the tree
      if (parentObject == null) return null;

      //check if the parent matches the type we're looking for
      T parent = parentObject as T;
      if (parent != null)
      {
        return parent;
      }
      else
      {
        //use recursion to proceed with next level
        return FindParent<T>(parentObject);
      }
    }


    /// <summary>
    /// Depth-first search. The return only ends the loop at the level where the Save item was
    /// found, so sibling branches higher up are still walked. With clearFocus true, focus is
    /// cleared only if that item holds it.
    /// </summary>
    public static void EnumVisual(Visual myVisual, bool clearFocus = false)
    {
      for (int i = 0; i < VisualTreeHelper.GetChildrenCount(myVisual); i++)
      {
        //get child visual
        Visual visualChild = (Visual)VisualTreeHelper.GetChild(myVisual, i);

        //access the child visual object
        var menuItem = visualChild as RadMenuItem;
        if (menuItem != null && (string)menuItem.Tag == CommonLocalization.Save)
        {
          if (!clearFocus)
          {
            menuItem.Focus();
          }
          else if (menuItem.IsFocused)
          {
            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(menuItem), null);
            Keyboard.ClearFocus();
          }

          return;
        }

        //enumerate children of the child visual object
        EnumVisual(visualChild, clearFocus);
      }
    }

    private void AccountViewBase_OnGotFocus(object sender, RoutedEventArgs e)
    {
      //clear focus from main window
      EnumVisual(Application.Current.MainWindow, true);
    }
  }
}
