/*
 * Converts a nullable integer element code into the text of the matching unit property. The unit
 * list is loaded once per instance for the current user's language and year. When nothing matches,
 * the code itself is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Betriebsdaten.Common;

namespace ELNOVAN.UI.Betriebsdaten.Converters
{
    public class UnitConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Cached for the lifetime of the converter, so the year and language in effect are the
        /// ones current at the first conversion.
        /// </summary>
        List<AtEigenschaft> Units;

        #region Implemented Interfaces

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int? _canton = null;

            if (Units == null)
                Units = AtEigenschaftHelper.GetUnits(SecurityUserCache.Current.LanguageCode, SecurityUserCache.Current.CurrentYear);

            // Only a boxed int or null survives this cast; any other type throws.
            _canton = (int?)value;

            if (Units != null)
            {
                AtEigenschaft item = Units.FirstOrDefault(c => c.ElementCode == _canton);
                if (item != null)
                    return item.Text;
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
