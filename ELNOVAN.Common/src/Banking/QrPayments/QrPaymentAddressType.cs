namespace ELNOVAN.Common.Banking.QrPayments
{
    /// <summary>
    /// Kind of address of a QR payment: structured (street, house number, postcode and city apart)
    /// or combined (two address lines).
    /// </summary>
    public enum QrPaymentAddressType
    {
        StructuredAddress,
        CombinedAddress
    }
}
