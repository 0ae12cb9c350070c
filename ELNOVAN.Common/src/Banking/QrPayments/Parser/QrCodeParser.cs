/*
 * Turns the text of a scanned Swiss QR bill into a QrParseResultDto and then checks that result.
 * Parse maps each line purely by its position, 0 to 33, without judging content, so it never
 * rejects input. Validate takes Parse's output and compares the header, receiver and trailer
 * fields against the constants below. It stops at the first mismatch and returns its ErrorCode, a
 * message and the parse result. The amount, payer and reference number are not checked there.
 */
using System;
using System.Linq;

using log4net;

namespace ELNOVAN.Common.Banking.QrPayments.Parser
{
    /// <summary>
    /// This class provides QR code functions like parsing and validating of swiss qr payments.
    /// </summary>
    public static class QrCodeParser
    {
        public static readonly string QrType = "SPC";
        public static readonly string QrVersion = "0200";
        public static readonly string QrCoding = "1";
        public static readonly char QrStructuredAddress = 'S';
        public static readonly char QrCombinedAddress = 'K';
        public static readonly string[] AllowedReferenceTypes = { "QRR", "SCOR", "NON" };
        public static readonly string QrTrailer = "EPD";

        /// <summary>
        /// This method parses the given scanned QR code content to a <see cref="QrParseResultDto"/>.
        /// </summary>
        /// <param name="scannedQrCodeContent">An instance of the scanned string content.</param>
        /// <returns><see cref="QrParseResultDto"/></returns>
        public static QrParseResultDto Parse(string scannedQrCodeContent)
        {
            // The address DTOs for both parties start non-null, so the cases below can assign into
            // them without checks.
            var r = new QrParseResultDto();
            // StringSplitOptions.None keeps empty lines, which is required because every field is
            // identified only by its position. "\r\n" is listed first so a Windows line break
            // counts as one separator, not two; e.g. "SPC\r\n0200\n1" gives ["SPC", "0200", "1"].
            var lines = scannedQrCodeContent.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            var lineIndex = 0;
            // Input shorter than 34 lines leaves the remaining properties at their defaults: null
            // strings, a null Amount and '\0' address types. Lines from index 34 on are read but
            // ignored.
            foreach (var line in lines)
            {
                switch (lineIndex)
                {
                    case 0:
                        r.QrType = line;
                        break;

                    case 1:
                        r.Version = line;
                        break;

                    case 2:
                        r.Coding = line;
                        break;

                    case 3:
                        r.PaymentReceiverIban = line;
                        break;

                    case 4:
                        r.PaymentReceiverAddressType = line.Length == 1 ? line[0] : '-';
                        break;

                    case 5:
                        if (r.PaymentReceiverAddressType == QrStructuredAddress)
                        {
                            r.PaymentReceiverStructuredAddress.Name = line;
                        }
                        else if (r.PaymentReceiverAddressType == QrCombinedAddress)
                        {
                            r.PaymentReceiverCombinedAddress.Name = line;
                        }
                        break;

                    case 6:
                        if (r.PaymentReceiverAddressType == QrStructuredAddress)
                        {
                            r.PaymentReceiverStructuredAddress.StreetName = line;
                        }
                        else if (r.PaymentReceiverAddressType == QrCombinedAddress)
                        {
                            r.PaymentReceiverCombinedAddress.AddressLine1 = line;
                        }
                        break;

                    case 7:
                        if (r.PaymentReceiverAddressType == QrStructuredAddress)
                        {
                            r.PaymentReceiverStructuredAddress.HouseNumber = line;
                        }
                        else if (r.PaymentReceiverAddressType == QrCombinedAddress)
                        {
                            r.PaymentReceiverCombinedAddress.AddressLine2 = line;
                        }
                        break;

                    case 8:
                        if (r.PaymentReceiverAddressType == QrStructuredAddress)
                        {
                            // An empty or non-numeric postal code becomes 0 rather than failing;
                            // e.g. "8000" gives 8000 and "CH-8000" gives 0.
                            if (!int.TryParse(line, out int zipCode))
                            {
                                zipCode = 0;
                            }

                            r.PaymentReceiverStructuredAddress.ZipCode = zipCode;
                        }
                        break;

                    case 9:
                        if (r.PaymentReceiverAddressType == QrStructuredAddress)
                        {
                            r.PaymentReceiverStructuredAddress.City = line;
                        }
                        break;

                    case 10:
                        if (r.PaymentReceiverAddressType == QrStructuredAddress)
                        {
                            r.PaymentReceiverStructuredAddress.Country = line;
                        }
                        else if (r.PaymentReceiverAddressType == QrCombinedAddress)
                        {
                            r.PaymentReceiverCombinedAddress.Country = line;
                        }
                        break;

                    // Lines 11 to 17 are ignored. The amount is written with a decimal point
                    // whatever the culture; an empty or unparsable amount leaves Amount null.
                    case 18:
                        // AllowDecimalPoint alone rejects signs, thousands separators and
                        // surrounding whitespace, so "1949.75" gives 1949.75 while "1,949.75" or "
                        // 5" does not parse.
                        if (decimal.TryParse(line, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out decimal amount))
                        {
                            r.Amount = amount;
                        }
                        break;

                    // The currency is stored as read; Validate only checks that it is not empty.
                    case 19:
                        r.Currency = line;
                        break;

                    case 20:
                        r.PayerAddressType = line.Length == 1 ? line[0] : '-';
                        break;

                    case 21:
                        if (r.PayerAddressType == QrStructuredAddress)
                        {
                            r.PayerStructuredAddress.Name = line;
                        }
                        else if (r.PayerAddressType == QrCombinedAddress)
                        {
                            r.PayerCombinedAddress.Name = line;
                        }
                        break;

                    case 22:
                        if (r.PayerAddressType == QrStructuredAddress)
                        {
                            r.PayerStructuredAddress.StreetName = line;
                        }
                        if (r.PayerAddressType == QrCombinedAddress)
                        {
                            r.PayerCombinedAddress.AddressLine1 = line;
                        }
                        break;

                    case 23:
                        if (r.PayerAddressType == QrStructuredAddress)
                        {
                            r.PayerStructuredAddress.HouseNumber = line;
                        }
                        else if (r.PayerAddressType == QrCombinedAddress)
                        {
                            r.PayerCombinedAddress.AddressLine2 = line;
                        }
                        break;

                    case 24:
                        if (r.PayerAddressType == QrStructuredAddress)
                        {
                            if (!int.TryParse(line, out int zipCode))
                            {
                                zipCode = 0;
                            }

                            r.PayerStructuredAddress.ZipCode = zipCode;
                        }
                        break;

                    case 25:
                        if (r.PayerAddressType == QrStructuredAddress)
                        {
                            r.PayerStructuredAddress.City = line;
                        }
                        break;

                    case 26:
                        if (r.PayerAddressType == QrStructuredAddress)
                        {
                            r.PayerStructuredAddress.Country = line;
                        }
                        else if (r.PayerAddressType == QrCombinedAddress)
                        {
                            r.PayerCombinedAddress.Country = line;
                        }
                        break;

                    case 27:
                        r.PaymentReferenceType = line;
                        break;

                    case 28:
                        r.ReferenceNumber = line;
                        break;

                    case 29:
                        r.UnstructuredPaymentInformation = line;
                        break;

                    case 30:
                        r.Trailer = line;
                        break;

                    case 31:
                        r.InvoiceInformation = line;
                        break;

                    case 32:
                        r.Av1Parameter = line;
                        break;

                    case 33:
                        r.Av2Parameter = line;
                        break;
                }

                // The index advances for every line, empty or not, which keeps the positions
                // aligned with the split result.
                ++lineIndex;
            }

            return r;
        }

