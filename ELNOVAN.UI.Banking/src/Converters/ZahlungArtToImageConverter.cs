/*
 * Turns a payment type into an icon image for a WPF multi-binding, and can be placed inline in
 * XAML as a markup extension. Each case takes an image resource from the banking localization
 * class and passes it through ImageHelper.ConvertToBitmapSource. Nothing is cached here, so the
 * helper runs on every conversion.
 */
namespace ELNOVAN.UI.Banking.Converters
{
    using ELNOVAN.Common.Enums;
    using ELNOVAN.UI.Banking.Localization;
    using ELNOVAN.UI.Common.Helper;
    using System;
    using System.Globalization;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Markup;

    public class ZahlungArtToImageConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Exactly one bound value of type ZahlungsArt is accepted. Zero or several values, a
            // value of another type, or an unset placeholder all give null instead of an
            // exception, unlike the single-value converters.
            if (values.Length == 1 && values[0] is ZahlungsArt)
            {
                ZahlungsArt zahlungArt = (ZahlungsArt)values[0];
                switch (zahlungArt)
                {
                    case ZahlungsArt.OrangerEinzahlungsschein:
                        return ImageHelper.ConvertToBitmapSource(BankingLocalization.OrangerEZ);

                    case ZahlungsArt.RoterEinzahlungsschein:
                        return ImageHelper.ConvertToBitmapSource(BankingLocalization.RoterEZ);

                    case ZahlungsArt.ZahlungAusland:
                        return ImageHelper.ConvertToBitmapSource(BankingLocalization.ZahlungAusland);

                    case ZahlungsArt.ZahlungInland:
                        // Domestic payments take the resource named ZahlungSchweiz; no resource
                        // here is named after ZahlungInland.
                        return ImageHelper.ConvertToBitmapSource(BankingLocalization.ZahlungSchweiz);

                    case ZahlungsArt.Ipi:
                        return ImageHelper.ConvertToBitmapSource(BankingLocalization.IPIZahlug);

                    case ZahlungsArt.QrEinzahlungsschein:
                        return ImageHelper.ConvertToBitmapSource(BankingLocalization.qr);

                    case ZahlungsArt.QrMobile:
                        return ImageHelper.ConvertToBitmapSource(BankingLocalization.QrMobile);
                }
            }

            // Any payment type without a case, and any rejected input, yields null.
            return null;
        }

        /// <summary>
        /// The image cannot be mapped back to payment types; converting back throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returning itself lets the converter be used inline in a multi-binding without a resource
        /// entry.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
