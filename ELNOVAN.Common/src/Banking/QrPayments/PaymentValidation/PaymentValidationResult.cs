using System.Collections.Generic;

namespace ELNOVAN.Common.Banking.QrPayments.PaymentValidation
{
    /// <summary>
    /// A result model for the validation of a payment. 
    /// </summary>
    public class PaymentValidationResult
    {
        /// <summary>
        /// Results start successful by default; a check marks failure by setting Successful to
        /// false and adding an entry.
        /// </summary>
        public PaymentValidationResult(bool successful = true)
        {
            Successful = successful;
        }

        public bool Successful { get; internal set; }

        /// <summary>
        /// The checks shown here only fill BusinessErrors; Errors is merged the same way for
        /// results built elsewhere.
        /// </summary>
        public Dictionary<string, List<string>> Errors { get; } = new Dictionary<string, List<string>>();

        public Dictionary<string, List<string>> BusinessErrors { get; } = new Dictionary<string, List<string>>();
    }

    /// <summary>
    /// This extension method provides an easy way to merge the given NEW validation result into the given TOTAL validation result.
    /// So it can be easily managed, to continue validation for the given PAYMENT.
    /// </summary>
    public static class PaymentValidationResultExtensions
    {
        /// <summary>
        /// This extension method provides an easy way to merge the given NEW validation result into the given TOTAL validation result.
        /// </summary>
        /// <param name="newResult">NEW validation result</param>
        /// <param name="totalValidationResult">TOTAL validation result</param>
        public static void AddToValidationResult(this PaymentValidationResult newResult, PaymentValidationResult totalValidationResult)
        {
            // Once the total is unsuccessful it stays that way; a later successful result cannot
            // reset it.
            if (totalValidationResult.Successful)
            {
                totalValidationResult.Successful = newResult.Successful;
            }

            // Errors are copied only from failed results, so any entries on a result still marked
            // successful are dropped.
            if (!newResult.Successful)
            {
                foreach (var newResultKey in newResult.Errors)
                {
                    if (!totalValidationResult.Errors.ContainsKey(newResultKey.Key))
                    {
                        // The new list instance is stored as it is, so a later AddRange on this
                        // key also grows the list owned by newResult.
                        totalValidationResult.Errors.Add(newResultKey.Key, newResultKey.Value);
                    }
                    else if (totalValidationResult.Errors[newResultKey.Key] != null)
                    {
                        // When two checks report on the same field, their messages are added to
                        // one list under that key in call order.
                        totalValidationResult.Errors[newResultKey.Key].AddRange(newResultKey.Value);
                    }
                    else
                    {
                        totalValidationResult.Errors[newResultKey.Key] = newResultKey.Value;
                    }
                }

                foreach (var newResultKey in newResult.BusinessErrors)
                {
                    if (!totalValidationResult.BusinessErrors.ContainsKey(newResultKey.Key))
                    {
                        totalValidationResult.BusinessErrors.Add(newResultKey.Key, newResultKey.Value);
                    }
                    else if (totalValidationResult.BusinessErrors[newResultKey.Key] != null)
                    {
                        totalValidationResult.BusinessErrors[newResultKey.Key].AddRange(newResultKey.Value);
                    }
                    else
                    {
                        totalValidationResult.BusinessErrors[newResultKey.Key] = newResultKey.Value;
                    }
                }
            }
        }
    }
}
