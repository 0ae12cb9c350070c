/*
 * Names each screen that banking navigation can switch to, including payment entry forms, the
 * three-step bank contract create and edit flows, reconciliation and the transfer journal.
 */
namespace ELNOVAN.UI.Banking.ViewModels
{
    public enum BankingViewType
    {
        /// <summary>
        /// None is the default value 0. Members are numbered from 0 in declaration order, so
        /// inserting a member renumbers every member after it.
        /// </summary>
        None,
        Belegleser,
        OrangerEinzahlungsschein,
        RoterEinzahlungsschein,
        ZahlungInland,
        ZahlungAusland,
        IpiBeleg,
        QrEinzahlungsschein,
        HausbankOverview,
        CreateHausbank,
        EditHausbank,
        CreatedPayments,
        PaymentArchive,
        AccountingData,
        SubmitPayments,
        Kontoauszug,
        KontoauszugDrucken,
        Kontoabgleich,
        BookTransaction,
        KontoabgleichCreateBookingTemplate,
        KontoabgleichEditBookingTemplate,
        CreateBankContractStepOne,
        CreateBankContractStepTwo,
        CreateBankContractStepThree,
        EditBankContractStepOne,
        EditBankContractStepTwo,
        EditBankContractStepThree,
        ReceiveTransactions,
        FinishedReceivingTransactions,
        TransferJournal,
        KontoauszugTransferJournal
    }
}
