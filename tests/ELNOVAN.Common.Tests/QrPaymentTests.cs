/*
 * Tests the Swiss QR-bill code in two ways. QrCodeParser turns the text of a scanned QR code into
 * an object and validates it. PaymentValidationHelper checks a QrPayment built in code, setting
 * its reference type and reporting errors keyed by field name. QrBill builds the sample payload,
 * and Payment builds a payment that passes validation, which tests then spoil one field at a time.
 */
using System;
using System.Globalization;
using System.Threading;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.QrPayments;
using ELNOVAN.Common.Banking.QrPayments.Parser;
using ELNOVAN.Common.Banking.QrPayments.PaymentValidation;
using ELNOVAN.Common.Enums;
using ELNOVAN.Common.Extensions;
using log4net;
using Xunit;

namespace ELNOVAN.Common.Tests
{
    public class QrPaymentTests
    {
        /// <summary>
        /// This logger is handed to QrCodeParser.Validate.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(QrPaymentTests));

        // Sample bill of the Swiss implementation guidelines for the QR-bill (QR-IBAN with QR reference)
        private static string QrBill(string trailer = "EPD")
        {
            // The lines are joined with CRLF in QR-bill field order. The order is header, version,
            // coding and IBAN, then the creditor's structured address and seven empty
            // ultimate-creditor fields. Amount and currency, the debtor address, reference type
            // and reference, message and trailer follow.
            return string.Join("\r\n",
                "SPC", "0200", "1", "CH4431999123000889012",
                "S", "Robert Schneider AG", "Rue du Lac", "1268", "2501", "Biel", "CH",
                "", "", "", "", "", "", "",
                "1949.75", "CHF",
                "S", "Pia-Maria Rutschmann-Schnyder", "Grosse Marktgasse", "28", "9400", "Rorschach", "CH",
                "QRR", "210000000003139471430009017", "Auftrag vom 15.06.2020", trailer);
        }

        [Fact]
        public void QrBill_is_parsed_and_valid()
        {
            var parsed = QrCodeParser.Parse(QrBill());
            var result = QrCodeParser.Validate(parsed, Log);

            Assert.True(result.IsValid);
            Assert.Equal("CH4431999123000889012", parsed.PaymentReceiverIban);
            Assert.Equal("Robert Schneider AG", parsed.PaymentReceiverStructuredAddress.Name);
            // The postcode is parsed into a number, so "2501" becomes 2501.
            Assert.Equal(2501, parsed.PaymentReceiverStructuredAddress.ZipCode);
            Assert.Equal("Rorschach", parsed.PayerStructuredAddress.City);
            Assert.Equal("QRR", parsed.PaymentReferenceType);
            Assert.Equal("210000000003139471430009017", parsed.ReferenceNumber);
            Assert.Equal(1949.75m, parsed.Amount);
        }

