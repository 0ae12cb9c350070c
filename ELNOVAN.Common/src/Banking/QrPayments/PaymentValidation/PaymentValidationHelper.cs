namespace ELNOVAN.Common.Banking.QrPayments.PaymentValidation
{ 
    /// <summary>
    /// This helper is responsible for validation of vendor and customer payments.
    /// </summary>
    public static class PaymentValidationHelper
    {
        /// <summary>
        /// This method checks whether the given <see cref="QrPayment"/> is valid or not.
        /// </summary>
        /// <param name="qrPayment"><see cref="QrPayment"/>, which should be validated for validity</param>
        /// <param name="isImport">Global flag to determine whether the current payment flow is called during import or not.</param>
        /// <returns><see cref="PaymentValidationResult"/></returns>
        public static PaymentValidationResult ValidateQrPayment(QrPayment qrPayment, bool isImport = false)
        {
            // Every check below runs even when an earlier one fails, so the caller gets all field
            // errors in one pass.
            var result = new PaymentValidationResult();

            GeneralPaymentValidationHelper.ValidateAmount(qrPayment).AddToValidationResult(result);
            GeneralPaymentValidationHelper.ValidateCurrency(qrPayment).AddToValidationResult(result);
            GeneralPaymentValidationHelper.ValidateExecutionDate(qrPayment, isImport).AddToValidationResult(result);
            GeneralPaymentValidationHelper.ValidateHomeBank(qrPayment).AddToValidationResult(result);
            // ValidateIban reads PaymentReceiverAddress.Iban without a null check, so it runs
            // before the address check that reports a missing address.
            QrPaymentValidationHelper.ValidateIban(qrPayment).AddToValidationResult(result);
            QrPaymentValidationHelper.ValidatePaymentAddress(qrPayment.PaymentReceiverAddress).AddToValidationResult(result);
            QrPaymentValidationHelper.ValidateReferenceNumber(qrPayment).AddToValidationResult(result);
            QrPaymentValidationHelper.ValidateCreditorReference(qrPayment).AddToValidationResult(result);
            // This step also rewrites UnstructuredPaymentInformation on the payment, so calling
            // the method changes its input.
            QrPaymentValidationHelper.ValidateUnstructuredPaymentInformation(qrPayment).AddToValidationResult(result);

            return result;
        }
    }
}
