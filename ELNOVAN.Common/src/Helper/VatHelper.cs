using System;

namespace ELNOVAN.Common.Helper
{
    public static class VatHelper
    {
        public static decimal CalculateVat(Mehrwertsteuer vat, decimal amount, decimal rounding = 0.05M)
        {
            // Urprodukt forces the gross formula even when Art is 2. Any other Art yields zero.
            if (vat.Art == 1 || vat.Urprodukt)
            {
                return CalculateGrossVat(amount, vat.Satz, rounding);
            }
            else if (vat.Art == 2)
            {
                return CalculateNetVat(amount, vat.Satz, rounding);
            }

            return decimal.Zero;
        }

        /// <summary>
        /// Calculate vat of the spefified amount with the tax rate passed. If the amount is a net value choose the <see cref="CalculateNetVat"/> method instead.
        /// </summary>
        /// <param name="amount">The (gross) amount where the vat should be calculated.</param>
        /// <param name="taxRate">The Tax rate (i.e 8%)</param>
        /// <returns>The calculated vat amount</returns>
        public static decimal CalculateGrossVat(decimal amount, decimal taxRate, decimal rounding)
        {
            return RoundVat(amount * taxRate / 100, rounding);
        }

        /// <summary>
        /// Calculate vat of the spefified amount with the tax rate passed. If the amount is a gross value choose the <see cref="CalculateGrossVat"/> method instead.
        /// </summary>
        /// <param name="amount">The (net) amount where the vat should be calculated.</param>
        /// <param name="taxRate">The Tax rate (i.e 8%)</param>
        /// <returns>The calculated vat amount</returns>
        public static decimal CalculateNetVat(decimal amount, decimal taxRate, decimal rounding)
        {
            // At a rate of exactly 100 the whole amount is returned, not the half that the formula
            // would give.
            if (taxRate != 100)
            {
                // Extracts the tax contained in an amount that already includes it: 108 at rate 8
                // gives 108 - 100 = 8.
                return RoundVat((amount - (amount * 100 / (taxRate + 100)) ), rounding);
            }
            else
            {
                return RoundVat(amount, rounding);
            }
        }

        /// <summary>
        /// Round the amount of vat to the specified <paramref name="rounding"/> parameter. Example: with a rounding of 0.05, 102.76 would round to 102.75
        /// </summary>
        /// <param name="amount">Amount where the vat should be rounded</param>
        /// <returns>The amount of vat rounded</returns>
        public static decimal RoundVat(decimal amount, decimal rounding)
        {
            // Rounds the magnitude half up and restores the sign, so halves go away from zero:
            // -0.025 at 0.05 becomes -0.05. A rounding of zero rounds to whole units.
            long sign = Math.Sign(amount);
            decimal newAmount = Math.Abs(amount);

            if(rounding == decimal.Zero)
            {
                var roundedAmount = (long)(newAmount + 0.5M);
                return roundedAmount * sign;
            }
            else
            {
                // 102.76 / 0.05 = 2055.2, and adding 0.5 truncates to 2055, which times 0.05 gives
                // 102.75. Quotients beyond the long range throw OverflowException.
                var roundedAmount = (long)((newAmount / rounding) + 0.5M);
                return (roundedAmount * sign) * rounding;

            }
        }
    }
}
