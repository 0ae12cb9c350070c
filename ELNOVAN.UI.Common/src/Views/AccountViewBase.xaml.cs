/*
 * Code-behind for a booking entry view that steers keyboard focus and parses typed dates. On load
 * it hands its grid to the view model and focuses the entry date, waiting if that control starts
 * disabled. Enter moves to the next field. Tab or Enter on the field the view model marks as last
 * jumps to the Save menu item in the main window, unless an account selector holds no real
 * account.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using ELNOVAN.UI.Common;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Common.Controls;
using ELNOVAN.UI.Common.Localization;
using ELNOVAN.UI.Common.ViewModels;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace ELNOVAN.UI.Common.Views
{
    /// <summary>
    /// Interaction logic for AccountViewBase.xaml
    /// </summary>
    public partial class AccountViewBase : UserControl
    {
        public AccountViewBase()
        {
            InitializeComponent();
            this.Loaded += OnLoaded;
            // The third argument also delivers key events already marked handled, so the inputs'
            // own key handling cannot hide digit presses from OnInputKeyDown.
            sollMaskedInput.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(OnInputKeyDown), true);
            habenMaskedInput.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(OnInputKeyDown), true);
            vatMaskedInput.AddHandler(UIElement.PreviewKeyDownEvent, new KeyEventHandler(OnInputKeyDown), true);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as IAccountViewModelBase;
            if (viewModel != null)
            {
                viewModel.Grid = gridView;
                if (viewModel.SelectFirstEntry == false)
                {
                    gridView.UnselectAll();
                }
                // A disabled control cannot take focus. So once the date control becomes enabled,
                // its inner TextBox is focused, if needed after a further one-shot wait for that
                // TextBox to become enabled.
                if (!AccountEntryDate.IsEnabled)
                {
                    AccountEntryDate.IsEnabledChanged += AccountEntryDate_IsEnabledChanged;
                }
                AccountEntryDate.Focus();
                Keyboard.Focus(AccountEntryDate);
            }
        }

        private void AccountEntryDate_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            AccountEntryDate.IsEnabledChanged -= AccountEntryDate_IsEnabledChanged;
            var textBox = AccountEntryDate.FindChildByType<TextBox>();
            if (textBox != null && textBox.IsEnabled == false)
            {
                textBox.IsEnabledChanged += textBox_IsEnabledChanged;
            }
        }

        private void textBox_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as TextBox).IsEnabledChanged -= textBox_IsEnabledChanged;
            (sender as TextBox).Focus();
        }

        private void OnInputKeyDown(object sender, KeyEventArgs e)
        {
            RadMaskedNumericInput input = sender as RadMaskedNumericInput;
            // When a digit is typed into an input whose value is 0 with the caret at the very
            // start, the caret moves one position right before the key is processed.
            if (input != null && ((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9)) && input.Value == 0 && input.SelectionStart == 0)
            {
                input.SelectionStart = 1;
            }
        }

        /// <summary>
        /// Parses dotted dates as day.month.year. For "5.3" the day is 5, the month is 3 and the
        /// year comes from the view model's last entry date; "5" alone also takes its month from
        /// there. Without a view model the month stays 1 and the year is the current year in
        /// SecurityUserCache.
        /// </summary>
        private void RadDatePicker_ParseDateTimeValue(object sender, ParseDateTimeEventArgs args)
        {
            IAccountViewModelBase viewModel = null;
            RadDatePicker datePicker = sender as RadDatePicker;
            if (datePicker != null)
            {
                viewModel = datePicker.DataContext as IAccountViewModelBase;
            }
            
            int month = 1;
            int day = 1;
            int year = SecurityUserCache.Current.CurrentYear;
            var userInput = args.TextToParse.ToLower();

            string[] parts = userInput.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length >= 1)
            {
                // A failed TryParse sets the out value to 0, so a non-numeric day or month makes
                // the DateTime constructor below throw, and parsing is reported as unsuccessful.
                int.TryParse(parts[0], out day);
            }
            else
            {
                int.TryParse(userInput, out day);
            }

            if (parts.Length >= 2)
            {
                int.TryParse(parts[1], out month);
            }
            else if (viewModel != null)
            {
                month = viewModel.LastAccountEntryDate.Month;
            }

            if (parts.Length >= 3)
            {
                int.TryParse(parts[2], out year);
            }
            else if (viewModel != null)
            {
                year = viewModel.LastAccountEntryDate.Year;
            }
            
            // Two-digit years take the current year's century: with a current year of 2025,
            // "5.3.24" becomes 2024. A failed year parse yields 0, which lands on 2000.
            if (year < 100)
            {
                year = SecurityUserCache.Current.CurrentYear / 100 * 100 + year; // append current century, eg. 1900+ 
            }

            try
            {
                args.Result = new DateTime(year, month, day);
                args.IsParsingSuccessful = true;
            }
            catch
            {
                args.IsParsingSuccessful = false;
            }
        }
        
        /// <summary>
        /// Forward Tab, or Enter without Ctrl, on the last field moves focus to the Save menu item.
        /// Any other Enter without Ctrl first takes focus from that item, then moves to the next
        /// field. An account selector without a real account blocks both.
        /// </summary>
        private void OnKeyUp(object sender, KeyEventArgs e)
        {
            var fe = e.OriginalSource as FrameworkElement;
            var ue = e.OriginalSource as UIElement;

            if ((e.Key == Key.Tab && Keyboard.Modifiers != ModifierKeys.Shift) 
                || ((Keyboard.Modifiers != ModifierKeys.Control) && e.Key == Key.Return))
            {
                if (IsLastElement(fe) && !IsEmptyAccountSelector(ue))
                {
                    Keyboard.ClearFocus();
                    EnumVisual(Application.Current.MainWindow);
                    e.Handled = true;
                    return;
                }
            }

            if (Keyboard.Modifiers != ModifierKeys.Control && e.Key == Key.Return)
            {
                if (ue != null && !IsEmptyAccountSelector(ue))
                {
                    e.Handled = true;
                    EnumVisual(Application.Current.MainWindow, true);
                    ue.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                }
            }
        }

        /// <summary>
        /// Checked in order: the element tagged "buchungsvorlage" when IsNewBookingTemplateVisible,
        /// then the input tagged "mwst" when ShowVatCode, then the AccountSelector tagged
        /// "kostenrechnung" when ShowCostUnit, otherwise the input tagged "ausgaben".
        /// </summary>
        private bool IsLastElement(FrameworkElement originalSource)
        {
            var viewModel = DataContext as IAccountViewModelBase;
            if (viewModel != null)
            {
                var numInput = FindParent<RadMaskedNumericInput>(originalSource);
                if (viewModel.IsNewBookingTemplateVisible)
                {
                    return (originalSource != null && (string)originalSource.Tag == "buchungsvorlage");
                }

                if (viewModel.ShowVatCode)
                    return (numInput != null && (string)numInput.Tag == "mwst");

                if (viewModel.ShowCostUnit)
                {
                    var accountSelector = FindParent<AccountSelector>(originalSource);
                    return (accountSelector != null && (string)accountSelector.Tag == "kostenrechnung");
                }

                return (numInput != null && ((string)numInput.Tag == "ausgaben"));
            }

            return false;
        }
        
        /// <summary>
        /// True inside an AccountSelector whose selection is missing, not an IAccount, or a title
        /// account; outside any selector it is false.
        /// </summary>
        public bool IsEmptyAccountSelector(UIElement uiElement)
        {
            var accountSelector = FindParent<AccountSelector>(uiElement);
            if (accountSelector != null)
            {
                var account = accountSelector.SelectedItem as ELNOVAN.Common.IAccount;
                return account == null || account.IsTitle;
            }
            return false;
        }

        /// <summary>
        /// Returns the nearest visual ancestor of type T, or null at the root; the search starts at
        /// the parent, never the element itself.
        /// </summary>
        public static T FindParent<T>(DependencyObject child)
            where T : DependencyObject
        {
            //get parent item
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            //we've reached the end of the tree
            if (parentObject == null) return null;

            //check if the parent matches the type we're looking for
            T parent = parentObject as T;
            if (parent != null)
                return parent;
            else
                return FindParent<T>(parentObject);
        }

        /// <summary>
        /// Depth-first search for a RadMenuItem tagged with the localized Save text. It focuses
        /// that item, or, with clearFocus, removes focus from it only if it currently has it.
        /// </summary>
        public static void EnumVisual(Visual myVisual, bool clearFocus = false)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(myVisual); i++)
            {
                Visual childVisual = (Visual)VisualTreeHelper.GetChild(myVisual, i);
                if (childVisual is RadMenuItem && (string)((RadMenuItem)childVisual).Tag == CommonLocalization.Save)
                {
                    if (clearFocus == false)
                        ((RadMenuItem)childVisual).Focus();
                    else
                    {
                        if (((RadMenuItem)childVisual).IsFocused)
                        {
                            FocusManager.SetFocusedElement(FocusManager.GetFocusScope((RadMenuItem)childVisual), null);
                            Keyboard.ClearFocus();
                        }
                    }
                    return;
                }
                else
                    EnumVisual(childVisual, clearFocus);
            }
        }

        /// <summary>
        /// Whenever focus enters this view, the Save menu item gives up focus if it holds it.
        /// </summary>
        private void AccountViewBase_OnGotFocus(object sender, RoutedEventArgs e)
        {
            EnumVisual(Application.Current.MainWindow, true);
        }
    }
}
