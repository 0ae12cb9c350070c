/*
 * Code-behind for a payment form bound to an EinzahlungsscheinViewModelBase: it gives the first
 * focus to the ZugunstenVonKonto field and normalizes two view-model fields when they lose focus.
 * It also replaces the usual Tab step out of one field with a call to AccountViewBase.EnumVisual
 * on the main window. Each handler reads the view model from DataContext and does nothing if it is
 * of another type.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Extensions;
using ELNOVAN.UI.Banking.ViewModels.Zahlungen.Base;
using ELNOVAN.UI.Common.Views;
using Telerik.Windows.Controls;

namespace ELNOVAN.UI.Banking.Views.Zahlungen.IpiBeleg
{
    /// <summary>
    /// Interaction logic for IpiBelegView.xaml
    /// </summary>
    public partial class IpiBelegView : UserControl
    {
        public IpiBelegView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Load handler; the payee's account field gets focus first.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ZugunstenVonKonto.Focus();
        }

        private void OnBankSwiftLostFocus(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is EinzahlungsscheinViewModelBase viewModel)
            {
                try
                {
                    // Upper-cases the SWIFT code in place using the current culture, so "abcdchzz"
                    // becomes "ABCDCHZZ". Any exception, such as from a null Zahlung or BankSwift,
                    // is swallowed and leaves the value unchanged.
                    viewModel.Zahlung.Zahlungsverbindung.BankSwift = viewModel.Zahlung.Zahlungsverbindung.BankSwift.ToUpper();
                }
                catch (Exception exception)
                {
                    //ignore
                }
             
            }
        }

        /// <summary>
        /// Only for house banks with transfer format DTA: a creditor reference has its spaces removed
        /// and is upper-cased, for example "rf18 5390 0754 7034" becomes "RF18539007547034". Any
        /// null along the path is ignored.
        /// </summary>
        private void OnZahlungszweckLostFocus(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is EinzahlungsscheinViewModelBase viewModel)
            {
                try
                {
                    // The enum name is compared as a string, so DtaTeilnehmer must hold exactly
                    // "DTA".
                    if (viewModel.Zahlung.Hausbank.DtaTeilnehmer == UebermittlungsFormat.DTA.ToString()
                        && viewModel.Zahlung.Zahlungszweck.IsCreditorReference())
                    {
                        viewModel.Zahlung.Zahlungszweck = viewModel.Zahlung.Zahlungszweck.Replace(" ", string.Empty).ToUpper();
                    }
                }
                catch (Exception exception)
                {
                    //ignore
                }

            }
        }

        private void AusfuehrenAmOnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                AccountViewBase.EnumVisual(Application.Current.MainWindow);
                // Marking Tab as handled stops WPF's own focus move, so only the EnumVisual call
                // acts on the key. Other keys pass through.
                e.Handled = true;
            }


        }
    }
}
