namespace ELNOVAN.Common.Banking.QrPayments.Parser
{
    /// <summary>
    /// This class represents the parsed QR code of a swiss qr payment.
    /// </summary>
    public class QrParseResultDto
    {
        public string QrType { get; set; }
        public string Version { get; set; }
        public string Coding { get; set; }
        public string PaymentReceiverIban { get; set; }
        /// <summary>
        /// This holds 'S', 'K', or '-' when the line is malformed. It stays '\0' if the input had
        /// fewer than five lines.
        /// </summary>
        public char PaymentReceiverAddressType { get; set; }

        /// <summary>
        /// Holds the payment receiver structured address.
        /// </summary>
        public QrParseResultStructuredAddressDto PaymentReceiverStructuredAddress { get; set; } = new QrParseResultStructuredAddressDto();

        /// <summary>
        /// Holds the payment receiver combined address.
        /// </summary>
        public QrParseResultCombinedAddressDto PaymentReceiverCombinedAddress { get; set; } = new QrParseResultCombinedAddressDto();

        /// <summary>
        /// Holds the payer structured address.
        /// </summary>
        public QrParseResultStructuredAddressDto PayerStructuredAddress { get; } = new QrParseResultStructuredAddressDto();

        /// <summary>
        /// Holds the payer combined address.
        /// </summary>
        public QrParseResultCombinedAddressDto PayerCombinedAddress { get; } = new QrParseResultCombinedAddressDto();
        /// <summary>
        /// This is null when the amount line is missing, empty or unparsable.
        /// </summary>
        public decimal? Amount { get; set; }
        public string Currency { get; set; }
        public char PayerAddressType { get; set; }
        public string PaymentReferenceType { get; set; }
        public string ReferenceNumber { get; set; }
        public string UnstructuredPaymentInformation { get; set; }
        public string Trailer { get; set; }
        public string InvoiceInformation { get; set; }
        public string Av1Parameter { get; set; }
        public string Av2Parameter { get; set; }
    }
}
