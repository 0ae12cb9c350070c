/*
 * Turns a nullable integer unit id from a one-way WPF binding into the display name of the
 * matching animal unit type. It passes the value through unchanged when no unit type matches. As a
 * MarkupExtension that returns itself, it can be used inline in XAML without a resource entry.
 */
using ELNOVAN.Common.Betriebsdaten.Model.AnimalInventory;
using ELNOVAN.UI.Betriebsdaten.Common;
using ELNOVAN.UI.Betriebsdaten.ViewModels.Common;
using ELNOVAN.UI.Common.Cache;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace ELNOVAN.UI.Betriebsdaten.Converters
{
    public class AnimalInventoryUnitConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// The unit list is loaded on the first Convert call and kept for the life of this
        /// converter instance, so later changes of language or year in the user cache do not reach
        /// an existing instance.
        /// </summary>
        List<PricePerUnitTypeItem> animalUnits;
        InventarBaseViewModel viewModel;


        #region Implemented Interfaces

        #region IValueConverter

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int? unitId = null;

            if (animalUnits == null)
                animalUnits = AnimalHelper.GetAnimalUnitTypes(SecurityUserCache.Current.LanguageCode, SecurityUserCache.Current.CurrentYear);

            // Only a boxed int or null gets through this cast; any other type throws here.
            unitId = (int?)value;

            if (animalUnits != null)
            {
                PricePerUnitTypeItem item = animalUnits.FirstOrDefault(c => c.Id == unitId);

                if (item != null)
                    return item.DisplayName;
            }

            // Falls back to the raw id, so an id of 7 with no matching entry is shown as 7.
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
