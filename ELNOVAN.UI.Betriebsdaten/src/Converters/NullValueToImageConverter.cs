/*
 * Shows an image whenever the bound value is set and nothing when it is null. The image is built
 * from the AccountTypeRed resource of the common localization.
 */
using ELNOVAN.UI.Common.Helper;
using ELNOVAN.UI.Common.Localization;
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace ELNOVAN.UI.Betriebsdaten.Converters
{
    public class NullValueToImageConverter : MarkupExtension, IValueConverter
    {
        #region Implemented Interfaces

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Only the null check matters and the content of the value is ignored, so 0 or
                // false still produce the image.
                return ImageHelper.ConvertToBitmapSource(CommonLocalization.AccountTypeRed);
            }

            // Null yields no image source, which leaves the image element empty.
            return null;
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
