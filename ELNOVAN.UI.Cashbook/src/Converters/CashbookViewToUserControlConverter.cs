/*
 * Maps a CashbookViewType value coming from a binding to a new instance of the matching view
 * control, so one content host can swap between the cashbook sub-views as the selected type
 * changes. The class is also a markup extension, so XAML can use it inline. Conversion runs one
 * way only: values are never turned back into a view type.
 */
using ELNOVAN.UI.Cashbook.Views.BookingTemplates;
using ELNOVAN.UI.Cashbook.Views.CostUnit;
using ELNOVAN.UI.Cashbook.Views.CostUnitInformation;
using ELNOVAN.UI.Cashbook.Views.FinanceAccountCashbook;
using ELNOVAN.UI.Cashbook.Views.NominalAccounts;
using ELNOVAN.UI.Cashbook.Views.Reporting;
using ELNOVAN.UI.Cashbook.Views.Vat;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Controls;
using ELNOVAN.UI.Cashbook.ViewModels;

namespace ELNOVAN.UI.Cashbook.Converters
{
    /// <summary>
    /// Converter for getting correct sub cashbook view.
    /// </summary>
    public class CashbookViewToUserControlConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Converts the given <see cref="CashbookViewType"/> to correct sub cashbook view.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>
        /// New instance of view corresponding to the given <see cref="CashbookViewType"/>.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The type check runs before the switch, so any other value, null included, skips the
            // switch and reaches the throw below instead of returning null.
            if (value is CashbookViewType)
            {
                var cashbookViewType = (CashbookViewType)value;

                // Each case builds a new control, so two conversions never share a view instance;
                // for example, moving from NominalAccountList to CostUnitList and back creates a
                // second NominalAccountsListView.
                switch (cashbookViewType)
                {
                    case CashbookViewType.FinanceAccountCashbook:
                        return new FinanceAccountCashbookView();
                    case CashbookViewType.CreateNewFinanceAccount:
                        return new CreateNewFinanceAccountView();
                    case CashbookViewType.NominalAccountList:
                        return new NominalAccountsListView();
                    case CashbookViewType.CostUnitList:
                        return new CostUnitListView();
                    case CashbookViewType.CostUnitInformation:
                        return new CostUnitInformationView();
                    case CashbookViewType.VatList:
                        return new VatListView();
                    case CashbookViewType.BookingTemplatesList:
                        return new BookingTemplatesView();
                    case CashbookViewType.JournalReporting:
                        return new JournalReportingView();
                    case CashbookViewType.CostUnitReporting:
                        return new CostUnitReportingView();
                    case CashbookViewType.VatCodeJournalReporting:
                        return new VatCodeJournalReportingView();
                    case CashbookViewType.StatementOfAccountReporting:
                        return new StatementOfAccountReportingView();
                    case CashbookViewType.JournalWithSaldoReporting:
                        return new JournalWithSaldoReportingView();
                    case CashbookViewType.NominalAccountBasicsReporting:
                        return new NominalAccountBasicsReportingView();
                    case CashbookViewType.CostUnitBasicsReporting:
                        return new CostUnitBasicsReportingView();
                    case CashbookViewType.VatCodeBasicsReporting:
                        return new VatCodeBasicsReportingView();
                    case CashbookViewType.BookingTemplatesBasicsReporting:
                        return new BookingTemplatesBasicsReportingView();
                }
            }
            else
            {
                throw new ArgumentException("Wrong argument type. Converter only accepts values of type CashbookViewType.");
            }

            // A CashbookViewType value with no case above, such as None, falls out of the switch,
            // and the binding target then receives null instead of a view.
            return null;
        }

        /// <summary>
        /// Converts the given value back.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returning this lets XAML use the converter directly as a markup extension inside a
        /// binding, without first declaring it as a resource.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
