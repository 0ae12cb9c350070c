namespace ELNOVAN.Common.Banking.QrPayments.Parser
{
    /// <summary>
    /// ErrorCode stays null and IsValid stays false until Validate sets one or the other.
    /// </summary>
    public class QrCodeValidateResultDto
    {
        public bool IsValid { get; set; } = false;

        public int? ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        /// <summary>
        /// Holds the parse result of the scanned QR code.
        /// </summary>
        public QrParseResultDto ParseResult { get; set; }
    }
}
