/*
 * Serializes DTA records of type 836 (payment) and 890 (total) and compares each 128-character
 * fixed-width line field by field. Write captures a record's output and splits it into lines.
 */
using System;
using System.Collections;
using System.IO;
using ELNOVAN.DAL.Banking.DTA;
using Xunit;

namespace ELNOVAN.DAL.Tests
{
    public class DtaRecordTests
    {
        /// <summary>
        /// The output must end with CRLF. Only that final separator is cut off before splitting, so
        /// a missing terminator or an extra blank line makes the test fail.
        /// </summary>
        private static string[] Write(Action<TextWriter> serialize)
        {
            var writer = new StringWriter { NewLine = "\r\n" };
            serialize(writer);
            string text = writer.ToString();
            Assert.EndsWith("\r\n", text);
            return text.Substring(0, text.Length - 2).Split(new[] { "\r\n" }, StringSplitOptions.None);
        }

        [Fact]
        public void Payment_836_is_written_as_five_fixed_width_lines()
        {
            // The second Auftraggeber line is longer than 35 characters, to show that it is
            // truncated.
            var payment = new DTATransaction836
            {
                Erstellungsdatum = new DateTime(2024, 3, 5),
                GewünschterVerarbeitungstag = new DateTime(2024, 3, 8),
                BankclearingNrDesAuftraggebers = "700",
                AbsenderIdentifikation = "ABC12",
                Sequenznummer = 1,
                Transaktionsart = 836,
                Zahlungsart = 1,
                ZuBelastendesKonto = "CH9300762011623852957",
                VergütungsWährungscode = "CHF",
                VergütungsBetrag = 1234.5m,
                Auftraggeber = new ArrayList { "Hof Muster", "Dorfstrasse 1 mit einem sehr langen Zusatz" },
                IdentifikationBankadresse = "D",
                InstitutDesBegünstigten = new ArrayList { "Bank X", "Zürich" },
                IBANdesBegünstigten = "CH4431999123000889012",
                Begünstigter = new ArrayList { "Landi" },
                IdentifikationVerwendungszweck = "U",
                Zahlungsgrund = new ArrayList { "Rechnung 4711" },
            };

            string[] lines = Write(payment.Serialize);

            Assert.Equal(5, lines.Length);
            Assert.All(lines, line => Assert.Equal(128, line.Length));
            // Header: no processing date for TA 836 (it follows the account), sender's clearing number padded to 7.
            Assert.Equal(
                "01" + "000000" + new string(' ', 12) + "00000" + "240305" + "700    " + "ABC12" + "00001" + "836" + "1" + "0"
                + "ABC12" + "00000000001" + "CH9300762011623852957   " + "240308" + "CHF" + "1234,5         " + new string(' ', 11),
                lines[0]);
            // Each address line is 35 characters wide, so the second line is cut after "langen".
            // The unused third line and a 9-character reserve give 2 + 12 + 35 × 3 + 9 = 128.
            Assert.Equal("02" + new string(' ', 12) + "Hof Muster".PadRight(35) + "Dorfstrasse 1 mit einem sehr langen" + new string(' ', 35 + 9), lines[1]);
            // 3 + 35 + 35 + 34 + 21 = 128.
            Assert.Equal("03D" + "Bank X".PadRight(35) + "Zürich".PadRight(35) + "CH4431999123000889012".PadRight(34) + new string(' ', 21), lines[2]);
            Assert.Equal("04" + "Landi".PadRight(105) + new string(' ', 21), lines[3]);
            Assert.Equal("05U" + "Rechnung 4711".PadRight(105) + "0" + new string(' ', 19), lines[4]);
        }

        [Fact]
        public void Total_890_closes_the_file_with_the_sum_and_no_clearing_number()
        {
            // The total keeps all three decimals, unlike the 836 amount, which is rounded to two.
            var total = new DTATransaction890
            {
                Erstellungsdatum = new DateTime(2024, 3, 5),
                AbsenderIdentifikation = "ABC12",
                Sequenznummer = 2,
                Transaktionsart = 890,
                Totalbetrag = 1234.567m,
            };

            string[] lines = Write(total.Serialize);

            // The clearing-number field is seven blanks.
            Assert.Equal(
                "01" + "000000" + new string(' ', 12) + "00000" + "240305" + new string(' ', 7) + "ABC12" + "00002" + "890" + "0" + "0"
                + "1234,567".PadRight(16) + new string(' ', 59),
                Assert.Single(lines));
        }

        [Theory]
        [InlineData("0", "0,0")]
        [InlineData("0.05", "0,05")]
        [InlineData("1234.567", "1234,57")]
        public void Amount_836_has_a_decimal_comma_and_at_most_two_decimals(string amount, string expected)
        {
            // Parsing with the invariant culture keeps the test data independent of the machine's
            // culture.
            var payment = new DTATransaction836 { Erstellungsdatum = DateTime.Today, VergütungsBetrag = decimal.Parse(amount, System.Globalization.CultureInfo.InvariantCulture) };

            string line = Write(payment.Serialize)[0];

            // The header fields before the amount add up to 102 characters, so the 15-character
            // amount field starts at index 102.
            Assert.Equal(expected.PadRight(15), line.Substring(102, 15));
        }
    }
}
