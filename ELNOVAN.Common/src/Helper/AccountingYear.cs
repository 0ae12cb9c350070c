/*
 * Works out the start and end of the accounting year for a given calendar year, from the first
 * accounting year's start date and its length in months. The first year may run from 1 to 23
 * months. Every later year is 12 months ending on the same day and month as the first one, so both
 * methods derive the first year's end and shift it by whole years.
 */
using System;

namespace ELNOVAN.Common.Helper
{
    public class AccountingYear
    {
        /// <summary>
        /// Ermittelt aufgrund des aktuellen Jahres (<paramref name="currentYear"/>)
        /// das Rechnungsjahr.
        /// </summary>
        /// <param name="currentYear">Aktuelles Jahr.</param>
        /// <param name="AccountingYearStart">Start des ersten Rechnungsjahres.</param>
        /// <param name="durationMonthsFirstFinancialYear">Eingegebene Anzahl Monate.</param>
        /// <returns>Das Rechnungsjahr</returns>
        public static DateTime GetCurrentAccountingDateStart(int currentYear, DateTime AccountingYearStart, int durationMonthsFirstFinancialYear)
        {
            // A length below 1 or above 23 falls back to 12 months.
            var numberMonths = (durationMonthsFirstFinancialYear < 1 || durationMonthsFirstFinancialYear > 23) ? 12 : durationMonthsFirstFinancialYear;

            var firstDateFinancialYear = AccountingYearStart.AddMonths(numberMonths).AddDays(-1);

            // Any current year up to the year in which the first accounting year ends returns the
            // first year's own start, including years before it.
            if (currentYear <= firstDateFinancialYear.Year)
            {
                return AccountingYearStart;
            }
            
            var diffYears = (currentYear - firstDateFinancialYear.Year);

            // Example: a start of 2020-07-01 with 18 months gives a first end of 2021-12-31. For
            // 2023 that end shifts to 2023-12-31, goes back 12 months and then forward one day,
            // giving 2023-01-01.
            var correctStartDate = firstDateFinancialYear.AddYears(diffYears).AddMonths(-12).AddDays(1);

            return correctStartDate;
        }

        public static DateTime GetCurrentAccountingDateEnd(int currentYear, DateTime AccountingYearStart, int durationMonthsFirstFinancialYear)
        {
            var numberMonths = (durationMonthsFirstFinancialYear < 1 || durationMonthsFirstFinancialYear > 23) ? 12 : durationMonthsFirstFinancialYear;

            var firstDateFinancialYear = AccountingYearStart.AddMonths(numberMonths).AddSeconds(-1);

            if (currentYear <= firstDateFinancialYear.Year)
            {
                return firstDateFinancialYear;
            }

            var diffYears = (currentYear - firstDateFinancialYear.Year);

            var correctEndDate = firstDateFinancialYear.AddYears(diffYears);
            // For later years the time is forced to 23:59:59, so it no longer depends on the time
            // part of AccountingYearStart.
            correctEndDate = new DateTime(correctEndDate.Year, correctEndDate.Month, correctEndDate.Day, 23, 59, 59);

            return correctEndDate;
        }
    }
}
