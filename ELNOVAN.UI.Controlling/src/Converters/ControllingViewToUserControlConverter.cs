/*
 * Turns a controlling view type into the user control that displays it, keeping one instance per
 * view for reuse. ProvideValue returns the converter itself, so XAML can use it inline as a markup
 * extension. Convert picks a view by type, and GetView creates that view on its first request.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using ELNOVAN.UI.Controlling.ViewModels;
using ELNOVAN.UI.Controlling.Views.BookingTemplates;
using ELNOVAN.UI.Controlling.Views.CollectiveCorrections;

namespace ELNOVAN.UI.Controlling.Converters
{
    public class ControllingViewToUserControlConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// These fields are static, so all converter instances share the two views and each view is
        /// built at most once.
        /// </summary>
        private static UserControl collectiveCorrectionsView;
        private static UserControl bookingTemplatesView;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is ControllingViewType)) throw new ArgumentException("Wrong argument type. Converter only accepts values of type BetriebsdatenViewType.");

            switch ((ControllingViewType)value)
            {
                case ControllingViewType.CollectiveCorrections:
                    return GetView<CollectiveCorrectionsView>(ref collectiveCorrectionsView);
                case ControllingViewType.BookingTemplates:
                    return GetView<BookingTemplatesView>(ref bookingTemplatesView);
            }

            // None, and any type without a case, yields null.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        private static object GetView<TViewType>(ref UserControl userControl) where TViewType : UserControl
        {
            // Activator needs a public parameterless constructor on the view type.
            if (userControl == null) userControl = Activator.CreateInstance<TViewType>();

            return userControl;
        }
    }
}
