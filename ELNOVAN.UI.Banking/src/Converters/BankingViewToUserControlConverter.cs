/*
 * Turns a BankingViewType into the user control that displays it, for use as a WPF binding
 * converter that can also be written inline in XAML as a markup extension. Most view types map to
 * a control created once and kept in a static field, so every converter instance and every later
 * conversion returns that same object. A few types get a freshly built control on every call. The
 * six payment-slip types all share one editing control. A value of any other type throws, and a
 * view type with no case, such as None, yields null.
 */
namespace ELNOVAN.UI.Banking.Converters
{
    using ELNOVAN.UI.Banking.ViewModels;
    using ELNOVAN.UI.Banking.Views.AccountingData;
    using ELNOVAN.UI.Banking.Views.BankContract;
    using ELNOVAN.UI.Banking.Views.BookTransaction;
    using ELNOVAN.UI.Banking.Views.CreatedPayments;
    using ELNOVAN.UI.Banking.Views.Hausbank;
    using ELNOVAN.UI.Banking.Views.Kontoabgleich;
    using ELNOVAN.UI.Banking.Views.KontoabgleichBookingTemplate;
    using ELNOVAN.UI.Banking.Views.Kontoauszug;
    using ELNOVAN.UI.Banking.Views.KontoauszugDrucken;
    using ELNOVAN.UI.Banking.Views.KontoauszugTransferJournal;
    using ELNOVAN.UI.Banking.Views.PaymentArchive;
    using ELNOVAN.UI.Banking.Views.ReceiveTransactions;
    using ELNOVAN.UI.Banking.Views.SubmitPayments;
    using ELNOVAN.UI.Banking.Views.TransferJournal;
    using ELNOVAN.UI.Banking.Views.Zahlungen;
    using ELNOVAN.UI.Banking.Views.Zahlungen.Belegleser;
    using System;
    using System.Globalization;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Markup;

    public class BankingViewToUserControlConverter : MarkupExtension, IValueConverter
    {
        /// <summary>
        /// Static caches, one per reused view. They belong to the type rather than to an instance,
        /// so XAML-created converter instances all hand out the same control objects for the life
        /// of the application domain.
        /// </summary>
        private static CreateHausbankView createHausbankView;
        private static EditHausbankView editHausbankView;
        private static EditZahlungView editZahlungView;
        private static CreatedPaymentsView createdPaymentsView;
        private static SubmitPaymentsView submitPaymentsView;
        private static PaymentArchiveView paymentArchiveView;
        private static AccountingDataView accountingDataView;
        private static KontoauszugView kontoauszugView;
        private static KontoauszugDruckenView kontoauszugDruckenView;
        private static KontoabgleichView kontoabgleichView;
        private static BookTransactionView bookTransactionView;
        private static KontoabgleichCreateBookingTemplateView kontoabgleichCreateBookingTemplateView;
        private static KontoabgleichEditBookingTemplateView kontoabgleichEditBookingTemplateView;
        private static CreateBankContractStepOneView createBankContractStepOneView;
        private static CreateBankContractStepTwoView createBankContractStepTwoView;
        private static CreateBankContractStepThreeView createBankContractStepThreeView;
        private static EditBankContractStepOneView editBankContractStepOneView;
        private static EditBankContractStepTwoView editBankContractStepTwoView;
        private static EditBankContractStepThreeView editBankContractStepThreeView;
        private static TransferJournalView transferJournalView;
        private static KontoauszugTransferJournalView kontoauszugTransferJournalView;