        [Fact]
        public void QrBill_amount_does_not_depend_on_the_culture()
        {
            // The thread's culture is saved and restored in finally so later tests on the same
            // thread keep theirs. Under de-DE the comma is the decimal separator, so a
            // culture-dependent parse would not read "1949.75" as 1949.75.
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Assert.Equal(1949.75m, QrCodeParser.Parse(QrBill()).Amount);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void QrBill_with_wrong_trailer_is_rejected()
        {
            // Only the trailer differs from the valid bill, so the error code must point to it.
            var result = QrCodeParser.Validate(QrCodeParser.Parse(QrBill("XXX")), Log);

            Assert.False(result.IsValid);
            Assert.Equal(ErrorCodes.InvalidTrailer, result.ErrorCode);
        }

        private static QrPayment Payment(string iban, QrReferenceType referenceType, string reference)
        {
            // HausbankId is set because an empty one is reported as a HomeBankId error, as the
            // general-rules test shows. ExecutionDate is left unset.
            return new QrPayment
            {
                Amount = 1949.75m,
                Currency = "CHF",
                HausbankId = Guid.NewGuid(),
                ReferenceType = referenceType,
                ReferenceNumber = reference,
                UnstructuredPaymentInformation = "Auftrag vom 15.06.2020",
                PaymentReceiverAddress = new QrPaymentAddress
                {
                    Iban = iban,
                    AddressType = QrPaymentAddressType.StructuredAddress,
                    Name = "Robert Schneider AG",
                    Street = "Rue du Lac",
                    StreetNumber = "1268",
                    ZipCode = "2501",
                    City = "Biel",
                    Country = "CH"
                }
            };
        }

        [Theory]
        [InlineData("CH4431999123000889012", "210000000003139471430009017", QrReferenceType.QrReference)]
        [InlineData("CH9300762011623852957", "RF18539007547034", QrReferenceType.CreditorReference)]
        [InlineData("CH9300762011623852957", null, QrReferenceType.NoReference)]
        public void QrPayment_reference_type_follows_the_reference_and_is_valid(string iban, string reference, QrReferenceType expected)
        {
            // Every case starts as QrReference, so the expected type shows that validation
            // rewrites ReferenceType from the reference. An RF reference becomes CreditorReference
            // and a missing one becomes NoReference.
            var payment = Payment(iban, QrReferenceType.QrReference, reference);

            var result = PaymentValidationHelper.ValidateQrPayment(payment);

            Assert.Equal(expected, payment.ReferenceType);
            // On failure the message lists the error keys.
            Assert.True(result.Successful, string.Join(", ", result.BusinessErrors.Keys));
            // PaymentType is read through the IPayment interface.
            Assert.Equal(ZahlungsArt.QrEinzahlungsschein, ((IPayment)payment).PaymentType);
        }

        /// <summary>
        /// A QR reference with a non-QR IBAN is reported under Iban. A reference with its last
        /// digit changed, a 28-digit reference, and RF19 with the RF18 body are reported under
        /// ReferenceNumber.
        /// </summary>
        [Theory]
        [InlineData("CH9300762011623852957", QrReferenceType.QrReference, "210000000003139471430009017", "Iban")]
        [InlineData("CH4431999123000889012", QrReferenceType.QrReference, "210000000003139471430009018", "ReferenceNumber")]
        [InlineData("CH4431999123000889012", QrReferenceType.QrReference, "1234567890123456789012345671", "ReferenceNumber")]  // too long and wrong check digit: both messages
        [InlineData("CH9300762011623852957", QrReferenceType.CreditorReference, "RF19539007547034", "ReferenceNumber")]
        public void QrPayment_rules_report_the_field_in_error(string iban, QrReferenceType referenceType, string reference, string field)
        {
            var result = PaymentValidationHelper.ValidateQrPayment(Payment(iban, referenceType, reference));

            Assert.False(result.Successful);
            Assert.True(result.BusinessErrors.ContainsKey(field));
        }

        [Fact]
        public void QrPayment_general_rules_check_amount_currency_date_and_bank()
        {
            var payment = Payment("CH9300762011623852957", QrReferenceType.CreditorReference, "RF18539007547034");
            payment.Amount = 0;
            payment.Currency = "USD";
            payment.ExecutionDate = DateTime.Now.Date.AddDays(-1);
            payment.HausbankId = Guid.Empty;

            var result = PaymentValidationHelper.ValidateQrPayment(payment);

            // The keys are compared as a sequence, so their order matters too. The HausbankId
            // property is reported under the key HomeBankId.
            Assert.Equal(new[] { "Amount", "Currency", "ExecutionDate", "HomeBankId" }, result.BusinessErrors.Keys);
        }

        [Theory]
        [InlineData(0, 1)]
        [InlineData(140, 2)]  // too long as well: both messages under one key
        public void QrPayment_unstructured_information_with_other_characters_is_rejected(int padding, int messages)
        {
            var payment = Payment("CH9300762011623852957", QrReferenceType.CreditorReference, "RF18539007547034");
            // The '|' makes the text invalid. With 140 padding characters the text is 152 long and
            // also too long; without padding it is 12 long.
            payment.UnstructuredPaymentInformation = new string('a', padding) + "Rechnung 12|";

            var result = QrPaymentValidationHelper.ValidateUnstructuredPaymentInformation(payment);

            Assert.False(result.Successful);
            // Both messages for the padded case are stored in one list under the property's name.
            Assert.Equal(messages, result.BusinessErrors[nameof(payment.UnstructuredPaymentInformation)].Count);
        }
    }
}
