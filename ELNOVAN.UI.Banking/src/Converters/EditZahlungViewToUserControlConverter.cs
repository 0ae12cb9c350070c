/*
 * Maps each of the six payment-slip view types to its own entry form, for use as a WPF binding
 * converter or as an inline XAML markup extension. Each form is created on its first request and
 * then kept in a static field, so all converter instances and all later conversions return the
 * same control. A value that is not a BankingViewType throws, and view types outside the six slip
 * types yield null.
 */
namespace ELNOVAN.UI.Banking.Converters
{
    using ELNOVAN.UI.Banking.ViewModels;
    using ELNOVAN.UI.Banking.Views.Zahlungen.IpiBeleg;
    using ELNOVAN.UI.Banking.Views.Zahlungen.OrangerEinzahlungsschein;
    using ELNOVAN.UI.Banking.Views.Zahlungen.QrEinzahlungsschein;
    using ELNOVAN.UI.Banking.Views.Zahlungen.RoterEinzahlungsschein;
    using ELNOVAN.UI.Banking.Views.Zahlungen.ZahlungAusland;
    using ELNOVAN.UI.Banking.Views.Zahlungen.ZahlungInland;
    using System;
    using System.Globalization;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Markup;

    public class EditZahlungViewToUserControlConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// One static cache per slip form. A form chosen again is the same object as before, so
        /// this converter does nothing to clear values it showed earlier.
        /// </summary>
        private static OrangerEinzahlungsscheinView orangerEinzahlungsscheinView;
        private static RoterEinzahlungsscheinView roterEinzahlungsscheinView;
        private static ZahlungInlandView zahlungInlandView;
        private static ZahlungAuslandView zahlungAuslandView;
        private static IpiBelegView ipiBelegView;
        private static QrEinzahlungsscheinView qrEinzahlungsscheinView;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null fails this type test and therefore takes the throwing branch, as does a value
            // of any other type.
            if (value is BankingViewType)
            {
                switch ((BankingViewType)value)
                {
                    case BankingViewType.OrangerEinzahlungsschein:
                        // First request builds the form, and every later request for this slip
                        // type returns the stored instance. The same pattern follows for the other
                        // five forms.
                        if (orangerEinzahlungsscheinView == null)
                        {
                            orangerEinzahlungsscheinView = new OrangerEinzahlungsscheinView();
                        }

                        return orangerEinzahlungsscheinView;

                    case BankingViewType.RoterEinzahlungsschein:
                        if (roterEinzahlungsscheinView == null)
                        {
                            roterEinzahlungsscheinView = new RoterEinzahlungsscheinView();
                        }

                        return roterEinzahlungsscheinView;

                    case BankingViewType.ZahlungInland:
                        if (zahlungInlandView == null)
                        {
                            zahlungInlandView = new ZahlungInlandView();
                        }

                        return zahlungInlandView;

                    case BankingViewType.ZahlungAusland:
                        if (zahlungAuslandView == null)
                        {
                            zahlungAuslandView = new ZahlungAuslandView();
                        }

                        return zahlungAuslandView;

                    case BankingViewType.IpiBeleg:
                        if (ipiBelegView == null)
                        {
                            ipiBelegView = new IpiBelegView();
                        }

                        return ipiBelegView;

                    case BankingViewType.QrEinzahlungsschein:
                        if (qrEinzahlungsscheinView == null)
                        {
                            qrEinzahlungsscheinView = new QrEinzahlungsscheinView();
                        }

                        return qrEinzahlungsscheinView;
                }
            }
            else
            {
                throw new ArgumentException("Wrong argument type. Converter only accepts values of type bankingViewType.");
            }

            // Reached for BankingViewType values that are not payment slips, such as
            // HausbankOverview or None, which produce no form.
            return null;
        }

        /// <summary>
        /// Only one-way binding is supported; converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returning itself lets the converter be written inline in XAML without a resource entry.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
