/*
 * Feeds literal MT940 and camt.053 texts to their parsers and checks what comes back. For MT940
 * that is transaction stacks with balances and transactions; for camt.053 it is statements with
 * entries. The tests also cover the camt.053 pre-check that classifies input before parsing. Two
 * MT940 tests pin down how the year of a four-digit booking date is chosen when it crosses a year
 * boundary from the valuta date.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ELNOVAN.Common.Banking;
using ELNOVAN.Common.Banking.Camt053;
using ELNOVAN.Common.Banking.Common;
using ELNOVAN.Common.Banking.Mt940;
using Xunit;

namespace ELNOVAN.Common.Tests
{
    public class BankStatementTests
    {
        /// <summary>
        /// The opening balance is 1000.00 credit, then a credit of 250.50 and a debit of 100.00
        /// follow. That gives the closing 1150.50, since 1000 + 250.50 − 100 = 1150.50. Only the
        /// first :61: line carries a four-digit booking date (0102) after its valuta date.
        /// </summary>
        private const string Mt940 =
            "{1:F01POFICHBEAXXX}{2:O940}{4:\r\n" +
            ":20:STARTUMS\r\n" +
            ":25:CH9300762011623852957\r\n" +
            ":28C:00007/001\r\n" +
            ":60F:C240101CHF1000,00\r\n" +
            ":61:2401020102C250,50NTRFNONREF\r\n" +
            ":86:Gutschrift Muster AG\r\n" +
            ":61:240103D100,00NTRFNONREF\r\n" +
            ":86:Belastung\r\n" +
            ":62F:C240103CHF1150,50\r\n" +
            "-}";

        [Fact]
        public void Mt940_parses_stack_balances_and_transactions()
        {
            var result = Mt940Parser.Parse(Mt940);

            Assert.Empty(result.FailedEntries);
            var stack = Assert.Single(result.TransactionStacks);
            Assert.Equal("CH9300762011623852957", stack.AccountDescription);
            // Only the part of :28C: before the slash is kept as the statement number.
            Assert.Equal("00007", stack.AccountStatementNr);
            Assert.Equal(1000.00m, stack.CarryForward);
            Assert.Equal(1150.50m, stack.NewBalance);

            var transactions = stack.Transactions.Cast<Mt940Transaction>().ToList();
            Assert.Equal(2, transactions.Count);
            Assert.Equal(AccountStatementType.Credit, transactions[0].AccountStatementType);
            Assert.Equal(250.50m, transactions[0].AccountStatementAmount);
            // The booking date 0102 takes its year from the valuta date 240102.
            Assert.Equal(new DateTime(2024, 1, 2), transactions[0].TransactionDate);
            Assert.Equal(AccountStatementType.Debit, transactions[1].AccountStatementType);
            Assert.Equal(100.00m, transactions[1].AccountStatementAmount);
            // The second :61: line has no booking date, so its valuta date is checked.
            Assert.Equal(new DateTime(2024, 1, 3), transactions[1].ValutaDate);
        }

        [Fact]
        public void Mt940_booking_date_in_january_after_december_valuta_is_next_year()
        {
            // Valuta 30 December 2023 with booking date 0102: taking the valuta year would give 2
            // January 2023, so the parser must move to 2024.
            var result = Mt940Parser.Parse(":20:X\r\n:25:CH93\r\n:61:2312300102C10,00NTRF\r\n:62F:C240102CHF10,00");

            var transaction = (Mt940Transaction)result.TransactionStacks.Single().Transactions.Single();
            Assert.Equal(new DateTime(2024, 1, 2), transaction.TransactionDate);
        }

        [Fact]
        public void Mt940_booking_date_in_december_before_january_valuta_is_previous_year()
        {
            // The reverse case: valuta 2 January 2024 with booking date 1231 belongs to 31
            // December 2023.
            var result = Mt940Parser.Parse(":20:X\r\n:25:CH93\r\n:61:2401021231C10,00NTRF\r\n:62F:C240102CHF10,00");

            var transaction = (Mt940Transaction)result.TransactionStacks.Single().Transactions.Single();
            Assert.Equal(new DateTime(2023, 12, 31), transaction.TransactionDate);
        }

        [Fact]
        public void Mt940_statements_without_movements_have_no_transactions()
        {
            // Each statement starts with :20: and has no :61: line, so two empty stacks are
            // expected rather than one merged stack.
            var result = Mt940Parser.Parse(":20:X\r\n:25:CH93\r\n:60F:C240101CHF10,00\r\n:62F:C240101CHF10,00\r\n" +
                                           ":20:Y\r\n:25:CH93\r\n:60F:C240102CHF10,00\r\n:62F:C240102CHF10,00");

            Assert.Equal(2, result.TransactionStacks.Count);
            Assert.All(result.TransactionStacks, s => Assert.Empty(s.Transactions));
        }

        /// <summary>
        /// {0} is filled by string.Format with zero or more Ntry elements inside the single
        /// statement.
        /// </summary>
        private const string Camt053Template =
            "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
            "<Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:camt.053.001.04\"><BkToCstmrStmt>" +
            "<GrpHdr><MsgId>M1</MsgId><CreDtTm>2024-01-03T10:00:00</CreDtTm></GrpHdr>" +
            "<Stmt><Id>S1</Id><Acct><Id><IBAN>CH9300762011623852957</IBAN></Id></Acct>{0}</Stmt>" +
            "</BkToCstmrStmt></Document>";

        /// <summary>
        /// One booked credit entry whose booking and valuta dates are the same day.
        /// </summary>
        private const string Camt053Entry =
            "<Ntry><Amt Ccy=\"CHF\">250.50</Amt><CdtDbtInd>CRDT</CdtDbtInd><Sts>BOOK</Sts>" +
            "<BookgDt><Dt>2024-01-02</Dt></BookgDt><ValDt><Dt>2024-01-02</Dt></ValDt>" +
            "<AddtlNtryInf>Gutschrift Muster AG</AddtlNtryInf></Ntry>";

        [Fact]
        public async Task Camt053_statement_gives_account_and_entries()
        {
            var text = string.Format(Camt053Template, Camt053Entry);

            // The pre-check must report Ok before Parse is trusted to yield the statement.
            Assert.Equal(Camt053ParseResult.Ok, await Camt053Parser.CheckParseAsync(text));
            var statement = Assert.Single(Camt053Parser.Parse(text));
            Assert.Equal("CH9300762011623852957", statement.IbanAccountOwner);
            var entry = Assert.Single(statement.Entries);
            Assert.Equal(250.50m, entry.Amount);
            Assert.Equal(CreditDebitCode.CRDT, entry.CreditDebit);
            Assert.Equal(new DateTime(2024, 1, 2), entry.BookingDate);
        }

        /// <summary>
        /// The first case is XML with a pain.002 namespace, and the second is MT940 text that is
        /// not XML. Null stands for the template with no entries, because an attribute argument
        /// must be a constant and cannot hold the string.Format result.
        /// </summary>
        [Theory]
        [InlineData("<Document xmlns=\"urn:iso:std:iso:20022:tech:xsd:pain.002.001.03\"><CstmrPmtStsRpt/></Document>", Camt053ParseResult.NotCamt053)]
        [InlineData(":20:STARTUMS", Camt053ParseResult.NotCamt053)]
        [InlineData(null, Camt053ParseResult.NoEntries)]
        public async Task Camt053_check_tells_wrong_format_and_empty_statement(string text, Camt053ParseResult expected)
        {
            Assert.Equal(expected, await Camt053Parser.CheckParseAsync(text ?? string.Format(Camt053Template, string.Empty)));
        }
    }
}
