/*
 * Maps a TransferJournalViewType to a user control for WPF bindings, and can be used inline in
 * XAML as a markup extension. Each of the three view types has its own static cache slot. The
 * generic GetView helper fills a slot on first use and returns the stored control afterwards, so
 * every converter instance shares the same three controls. Values of another type throw, and enum
 * values with no case yield null.
 */
namespace ELNOVAN.UI.Banking.Converters
{
    using ELNOVAN.UI.Banking.ViewModels.TransferJournal;
    using ELNOVAN.UI.Banking.Views.TransferJournal;
    using System;
    using System.Globalization;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Markup;

    public class TransferJournalViewTypeToUserControlConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Typed as UserControl rather than as the concrete view so that one ref-based helper can
        /// fill all three slots.
        /// </summary>
        private static UserControl transferJournalOverviewView;
        private static UserControl transferJournalPaymentsReportView;
        private static UserControl transferJournalLogView;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is TransferJournalViewType)
            {
                switch ((TransferJournalViewType)value)
                {
                    case TransferJournalViewType.TransferJournalOverview:
                        return GetView<TransferJournalOverviewView>(ref transferJournalOverviewView);

                    case TransferJournalViewType.TransferJournalPaymentsReport:
                        return GetView<TransferJournalPaymentsReportView>(ref transferJournalPaymentsReportView);

                    case TransferJournalViewType.TransferJournalLog:
                        return GetView<TransferJournalLogView>(ref transferJournalLogView);
                }
            }
            else
            {
                throw new ArgumentException("Wrong argument type. Converter only accepts values of type BetriebsdatenViewType.");
            }

            // Reached for a TransferJournalViewType value that has no case, giving no control.
            return null;
        }

        /// <summary>
        /// Only one-way binding is supported; converting back throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        /// <summary>
        /// The ref parameter writes the new control straight into the caller's static field. For
        /// example, the first TransferJournalLog conversion stores a new TransferJournalLogView in
        /// transferJournalLogView, and the second returns that object without creating another.
        /// Activator.CreateInstance needs a public parameterless constructor on TViewType and
        /// throws if there is none.
        /// </summary>
        private static object GetView<TViewType>(ref UserControl userControl) where TViewType : UserControl
        {
            if (userControl == null)
            {
                userControl = (UserControl)Activator.CreateInstance(typeof(TViewType));
            }

            return userControl;
        }
    }
}
