/*
 * Converts a nullable integer canton code into the canton name. It looks the code up in a canton
 * list that is loaded once per converter instance in the current user's language, and returns the
 * original value when no canton matches.
 */
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Betriebsdaten.Common;
using ELNOVAN.UI.Common.Cache;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace ELNOVAN.UI.Betriebsdaten.Converters
{
    public class CantonShortcutConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Filled on the first Convert call and never refreshed, so each XAML usage keeps the
        /// language that was current when it first converted.
        /// </summary>
        List<Canton> cantons;

        #region Implemented Interfaces

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int? _cantonValue = null;

            if (cantons == null)
                cantons = PlotHelper.GetCantons(SecurityUserCache.Current.LanguageCode);

            // Only a boxed int or null passes this cast; any other type throws.
            _cantonValue = (int?)value;

            if (cantons != null)
            {
                Canton item = cantons.FirstOrDefault(c => c.CantonCode == _cantonValue);
                if (item != null)
                    return item.CantonName;
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region MarkupExtension

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
        #endregion

        #endregion
    }
}
