/*
 * Numbers the failure reasons that QrCodeParser.Validate writes into
 * QrCodeValidateResultDto.ErrorCode. Validate runs its checks in ascending order of these codes.
 */
namespace ELNOVAN.Common.Banking.QrPayments.Parser
{
    /// <summary>
    /// This class represents the ErrorCodes of the scanned QR code.
    /// </summary>
    public class ErrorCodes
    {
        public static int InvalidQrType = 1;
        public static int InvalidVersion = 2;
        public static int InvalidCoding = 3;
        public static int MissingIban = 4;
        public static int InvalidPaymentReceiverIban = 5;
        public static int InvalidPaymentReceiverAddressType = 6;
        public static int MissingCountry = 7;
        public static int MissingCurrency = 8;
        public static int InvalidReferenceType = 9;
        public static int InvalidTrailer = 10;
    }
}
