/*
 * Turns an integer property type code into its designation text by casting the code to
 * PlotPropertyTypeEnum and looking it up in a list loaded once per converter instance. Values that
 * are not int, or that match no entry, pass through unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Betriebsdaten.Common;
using ELNOVAN.Common.Enums;

namespace ELNOVAN.UI.Betriebsdaten.Converters
{
    /// <summary>
    /// Declared without an access modifier, so only this assembly, including its XAML, can
    /// reference it.
    /// </summary>
    class PropertyTypeConverter : MarkupExtension, IValueConverter
    {
		List<PlotPropertyType> propertyTypes;

		#region Implemented Interfaces

		#region IValueConverter

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (propertyTypes == null)
				propertyTypes = PlotHelper.GetPlotPropertyTypes();

		    // Unlike the sibling converters, this one type-tests before casting, so null and
		    // non-int values are returned unchanged instead of failing a cast.
		    if (value is int)
		    {
		        var propertyType = (PlotPropertyTypeEnum)value;
		        if (propertyTypes != null)
		        {
		            var item = propertyTypes.FirstOrDefault(c => c.PropertyTypeEnum == propertyType);
		            if (item != null)
		                return item.PropertyTypeDesignation;
		        }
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
