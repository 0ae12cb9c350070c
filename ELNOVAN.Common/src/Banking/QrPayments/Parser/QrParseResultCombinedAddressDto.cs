/*
 * Holds a receiver or payer address parsed from a QR bill with address type 'K'; QrCodeParser
 * fills every property except City.
 */
namespace ELNOVAN.Common.Banking.QrPayments.Parser
{
    public class QrParseResultCombinedAddressDto
    {
        public string Name { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
    }
}
