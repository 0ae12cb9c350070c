/*
 * Code-behind for a two-phase payment view driven by the view model's IsEnteringAccount flag.
 * During account entry, focus starts on Teilnehmernummer. In the details phase, focus goes to
 * AmountField if a payee name is known, otherwise to HausbankCombobox. Focus follows phase changes
 * through PropertyChanged and one-shot IsEnabledChanged handlers set up in OnLoaded and removed in
 * OnUnloaded. Return continues account entry, F4 runs the deliverer selection, and Tab in one
 * field calls EnumVisual.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using ELNOVAN.Common;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.RoterEinzahlungsschein;
using ELNOVAN.UI.Common.Views;

namespace ELNOVAN.UI.Banking.Views.Zahlungen.RoterEinzahlungsschein
{
    public partial class RoterEinzahlungsscheinView
    {
        public RoterEinzahlungsscheinView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each IsEnabledChanged handler is removed before it is added, so a repeated load leaves
        /// one subscription. PropertyChanged is added on every load and is removed in OnUnloaded.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is RoterEinzahlungsscheinViewModel viewModel)
            {
                viewModel.PropertyChanged += ViewModel_PropertyChanged;
                // The Teilnehmernummer handler is attached only in the account phase, the only
                // phase in which it acts.
                if (viewModel.IsEnteringAccount)
                {
                    Keyboard.Focus(Teilnehmernummer);
                    Teilnehmernummer.IsEnabledChanged -=
                        TeilnehmernummerOnIsEnabledChanged;
                    Teilnehmernummer.IsEnabledChanged += TeilnehmernummerOnIsEnabledChanged;
                    HausbankCombobox.IsEnabledChanged -= HausbankOnIsEnabledChanged;
                    HausbankCombobox.IsEnabledChanged += HausbankOnIsEnabledChanged;
                }
                else
                {
                    // A null Zahlung or Zahlungsverbindung counts as an empty payee name, so focus
                    // falls back to the house bank box.
                    if (!string.IsNullOrEmpty(viewModel.Zahlung?.Zahlungsverbindung?.ZugunstenVonName))
                    {
                        AccountViewBase.EnumVisual(Application.Current.MainWindow);
                        AmountField.Focus();
                        Keyboard.Focus(AmountField);
                    }
                    else
                    {
                        HausbankCombobox.Focus();
                        Keyboard.Focus(HausbankCombobox);
                    }

                    HausbankCombobox.IsEnabledChanged -= HausbankOnIsEnabledChanged;
                    HausbankCombobox.IsEnabledChanged += HausbankOnIsEnabledChanged;
                }
            }
        }

        private void ViewModel_PropertyChanged(
            object sender,
            PropertyChangedEventArgs e)
        {
            // Reacts only to IsEnteringAccount. When it turns false, the amount field gets focus;
            // when it turns true, nothing happens.
            if (sender is RoterEinzahlungsscheinViewModel viewModel
                && e.PropertyName == nameof(viewModel.IsEnteringAccount))
            {
                //Focus amount
                if (!viewModel.IsEnteringAccount)
                {
                    Keyboard.Focus(AmountField);
                }
            }
        }

        private void TeilnehmernummerOnIsEnabledChanged(
            object sender,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            // Runs at most once per subscription. The first time the field becomes enabled during
            // account entry, focus is queued on it and the handler unsubscribes. Other changes
            // keep it waiting.
            if ((bool)dependencyPropertyChangedEventArgs.NewValue
                && DataContext is RoterEinzahlungsscheinViewModel viewModel
                && viewModel.IsEnteringAccount)
            {
                // The call is deferred to Input priority so that it runs after the enabling has
                // been processed, not inside the notification.
                Dispatcher.BeginInvoke(DispatcherPriority.Input,
                    (Action)(() =>
                    {
                        Teilnehmernummer.Focus();
                        Keyboard.Focus(Teilnehmernummer);

                    }));
                Teilnehmernummer.IsEnabledChanged -= TeilnehmernummerOnIsEnabledChanged;
            }
        }

        private void HausbankOnIsEnabledChanged(
            object sender,
            DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {

            // Acts on the combobox's first enabling in the details phase. It queues the same
            // payee-name check as OnLoaded and then unsubscribes.
            if ((bool)dependencyPropertyChangedEventArgs.NewValue
                && DataContext is RoterEinzahlungsscheinViewModel viewModel
                && !viewModel.IsEnteringAccount)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Input,
                    (Action)(() =>
                    {
                        // The name is checked when the queued call runs, so a value set after the
                        // event still counts.
                        if (!string.IsNullOrEmpty(viewModel.Zahlung?.Zahlungsverbindung?.ZugunstenVonName))
                        {
                            AccountViewBase.EnumVisual(Application.Current.MainWindow);
                            AmountField.Focus();
                            Keyboard.Focus(AmountField);
                        }
                        else
                        {
                            HausbankCombobox.Focus();
                            Keyboard.Focus(HausbankCombobox);
                        }
                    }));
                HausbankCombobox.IsEnabledChanged -= HausbankOnIsEnabledChanged;
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Cleanup runs only if DataContext still holds this view model type. Removing handlers
            // that are already gone has no effect.
            if (DataContext is RoterEinzahlungsscheinViewModel viewModel)
            {
                viewModel.PropertyChanged -= ViewModel_PropertyChanged;
                HausbankCombobox.IsEnabledChanged -= HausbankOnIsEnabledChanged;
                Teilnehmernummer.IsEnabledChanged -= TeilnehmernummerOnIsEnabledChanged;
            }
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Return advances only during account entry; in the details phase it is ignored here.
            if (e.Key == Key.Return)
            {
                if (DataContext is RoterEinzahlungsscheinViewModel viewModel
                    && viewModel.IsEnteringAccount)
                {
                    viewModel.AccountNextCommand.Execute(null);
                }
            }

            // F4 runs SelectDelivererCommand in either phase. Neither key is marked handled, so it
            // still reaches other handlers.
            if (e.Key == Key.F4)
            {
                if (DataContext is RoterEinzahlungsscheinViewModel viewModel)
                {
                    viewModel.SelectDelivererCommand.Execute(null);
                }
            }
        }

        private void AusfuehrenAmOnKeyDown(object sender, KeyEventArgs e)
        {
            // Marking Tab handled cancels WPF's default focus move and leaves only the EnumVisual
            // call.
            if (e.Key == Key.Tab)
            {
                AccountViewBase.EnumVisual(Application.Current.MainWindow);
                e.Handled = true;
            }


        }
    }
}
