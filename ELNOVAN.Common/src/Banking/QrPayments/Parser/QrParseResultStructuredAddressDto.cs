/*
 * Holds a receiver or payer address parsed from a QR bill with address type 'S'; an unparsable
 * ZipCode line becomes 0.
 */
namespace ELNOVAN.Common.Banking.QrPayments.Parser
{
    public class QrParseResultStructuredAddressDto
    {
        public string Name { get; set; }
        public string StreetName { get; set; }
        public string HouseNumber { get; set; }
        public int ZipCode { get; set; }
        public string City { get; set; }
        public string Country { get; set; }
    }
}
