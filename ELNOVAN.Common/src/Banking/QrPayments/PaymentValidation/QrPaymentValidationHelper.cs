/*
 * Checks the receiver side of a QrPayment against QR bill limits: the IBAN, address fields and
 * lengths, the reference number by reference type, and the free-text message. Each method builds
 * its own PaymentValidationResult, marks it unsuccessful on failure and adds messages to
 * BusinessErrors, keyed by the failing property's name; Errors is never touched.
 * PaymentValidationHelper.ValidateQrPayment runs all five methods and merges their results with
 * AddToValidationResult. Within a method, each key is either added once by mutually exclusive
 * checks or appended to via ContainsKey, since Dictionary.Add throws on a duplicate key.
 * ValidateUnstructuredPaymentInformation also rewrites the payment's text before checking it.
 */
using System;
using System.Text.RegularExpressions;

using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Localization;

namespace ELNOVAN.Common.Banking.QrPayments.PaymentValidation
{
    /// <summary>
    /// This helper is responsible for validation of vendor and customer payments.
    /// </summary>
    public static class QrPaymentValidationHelper
    {

        /// <summary>
        /// This method takes the given payment and validates its IBAN.
        /// The validation of the IBAN depends on the <see cref="QrReferenceType.QrReference"/> reference type.
        /// </summary>
        /// <param name="qrPayment"><see cref="QrPayment"/>, which should be validated for IBAN validity</param>
        /// <returns><see cref="PaymentValidationResult"/></returns>
        public static PaymentValidationResult ValidateIban(QrPayment qrPayment)
        {
            var result = new PaymentValidationResult();

            // For a QR reference the IBAN must pass both IsIBAN and IsEsrIBAN, each failure with
            // its own message; for any other reference type only IsIBAN is required.
            if (qrPayment.ReferenceType == QrReferenceType.QrReference)
            {
                // PaymentReceiverAddress is read here without a null check, so it must be non-null
                // when this method runs.
                if (!(qrPayment.PaymentReceiverAddress.Iban.IsIBAN()))
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(qrPayment.PaymentReceiverAddress.Iban), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentWrongIban });
                }
                else if (!(qrPayment.PaymentReceiverAddress.Iban.IsEsrIBAN()))
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(qrPayment.PaymentReceiverAddress.Iban), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentInvalidQrIban });
                }
            }
            else
            {
                if (!(qrPayment.PaymentReceiverAddress.Iban.IsIBAN()))
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(qrPayment.PaymentReceiverAddress.Iban), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentInvalidIban });
                }
            }

            return result;
        }

        /// <summary>
        /// This method takes the given PaymentReceiverAddress and validates it.
        /// The validation of the PaymentReceiverAddress depends on the address type of the payment receiver address.
        /// The validation of the address includes the validation of: name, street, street number, zip code, city, country.
        /// </summary>
        /// <param name="address"><see cref="QrPaymentAddress"/></param>
        /// <returns><see cref="PaymentValidationResult"/></returns>
        public static PaymentValidationResult ValidatePaymentAddress(QrPaymentAddress address)
        {
            var result = new PaymentValidationResult();

            // A missing address yields one error under the key PaymentReceiverAddress and skips
            // all field checks, which would otherwise dereference null.
            if (address == null)
            {
                result.Successful = false;
                result.BusinessErrors.Add(nameof(QrPayment.PaymentReceiverAddress), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentAddressMissing });

                return result;
            }

            // For each field, the missing check and the too-long check exclude each other, because
            // a null or empty value has no length over the limit, so each key is added at most
            // once. Name and street allow up to 70 characters for both address types.
            if (string.IsNullOrEmpty(address.Name))
            {
                result.Successful = false;
                result.BusinessErrors.Add(nameof(address.Name), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentNameMissing });
            }

            if (address.Name?.Length > 70)
            {
                result.Successful = false;
                result.BusinessErrors.Add(nameof(address.Name), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentNameTooLong });
            }

            // The street's length is checked for both types, but only a structured address
            // requires a street.
            if (address.Street?.Length > 70)
            {
                result.Successful = false;
                result.BusinessErrors.Add(nameof(address.Street), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentStreetTooLong });
            }

            // Structured limits: street number up to 16 characters, zip code required and up to
            // 16, city required and up to 35. A 35-character city passes and a 36-character one
            // fails.
            if (address.AddressType == QrPaymentAddressType.StructuredAddress)
            {
                if (string.IsNullOrEmpty(address.Street))
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(address.Street), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentStreetMissing });
                }

                if (address.StreetNumber?.Length > 16)
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(address.StreetNumber), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentStructuredAddressStreetNumberTooLong });
                }

                if (string.IsNullOrEmpty(address.ZipCode))
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(address.ZipCode), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentStructuredAddressZipCodeMissing });
                }
                if (address.ZipCode?.Length > 16)
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(address.ZipCode), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentStructuredAddressZipCodeTooLong });
                }

                if (string.IsNullOrEmpty(address.City))
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(address.City), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentStructuredAddressCityMissing });
                }

                if (address.City?.Length > 35)
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(address.City), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentStructuredAddressCityTooLong });
                }
            }

            // For a combined address only StreetNumber is checked here: it is required and may
            // have at most 70 characters. City and ZipCode are not looked at.
            if (address.AddressType == QrPaymentAddressType.CombinedAddress)
            {
                if (string.IsNullOrEmpty(address.StreetNumber))
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(address.StreetNumber), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentCombinedAddressCityMissing });
                }
                if (address.StreetNumber?.Length > 70)
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(address.StreetNumber), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentCombinedAddressCityTooLong });
                }
            }

            // Country is required for every type and may have at most 2 characters, so "CH" passes
            // and "CHE" fails; a single character is not rejected.
            if (string.IsNullOrEmpty(address.Country))
            {
                result.Successful = false;
                result.BusinessErrors.Add(nameof(address.Country), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentCountryMissing });
            }
            if (address.Country?.Length > 2)
            {
                result.Successful = false;
                result.BusinessErrors.Add(nameof(address.Country), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentCountryTooLong });
            }

            return result;
        }

        /// <summary>
        /// This method takes the given payment and validates its reference number, if the reference type is <see cref="QrReferenceType.QrReference"/>.
        /// The validation of the reference number includes the validation of the modulo calculation to prove that the counting number is currect or not.
        /// </summary>
        /// <param name="qrPayment"><see cref="QrPayment"/>, which should be validated for reference number validity</param>
        /// <returns><see cref="PaymentValidationResult"/></returns>
        public static PaymentValidationResult ValidateReferenceNumber(QrPayment qrPayment)
        {
            var result = new PaymentValidationResult();

            // Other reference types return an empty, successful result.
            if (qrPayment.ReferenceType == QrReferenceType.QrReference)
            {
                var referenceNumber = qrPayment.ReferenceNumber;

                // The early return also keeps the Substring calls below from running on an empty
                // string, where Length - 1 would be -1 and throw.
                if (string.IsNullOrEmpty(referenceNumber))
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(qrPayment.ReferenceNumber), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentReferenceNumberMissing });

                    return result;
                }

                // The reference may have at most 27 characters and must satisfy IsWholeNumber. A
                // failure here does not return, so the checksum is still tested and may add a
                // second message under the same key.
                if (referenceNumber.Length > 27 ||
                    !referenceNumber.IsWholeNumber())
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(qrPayment.ReferenceNumber), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentReferenceNumberInvalidLength });
                }

                // The last character is the check digit: GetModulo10 is computed over all
                // preceding characters, and the result is compared through Equals with the
                // one-character string holding the last character. E.g. for "123457", the value
                // from "12345" is compared with "7".
                var modulo = referenceNumber.Substring(0, referenceNumber.Length - 1).GetModulo10();
                if (!referenceNumber.Substring(referenceNumber.Length - 1, 1).Equals(modulo))
                {
                    result.Successful = false;
                    // Appends when the length check above already created the key, since a second
                    // Add with the same key would throw.
                    if (result.BusinessErrors.ContainsKey(nameof(qrPayment.ReferenceNumber)))
                    {
                        result.BusinessErrors[nameof(qrPayment.ReferenceNumber)].Add(BankingLocalization.QrPaymentReferenceNumberWrongChecksum);
                    }
                    else
                    {
                        result.BusinessErrors.Add(nameof(qrPayment.ReferenceNumber), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentReferenceNumberWrongChecksum });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// This method takes the given payment and validates its creditor reference, if the reference type is <see cref="QrReferenceType.CreditorReference"/>.
        /// The validation of the reference number includes the validation of the modulo calculation to prove that the counting number is currect or not.
        /// </summary>
        /// <param name="qrPayment"><see cref="QrPayment"/>, which should be validated for reference number validity</param>
        /// <returns><see cref="PaymentValidationResult"/></returns>
        public static PaymentValidationResult ValidateCreditorReference(QrPayment qrPayment)
        {
            var result = new PaymentValidationResult();

            // Other reference types return an empty, successful result.
            if (qrPayment.ReferenceType == QrReferenceType.CreditorReference)
            {
                var referenceNumber = qrPayment.ReferenceNumber;

                // An empty reference returns early with only the missing message.
                if (string.IsNullOrEmpty(referenceNumber))
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(qrPayment.ReferenceNumber), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentReferenceNumberMissing });

                    return result;
                }

                // Format and checksum are both left to IsCreditorReference, and any failure is
                // reported with the wrong-checksum message.
                if (!referenceNumber.IsCreditorReference())
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(qrPayment.ReferenceNumber), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentReferenceNumberWrongChecksum });
                }
            }

            return result;
        }

        /// <summary>
        /// This method takes the given <see cref="QrPayment"/> and validates its UnstructuredPaymentInformation property.
        /// During the validation all line breaks and ^ characters will be replaced in the given instance of <see cref="QrPayment"/>
        /// </summary>
        /// <param name="qrPayment"><see cref="QrPayment"/>, which should be validated</param>
        /// <returns><see cref="PaymentValidationResult"/></returns>
        public static PaymentValidationResult ValidateUnstructuredPaymentInformation(QrPayment qrPayment)
        {
            var result = new PaymentValidationResult();

            // Null or empty text is allowed and leaves the payment untouched.
            if (!string.IsNullOrEmpty(qrPayment.UnstructuredPaymentInformation))
            {
                // remove new lines
                qrPayment.UnstructuredPaymentInformation = qrPayment.UnstructuredPaymentInformation.Replace(Environment.NewLine, " ");
                // Environment.NewLine is replaced first, so on a platform where it is "\r\n",
                // "a\r\nb" becomes "a b" rather than "a  b". The two single-character passes then
                // turn any remaining lone \r or \n into one space each.
                qrPayment.UnstructuredPaymentInformation = qrPayment.UnstructuredPaymentInformation.Replace('\r', ' ');
                qrPayment.UnstructuredPaymentInformation = qrPayment.UnstructuredPaymentInformation.Replace('\n', ' ');
                // replace ^ character
                qrPayment.UnstructuredPaymentInformation = qrPayment.UnstructuredPaymentInformation.Replace('^', ' ');

                // The replacements change the payment itself and happen before this check, so the
                // 140-character limit applies to the cleaned text, with each replaced character
                // counting as one space.
                if (qrPayment.UnstructuredPaymentInformation.Length > 140)
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(qrPayment.UnstructuredPaymentInformation), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentUnstructuredPaymentInformationTooLong });
                }

                // The pattern is an unanchored, repeated class of allowed characters. Matched from
                // the start, it always succeeds, possibly with an empty match, and covers the
                // longest allowed prefix, so a match shorter than the text means some character is
                // not allowed. E.g. "Invoice 42 €" matches only its first 11 characters. '^' and
                // line breaks are absent from the class, which is why they are replaced above.
                var regex = new Regex(@"([a-zA-Z0-9\.,;:'\+\-\/\(\)?\*\[\]\{\}\`´~ ]|[!\""#%&<>÷=@_$£]|[àáâäçèéêëìíîïñòóôöùúûüýßÀÁÂÄÇÈÉÊËÌÍÎÏÒÓÔÖÙÚÛÜÑ])*");
                var regExMatch = regex.Match(qrPayment.UnstructuredPaymentInformation);
                if (regExMatch.Success)
                {
                    if (regExMatch.Value.Length != qrPayment.UnstructuredPaymentInformation.Length)
                    {
                        result.Successful = false;
                        // Appends when the length check already added this key.
                        if (result.BusinessErrors.ContainsKey(nameof(qrPayment.UnstructuredPaymentInformation)))
                        {
                            result.BusinessErrors[nameof(qrPayment.UnstructuredPaymentInformation)].Add(BankingLocalization.QrPaymentUnstructuredPaymentInformationWrongCharacters);
                        }
                        else
                        {
                            result.BusinessErrors.Add(nameof(qrPayment.UnstructuredPaymentInformation), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentUnstructuredPaymentInformationWrongCharacters });
                        }
                    }
                }
            }

            return result;
        }
    }
}