        /// <summary>
        /// This method validates the given <see cref="QrParseResultDto"/>
        /// </summary>
        /// <param name="qrParseResult">An instance of <see cref="QrParseResultDto"/>, which should be validated for validity</param>
        /// <param name="logger">The logger, which receives the validation warnings.</param>
        /// <returns><see cref="QrCodeValidateResultDto"/></returns>
        public static QrCodeValidateResultDto Validate(QrParseResultDto qrParseResult, ILog logger)
        {
            // ParseResult is attached before any check, so callers get the parsed data back even
            // when IsValid stays false.
            var validateResult = new QrCodeValidateResultDto() { ParseResult = qrParseResult };

            // Checks run in a fixed order. Each failure logs a warning, sets ErrorCode and
            // ErrorMessage and returns at once, so only the first problem is reported; e.g. a bill
            // with version "0100" and no trailer reports only InvalidVersion.
            if (qrParseResult.QrType != QrType)
            {
                logger.Warn($"The type of the QR bill is wrong. It should be '{QrType}', but is currently '{qrParseResult.QrType}'");
                validateResult.ErrorCode = ErrorCodes.InvalidQrType;
                validateResult.ErrorMessage = "The payment type is invalid. Did you scan a correct swiss QR bill?";
                return validateResult;
            }

            if (qrParseResult.Version != QrVersion)
            {
                logger.Warn($"The version of the QR bill is wrong. It should be '{QrVersion}', but is currently '{qrParseResult.Version}'");
                validateResult.ErrorCode = ErrorCodes.InvalidVersion;
                validateResult.ErrorMessage = "The version of the QR bill is invalid.";
                return validateResult;
            }

            if (qrParseResult.Coding != QrCoding)
            {
                logger.Warn($"The coding of the QR bill is wrong. It should be '{QrCoding}', but is currently '{qrParseResult.Coding}'");
                validateResult.ErrorCode = ErrorCodes.InvalidCoding;
                validateResult.ErrorMessage = "The coding of the QR bill is invalid.";
                return validateResult;
            }

            // Only the presence of the IBAN is checked here, not its format.
            if (string.IsNullOrEmpty(qrParseResult.PaymentReceiverIban))
            {
                logger.Warn($"The IBAN of the payment receiver is missing. Current PaymentReceiverIban: '{qrParseResult.PaymentReceiverIban}'");
                validateResult.ErrorCode = ErrorCodes.MissingIban;
                validateResult.ErrorMessage = "The IBAN of the payment receiver is missing.";
                return validateResult;
            }

            if (qrParseResult.PaymentReceiverAddressType != QrStructuredAddress &&
                qrParseResult.PaymentReceiverAddressType != QrCombinedAddress)
            {
                logger.Warn($"The current address type of the QR bill is wrong. The current address type is '{qrParseResult.PaymentReceiverAddressType}', but is should be '{QrStructuredAddress}' or '{QrCombinedAddress}'");
                validateResult.ErrorCode = ErrorCodes.InvalidPaymentReceiverAddressType;
                validateResult.ErrorMessage = "The address type of the payment receiver is invalid.";
                return validateResult;
            }

            // Passes if either address has a country. Since Parse fills only the address matching
            // the type, in practice this is the country of that address.
            if (string.IsNullOrEmpty(qrParseResult.PaymentReceiverStructuredAddress.Country) &&
                string.IsNullOrEmpty(qrParseResult.PaymentReceiverCombinedAddress.Country))
            {
                logger.Warn($"The country of the payment receiver is missing. Current country: '{qrParseResult.PaymentReceiverStructuredAddress.Country}' (structured), '{qrParseResult.PaymentReceiverCombinedAddress.Country}' (combined)");
                validateResult.ErrorCode = ErrorCodes.MissingCountry;
                validateResult.ErrorMessage = "The country of the payment receiver is missing.";
                return validateResult;
            }

            if (string.IsNullOrEmpty(qrParseResult.Currency))
            {
                logger.Warn($"The currency of the payment is missing. Current currency: '{qrParseResult.Currency}'");
                validateResult.ErrorCode = ErrorCodes.MissingCurrency;
                validateResult.ErrorMessage = "The currency of the payment is missing.";
                return validateResult;
            }

            // Contains uses default string equality, so the comparison is case-sensitive and "qrr"
            // fails.
            if (!AllowedReferenceTypes.Contains(qrParseResult.PaymentReferenceType))
            {
                logger.Warn($"The reference type of the payment is wrong. Current reference type: '{qrParseResult.PaymentReferenceType}'. Allowed Reference Types: ({string.Join(", ", AllowedReferenceTypes)})");
                validateResult.ErrorCode = ErrorCodes.InvalidReferenceType;
                validateResult.ErrorMessage = "The reference type of the QR bill is invalid.";
                return validateResult;
            }

            if (qrParseResult.Trailer != QrTrailer)
            {
                logger.Warn($"The trailer of the QR bill is wrong. It should be '{QrTrailer}', but is currently '{qrParseResult.Trailer}'");
                validateResult.ErrorCode = ErrorCodes.InvalidTrailer;
                validateResult.ErrorMessage = "The trailer of the QR bill is invalid.";
                return validateResult;
            }

            // IsValid becomes true only after every check above has passed; it is false by
            // default.
            validateResult.IsValid = true;
            return validateResult;
        }
    }
}
