/*
 * Checks the string extensions and the Teilnehmer type used for Swiss payment numbers. The areas
 * are IBAN validation and breakdown, ESR modulo-10 check digits, ISO 11649 creditor references,
 * reference grouping and the Swiss bank working-day calendar. Each test passes a literal to the
 * code under test and compares the result, so the tests share no state.
 */
using System;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Extensions;
using Xunit;

namespace ELNOVAN.Common.Tests
{
    public class BankNumberTests
    {
        /// <summary>
        /// The first case shows that spaces are accepted. The second case differs from it only in
        /// its last digit, so its check digits fail. "XX" is an unknown country, and "CH93" is too
        /// short to be an IBAN.
        /// </summary>
        [Theory]
        [InlineData("CH93 0076 2011 6238 5295 7", true)]
        [InlineData("CH9300762011623852958", false)]
        [InlineData("DE89370400440532013000", true)]
        [InlineData("XX89370400440532013000", false)]
        [InlineData("CH93", false)]
        public void Iban_check_digits_and_country(string iban, bool expected)
        {
            Assert.Equal(expected, iban.IsIBAN());
        }

        /// <summary>
        /// The bank code comes back without leading zeros, so 00762 gives 762. The German case
        /// yields its eight-digit code. The institution number 31999 marks a QR-IBAN and 762 does
        /// not.
        /// </summary>
        [Theory]
        [InlineData("CH9300762011623852957", 762, false)]
        [InlineData("CH4431999123000889012", 31999, true)]
        [InlineData("DE89370400440532013000", 37040044, false)]
        public void Iban_bank_code_and_qr_iban(string iban, int bankCode, bool isQrIban)
        {
            Assert.Equal(bankCode, iban.GetBankleitzahl());
            Assert.Equal(isQrIban, iban.IsEsrIBAN());
            // Formatting and then unformatting must give back the input unchanged.
            Assert.Equal(iban, iban.GetIBANformatiert().GetIBANunformatiert());
        }

        [Fact]
        public void Iban_is_built_from_clearing_and_account_number()
        {
            // Clearing 762 with account 011623852957 must produce the same IBAN used in the tests
            // above, including its computed check digits 93.
            Assert.Equal("CH9300762011623852957", "011623852957".ConvertToIban(762));
        }

        /// <summary>
        /// The last case is the first with spaces added and gives the same digit, so spaces are
        /// ignored. The first number's digit 7 is also the final digit of the reference grouped
        /// below.
        /// </summary>
        [Theory]
        [InlineData("21000000000313947143000901", "7")]
        [InlineData("01000162", "8")]
        [InlineData("1234", "7")]
        [InlineData("21 00000 00003 13947 14300 0901", "7")]
        public void Esr_modulo10_check_digit(string number, string checkDigit)
        {
            Assert.Equal(checkDigit, number.GetModulo10());
        }

        /// <summary>
        /// RF19 with the RF18 body fails on its check digits, and a bare "RF18" has no body to
        /// check.
        /// </summary>
        [Theory]
        [InlineData("RF18 5390 0754 7034", true)]
        [InlineData("RF19539007547034", false)]
        [InlineData("RF18", false)]
        [InlineData("RF09 5390 0754 7034 1234 5678 9", true)]
        public void Creditor_reference_iso11649(string reference, bool expected)
        {
            Assert.Equal(expected, reference.IsCreditorReference());
        }

        [Fact]
        public void Reference_number_is_grouped_in_fives()
        {
            // The 27 digits are grouped in fives from the right, which leaves two digits at the
            // front.
            Assert.Equal("21 00000 00003 13947 14300 09017", "210000000003139471430009017".GetReferenznummerFormated());
        }

        /// <summary>
        /// With Easter Sunday 2024 on 31 March, the movable holidays fall on 29 March, 1 April, 9
        /// May and 20 May. 22 April 2025 follows Easter Monday 21 April and is a working day again.
        /// </summary>
        [Theory]
        [InlineData("2024-03-28", true)]   // Thursday before Easter
        [InlineData("2024-03-29", false)]  // Good Friday
        [InlineData("2024-04-01", false)]  // Easter Monday
        [InlineData("2024-05-09", false)]  // Ascension
        [InlineData("2024-05-20", false)]  // Whit Monday
        [InlineData("2024-08-01", false)]  // National day
        [InlineData("2024-08-03", false)]  // Saturday
        [InlineData("2025-04-22", true)]   // Tuesday after Easter 2025
        public void Swiss_bank_working_days(string date, bool expected)
        {
            Assert.Equal(expected, DateTime.Parse(date).IsBankwerktag());
        }

        [Fact]
        public void Next_bank_working_day_skips_easter()
        {
            // From Thursday 28 March the search passes Good Friday, the weekend and Easter Monday.
            // The result has no time of day, so the 15:00 is dropped.
            Assert.Equal(new DateTime(2024, 4, 2), new DateTime(2024, 3, 28, 15, 0, 0).GetNextBankwerktag());
        }

        /// <summary>
        /// The middle part is padded to six digits in the unformatted form, so 162 becomes 000162.
        /// A wrong check digit sets Fehlerhaft but the number is still formatted. A five-digit
        /// number is kept as it is.
        /// </summary>
        [Theory]
        [InlineData("01-162-8", false, "01-162-8", "010001628")]
        [InlineData("010001628", false, "01-162-8", "010001628")]
        [InlineData("01-162-9", true, "01-162-9", "010001629")]
        [InlineData("12347", false, "12347", "12347")]
        public void Participant_numbers(string number, bool faulty, string formatted, string unformatted)
        {
            var teilnehmer = new Teilnehmer(number);

            Assert.Equal(faulty, teilnehmer.Fehlerhaft);
            Assert.Equal(formatted, teilnehmer.TeilnehmernummerFormatiert);
            Assert.Equal(unformatted, teilnehmer.TeilnehmernummerUnformatiert);
        }

        [Fact]
        public void Participant_number_with_a_code_from_10_is_a_red_slip()
        {
            // The check digit is computed with GetModulo10, so the red-slip number is valid and
            // only its leading 10 decides the slip colour.
            Assert.True(new Teilnehmer("10-162-" + "10000162".GetModulo10()).IsRoterEZ);
            Assert.True(new Teilnehmer("12347").IsOrangerEZ);
        }
    }
}
