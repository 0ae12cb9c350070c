/*
 * Maps a BetriebsdatenViewType enum value to the UserControl to display, so a content host can
 * switch screens through a binding alone. Most view types are cached in static fields. The first
 * request creates the control through GetView, and every later request, from any converter
 * instance, returns that same object. Divisor create and edit views are the exceptions and are
 * built new on each call. A value that is not a BetriebsdatenViewType throws. An enum value
 * without a case yields null.
 */
using ELNOVAN.UI.Betriebsdaten.ViewModels;
using ELNOVAN.UI.Betriebsdaten.Views.AnimalInventory;
using ELNOVAN.UI.Betriebsdaten.Views.Delivery;
using ELNOVAN.UI.Betriebsdaten.Views.Demands;
using ELNOVAN.UI.Betriebsdaten.Views.Divisors;
using ELNOVAN.UI.Betriebsdaten.Views.GeneralInformation;
using ELNOVAN.UI.Betriebsdaten.Views.LandUse;
using ELNOVAN.UI.Betriebsdaten.Views.NeedsToImportFromPreviousYear;
using ELNOVAN.UI.Betriebsdaten.Views.Plot;
using ELNOVAN.UI.Betriebsdaten.Views.Reporting;
using ELNOVAN.UI.Betriebsdaten.Views.StockInventory;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace ELNOVAN.UI.Betriebsdaten.Converters
{
    public class BetriebsdatenViewToUserControlConverter : MarkupExtension, IValueConverter
    {
        #region Static Methods

        /// <summary>
        /// Static slots holding views once created, shared by all instances of this converter and
        /// filled lazily by GetView. A control stored here is handed out again each time its view
        /// type is requested. No slot is ever cleared, so a cached view keeps whatever state it had
        /// when it was last shown.
        /// </summary>
        private static UserControl demandsOverviewView;
        private static UserControl demandsCreateView;
        private static UserControl demandsEditView;
        private static UserControl animalInventoryOverviewView;
        private static UserControl animalInventoryCreateView;
        private static UserControl animalInventoryEditView;
        private static UserControl stockInventoryOverviewView;
        private static UserControl stockInventoryCreateView;
        private static UserControl stockInventoryEditView;
        private static UserControl generalInformationView;
        private static UserControl plotOverviewView;
        private static UserControl plotCreateView;
        private static UserControl plotEditView;
        private static UserControl landUseView;
        private static UserControl divisorOverviewView;
        private static UserControl divisorCreateView;
        private static UserControl divisorEditView;
        private static UserControl deliveryOverviewView;
        private static UserControl deliveryCreateView;
        private static UserControl deliveryEditView;
        private static UserControl printInventoryListSelectDataView;
        private static UserControl printCollectionListSelectDataView;
        private static UserControl printInventoryShowDataView;
        private static UserControl printBetriebsdatenShowInfoView;
        private static UserControl needsToImportFromPreviousYearView;

        /// <summary>
        /// Gibt eine bereits initialisierte Instanz des übergebenen Views zurück, oder initialisiert eine
        /// neue Instanz und gibt diese zurück.
        /// </summary>
        /// 
        /// <typeparam name="TViewType">Typ des gewünschte Views</typeparam>
        /// <param name="userControl">Neue Instanz des UserControls</param>
        /// 
        /// <returns>Gibt das für den übergebenen Typ initialisierte UserControl zurück</returns>
        private static object GetView<TViewType>(ref UserControl userControl) where TViewType : UserControl
        {
            // The slot is passed by ref so the new instance is written back into the static field
            // and found on the next call. Because TViewType has no new() constraint, a view type
            // without a public parameterless constructor fails only at run time, inside
            // Activator.CreateInstance.
            if (userControl == null)
                userControl = (UserControl)Activator.CreateInstance<TViewType>();

            return userControl;
        }
        #endregion

        #region Implemented Interfaces

        #region IValueConverter

        /// <summary>
        /// Gibt die View anhand des übergebenen BetriebsdatenViewType zurück.
        /// </summary>
        /// 
        /// <param name="value">Aktueller BetriebsdatenViewType</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// 
        /// <exception cref="ArgumentException">Übergebener Wert muss vom Typ BetriebsdatenViewType sein</exception>
        /// 
        /// <returns>Die View des übergebenen BetriebsdatenViewType</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The type test runs before the unboxing cast, so null and any other type go to the
            // else branch and throw an ArgumentException instead of an invalid cast.
            if (value is BetriebsdatenViewType)
            {
                switch ((BetriebsdatenViewType)value)
                {
                    // Each case pairs a view type with its own static slot. Adding a cached view
                    // needs both a field and a case. Passing the wrong field would hand back
                    // whatever control is already cached there, even one of another type.
                    case BetriebsdatenViewType.DemandsOverview:
                        return GetView<DemandsOverviewView>(ref demandsOverviewView);
                    case BetriebsdatenViewType.DemandsCreate:
                        return GetView<DemandsCreateView>(ref demandsCreateView);
                    case BetriebsdatenViewType.DemandsEdit:
                        return GetView<DemandsEditView>(ref demandsEditView);
                    case BetriebsdatenViewType.AnimalInventoryOverview:
                        return GetView<AnimalInventoryOverviewView>(ref animalInventoryOverviewView);
                    case BetriebsdatenViewType.AnimalInventoryCreate:
                        return GetView<AnimalInventoryCreateView>(ref animalInventoryCreateView);
                    case BetriebsdatenViewType.AnimalInventoryEdit:
                        return GetView<AnimalInventoryEditView>(ref animalInventoryEditView);
                    case BetriebsdatenViewType.StockInventoryOverview:
                        return GetView<StockInventoryOverviewView>(ref stockInventoryOverviewView);
                    case BetriebsdatenViewType.StockInventoryCreate:
                        return GetView<StockInventoryCreateView>(ref stockInventoryCreateView);
                    case BetriebsdatenViewType.StockInventoryEdit:
                        return GetView<StockInventoryEditView>(ref stockInventoryEditView);
                    case BetriebsdatenViewType.GeneralInformation:
                        return GetView<GeneralInformationView>(ref generalInformationView);
                    case BetriebsdatenViewType.PlotOverview:
                        return GetView<PlotOverviewView>(ref plotOverviewView);
                    case BetriebsdatenViewType.PlotCreate:
                        return GetView<PlotCreateView>(ref plotCreateView);
                    case BetriebsdatenViewType.PlotEdit:
                        return GetView<PlotEditView>(ref plotEditView);
                    case BetriebsdatenViewType.LandUse:
                        return GetView<LandUseView>(ref landUseView);
                    case BetriebsdatenViewType.DivisorOverview:
                        return GetView<DivisorOverviewView>(ref divisorOverviewView);
                    case BetriebsdatenViewType.DivisorCreate:
                        // Divisor create and edit bypass the cache, so every conversion constructs
                        // a new control and these screens start from a new instance each time the
                        // binding is evaluated.
                        return new DivisorCreateView();
                    case BetriebsdatenViewType.DivisorEdit:
                        return new DivisorEditView();
                    case BetriebsdatenViewType.DeliveryOverview:
                        return GetView<DeliveryOverviewView>(ref deliveryOverviewView);
                    case BetriebsdatenViewType.DeliveryCreate:
                        return GetView<DeliveryCreateView>(ref deliveryCreateView);
                    case BetriebsdatenViewType.DeliveryEdit:
                        return GetView<DeliveryEditView>(ref deliveryEditView);
                    case BetriebsdatenViewType.PrintInventoryListSelectData:
                        return GetView<PrintInventoryListSelectDataView>(ref printInventoryListSelectDataView);
                    case BetriebsdatenViewType.PrintCollectionListSelectData:
                        return GetView<PrintCollectionListSelectDataView>(ref printCollectionListSelectDataView);
                    case BetriebsdatenViewType.PrintInventoryShowData:
                        return GetView<PrintInventoryShowDataView>(ref printInventoryShowDataView);
                    case BetriebsdatenViewType.PrintBetriebsdatenShowInfo:
                        return GetView<PrintBetriebsdatenShowInfoView>(ref printBetriebsdatenShowInfoView);
                    case BetriebsdatenViewType.NeedsToImportFromPreviousYear:
                        return GetView<NeedsToImportFromPreviousYearView>(ref needsToImportFromPreviousYearView);
                }
            }
            else
            {
                throw new ArgumentException("Wrong argument type. Converter only accepts values of type BetriebsdatenViewType.");
            }

            // Reached only for enum values not listed above, including an integer cast to the enum
            // that matches no member. The binding target then receives null.
            return null;
        }

        /// <summary>
        /// Conversion runs one way only, from enum to control, so a two-way binding that calls this
        /// gets an exception.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region MarkupExtension

        /// <summary>
        /// Gibt diese Instanz zurück.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Returning the instance lets XAML use the converter inline. Each such use creates a
            // separate converter object, but the cached views are still shared through the static
            // fields.
            return this;
        }
        #endregion

        #endregion
    }
}
