/*
 * Turns a bound TaltanorViewType into the view control to display. Each of the three known views
 * is created the first time it is asked for and kept in a static field. Later conversions
 * therefore return the same control, with its state, to every converter instance. None and any
 * other value give null, and converting back is not supported.
 */
using ELNOVAN.UI.Taltanor.View.ImportTaltanorFile;
using ELNOVAN.UI.Taltanor.View.Umkontierungsschema;
using ELNOVAN.UI.Taltanor.ViewModels;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using Einstellungen = ELNOVAN.UI.Taltanor.View.Einstellungen;

namespace ELNOVAN.UI.Taltanor.Converter
{
    /// <summary>
    /// Maps a TaltanorViewType to its view. As a MarkupExtension it can be used inline in XAML, and
    /// ProvideValue hands back this same instance.
    /// </summary>
    public class TaltanorViewToUserControlConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// These static fields are shared by all converter instances and live for the whole
        /// process. Each is filled on first request and never cleared.
        /// </summary>
        private static ImportTaltanorFileView importTaltanorFileView;
        private static UmkontierungsschemaView umkontierungsschemaView;
        private static Einstellungen.EinstellungenView einstellungenView;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TaltanorViewType)
            {
                // Each case below follows the same pattern. For example, the first
                // ImportTaltanorFile value builds the view, and every later one returns that same
                // instance.
                switch ((TaltanorViewType)value)
                {
                    case TaltanorViewType.ImportTaltanorFile:
                        if (importTaltanorFileView == null)
                        {
                            importTaltanorFileView = new ImportTaltanorFileView();
                        }
                        return importTaltanorFileView;

                    case TaltanorViewType.Umkontierungsschema:
                        if (umkontierungsschemaView == null)
                        {
                            umkontierungsschemaView = new UmkontierungsschemaView();
                        }
                        return umkontierungsschemaView;

                    case TaltanorViewType.Einstellungen:
                        if (einstellungenView == null)
                        {
                            einstellungenView = new Einstellungen.EinstellungenView();
                        }
                        return einstellungenView;

                    // This covers None and any unlisted value. Returning null leaves the bound
                    // content empty.
                    default:
                        return null;
                }
            }
            else
            {
                // Any value that is not a TaltanorViewType, including null, throws here.
                throw new ArgumentException("Wrong argument type. Converter only accepts values of type bankingViewType.");
            }
        }

        /// <summary>
        /// The converter works one way only, so it is meant for OneWay bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returning the converter itself lets XAML use it directly as a markup extension, without
        /// declaring it as a resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
