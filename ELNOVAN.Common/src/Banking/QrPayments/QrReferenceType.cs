namespace ELNOVAN.Common.Banking.QrPayments
{
    /// <summary>
    /// Kind of reference of a QR payment: QR reference (27 digits, with a QR-IBAN), creditor
    /// reference (ISO 11649) or none.
    /// </summary>
    public enum QrReferenceType
    {
        QrReference,
        CreditorReference,
        NoReference
    }
}