        /// <summary>
        /// The runtime type is checked first. A boxed BankingViewType goes through the switch,
        /// while anything else, null included, takes the throwing branch.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is BankingViewType)
            {
                switch ((BankingViewType)value)
                {
                    // The document reader view is built anew on every conversion and not cached.
                    case BankingViewType.Belegleser:
                        return new BelegleserView();

                    // All six payment-slip types return the same EditZahlungView.
                    // EditZahlungViewToUserControlConverter maps these same six types to
                    // individual slip forms.
                    case BankingViewType.OrangerEinzahlungsschein:
                    case BankingViewType.RoterEinzahlungsschein:
                    case BankingViewType.ZahlungInland:
                    case BankingViewType.ZahlungAusland:
                    case BankingViewType.IpiBeleg:
                    case BankingViewType.QrEinzahlungsschein:
                        // Lazy creation: the first request for any of the six slip types builds
                        // the control, and later requests for any of them return it. Switching,
                        // for example, from ZahlungInland to IpiBeleg therefore keeps the same
                        // outer control.
                        if (editZahlungView == null)
                        {
                            editZahlungView = new EditZahlungView();
                        }

                        return editZahlungView;

                    // Like the document reader and the transaction receiving views, the Hausbank
                    // overview is rebuilt on every call, so it never carries over state from a
                    // previous visit.
                    case BankingViewType.HausbankOverview:
                        return new HausbankOverviewView();

                    case BankingViewType.CreateHausbank:
                        // From here on, each cached view repeats the same check-then-create
                        // pattern with its own static field. The first conversion of that type
                        // creates the control, and each later one returns the stored instance.
                        if (createHausbankView == null)
                        {
                            createHausbankView = new CreateHausbankView();
                        }

                        return createHausbankView;

                    case BankingViewType.EditHausbank:
                        if (editHausbankView == null)
                        {
                            editHausbankView = new EditHausbankView();
                        }

                        return editHausbankView;

                    case BankingViewType.CreatedPayments:
                        if (createdPaymentsView == null)
                        {
                            createdPaymentsView = new CreatedPaymentsView();
                        }

                        return createdPaymentsView;

                    case BankingViewType.PaymentArchive:
                        if (paymentArchiveView == null)
                        {
                            paymentArchiveView = new PaymentArchiveView();
                        }

                        return paymentArchiveView;

                    case BankingViewType.AccountingData:
                        if (accountingDataView == null)
                        {
                            accountingDataView = new AccountingDataView();
                        }

                        return accountingDataView;

                    case BankingViewType.SubmitPayments:
                        if (submitPaymentsView == null)
                        {
                            submitPaymentsView = new SubmitPaymentsView();
                        }

                        return submitPaymentsView;

                    case BankingViewType.Kontoauszug:
                        if (kontoauszugView == null)
                        {
                            kontoauszugView = new KontoauszugView();
                        }

                        return kontoauszugView;

                    case BankingViewType.KontoauszugDrucken:
                        if (kontoauszugDruckenView == null)
                        {
                            kontoauszugDruckenView = new KontoauszugDruckenView();
                        }

                        return kontoauszugDruckenView;

                    case BankingViewType.Kontoabgleich:
                        if (kontoabgleichView == null)
                        {
                            kontoabgleichView = new KontoabgleichView();
                        }

                        return kontoabgleichView;

                    case BankingViewType.BookTransaction:
                        if (bookTransactionView == null)
                        {
                            bookTransactionView = new BookTransactionView();
                        }

                        return bookTransactionView;

                    case BankingViewType.KontoabgleichCreateBookingTemplate:
                        if (kontoabgleichCreateBookingTemplateView == null)
                        {
                            kontoabgleichCreateBookingTemplateView = new KontoabgleichCreateBookingTemplateView();
                        }

                        return kontoabgleichCreateBookingTemplateView;

                    case BankingViewType.KontoabgleichEditBookingTemplate:
                        if (kontoabgleichEditBookingTemplateView == null)
                        {
                            kontoabgleichEditBookingTemplateView = new KontoabgleichEditBookingTemplateView();
                        }

                        return kontoabgleichEditBookingTemplateView;

                    // Each bank contract step gets a new control on every conversion, even though
                    // a field is assigned. Moving back to a step therefore shows a freshly built
                    // view rather than the one shown before.
                    case BankingViewType.CreateBankContractStepOne:
                        {
                            createBankContractStepOneView = new CreateBankContractStepOneView();
                            return createBankContractStepOneView;
                        }

                    case BankingViewType.CreateBankContractStepTwo:
                        {
                            createBankContractStepTwoView = new CreateBankContractStepTwoView();
                            return createBankContractStepTwoView;
                        }

                    case BankingViewType.CreateBankContractStepThree:
                        {
                            createBankContractStepThreeView = new CreateBankContractStepThreeView();
                            return createBankContractStepThreeView;
                        }

                    case BankingViewType.EditBankContractStepOne:
                        {
                            editBankContractStepOneView = new EditBankContractStepOneView();
                            return editBankContractStepOneView;
                        }

                    case BankingViewType.EditBankContractStepTwo:
                        {
                            editBankContractStepTwoView = new EditBankContractStepTwoView();
                            return editBankContractStepTwoView;
                        }

                    case BankingViewType.EditBankContractStepThree:
                        {
                            editBankContractStepThreeView = new EditBankContractStepThreeView();
                            return editBankContractStepThreeView;
                        }

                    // Receiving transactions and its finished state are built fresh each time,
                    // like the Hausbank overview.
                    case BankingViewType.ReceiveTransactions:
                        return new ReceiveTransactionsView();

                    case BankingViewType.FinishedReceivingTransactions:
                        return new FinishedReceivingTransactionsView();

                    case BankingViewType.TransferJournal:
                        if (transferJournalView == null)
                        {
                            transferJournalView = new TransferJournalView();
                        }

                        return transferJournalView;

                    case BankingViewType.KontoauszugTransferJournal:
                        if (kontoauszugTransferJournalView == null)
                        {
                            kontoauszugTransferJournalView = new KontoauszugTransferJournalView();
                        }

                        return kontoauszugTransferJournalView;
                }
            }
            else
            {
                throw new ArgumentException("Wrong argument type. Converter only accepts values of type bankingViewType.");
            }

            // Reached only for a BankingViewType that matches no case, such as None. Such types
            // produce no control rather than an error.
            return null;
        }

        /// <summary>
        /// Only one-way binding is supported; converting a control back to a view type throws.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returning the instance itself lets XAML use the converter inline in a binding without
        /// declaring it as a resource first.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
