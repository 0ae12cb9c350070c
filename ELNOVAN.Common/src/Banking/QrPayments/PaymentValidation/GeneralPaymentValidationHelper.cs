using System;

using ELNOVAN.Common.Extensions;
using ELNOVAN.Common.Localization;

namespace ELNOVAN.Common.Banking.QrPayments.PaymentValidation
{
    /// <summary>
    /// This helper is responsible for validation of vendor and customer payments.
    /// </summary>
    public static class GeneralPaymentValidationHelper
    {
        /// <summary>
        /// This method checks whether the pay-in or pay-out amount are not negative.
        /// </summary>
        /// <param name="payment"><see cref="IPayment"/></param>
        /// <returns><see cref="PaymentValidationResult"/></returns>
        public static PaymentValidationResult ValidateAmount(IPayment payment)
        {
            // Each check starts from a fresh result that counts as successful, so a caller only
            // learns of failure through the flags set below.
            var result = new PaymentValidationResult();

            // Zero is rejected as well as negatives, so the lowest accepted amount is anything
            // strictly above zero.
            if (payment.Amount <= 0)
            {
                result.Successful = false;
                result.BusinessErrors.Add(nameof(payment.Amount), new System.Collections.Generic.List<string>() { BankingLocalization.PaymentInvalidAmount });
            }

            return result;
        }

        /// <summary>
        /// This method checks whether the currency is EUR or CHF and that the currency is set
        /// </summary>
        /// <param name="payment">An instance of <see cref="IPayment"/></param>
        /// <returns><see cref="PaymentValidationResult"/></returns>
        public static PaymentValidationResult ValidateCurrency(IPayment payment)
        {
            var result = new PaymentValidationResult();

            // A null or empty currency gets its own "missing" message instead of the "invalid" one
            // below.
            if (string.IsNullOrEmpty(payment.Currency))
            {
                result.Successful = false;
                result.BusinessErrors.Add(nameof(payment.Currency), new System.Collections.Generic.List<string>() { BankingLocalization.PaymentMissingCurrency });
            }
            else if (payment.Currency != "EUR" &&
                     payment.Currency != "CHF")
            {
                result.Successful = false;
                result.BusinessErrors.Add(nameof(payment.Currency), new System.Collections.Generic.List<string>() { BankingLocalization.PaymentInvalidCurrency });
            }

            return result;
        }

        /// <summary>
        /// This method takes the given payment and validates its date.
        /// The validation of the date that it:
        /// - is set
        /// - not in the past
        /// - is a banking day
        /// - is not more than 90 days in the future
        /// </summary>
        /// <param name="payment"><see cref="IPayment"/></param>
        /// <param name="isImport">Global flag to determine whether the current payment flow is called during import or not.</param>
        /// <returns><see cref="PaymentValidationResult"/></returns>
        public static PaymentValidationResult ValidateExecutionDate(IPayment payment, bool isImport)
        {
            var result = new PaymentValidationResult();

            // An unset DateTime (its default value) is treated as a missing date, and this check
            // also applies during import.
            if (payment.ExecutionDate == default(DateTime))
            {
                result.Successful = false;
                result.BusinessErrors.Add(nameof(payment.ExecutionDate), new System.Collections.Generic.List<string>() { BankingLocalization.PaymentMissingExecutionDate });
            }
            else if (!isImport)
            {
                // This compares against the current time of day, so a date with a midnight time
                // for today already counts as in the past.
                if (payment.ExecutionDate < DateTime.Now)
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(payment.ExecutionDate), new System.Collections.Generic.List<string>() { BankingLocalization.PaymentExecutionDateInThePast });
                }
                else if (payment.ExecutionDate > DateTime.Now.AddDays(90))
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(payment.ExecutionDate), new System.Collections.Generic.List<string>() { BankingLocalization.PaymentExecutionDateInTheFuture });
                }
                else if (!payment.ExecutionDate.IsBankwerktag())
                {
                    result.Successful = false;
                    result.BusinessErrors.Add(nameof(payment.ExecutionDate), new System.Collections.Generic.List<string>() { BankingLocalization.PaymentInvalidExecutionDate });
                }
            }

            return result;
        }

        /// <summary>
        /// This method verifies that the given PAYMENT has set a HomeBank property or a HomeBankId.
        /// </summary>
        /// <param name="payment">An instance of <see cref="IPayment"/></param>
        /// <returns><see cref="PaymentValidationResult"/></returns>
        public static PaymentValidationResult ValidateHomeBank(IPayment payment)
        {
            var result = new PaymentValidationResult();

            // Either the id or the object is enough; the error is filed under HomeBankId even when
            // both are missing.
            if (payment.HomeBankId == Guid.Empty && payment.Hausbank == null)
            {
                result.Successful = false;
                result.BusinessErrors.Add(nameof(payment.HomeBankId), new System.Collections.Generic.List<string>() { BankingLocalization.QrPaymentHomeBankMissing });
            }

            return result;
        }
    }
}
