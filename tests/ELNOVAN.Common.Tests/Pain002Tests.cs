/*
 * Checks how payment status responses are recognised, judged and turned into HTML. The input is
 * either a pain.002 XML document built by the helper or a plain-text protocol of BEGIN_/END_
 * blocks. The same content string goes to IsResponse and GetResponseFormat for recognition, to
 * IsValidResponseAsync for the verdict and to GetResponseAsHtmlAsync for the report. The tests
 * share no state, and each builds its input inline.
 */
using System.Threading.Tasks;
using ELNOVAN.Common.Banking.Pain002;
using Xunit;

namespace ELNOVAN.Common.Tests
{
    public class Pain002Tests
    {
        /// <summary>
        /// Builds a minimal status report for original message PAIN001-7. A null group status or
        /// null reason leaves its element out entirely, which is how the fallback paths are
        /// reached. Each payment status adds one payment block with id P, and an empty array adds
        /// none.
        /// </summary>
        private static string Pain002(string groupStatus, string reason, params string[] paymentStatuses)
        {
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                   "<Document xmlns=\"http://www.six-interbank-clearing.com/de/pain.002.001.03.ch.02.xsd\"><CstmrPmtStsRpt>" +
                   "<GrpHdr><MsgId>MSG-1</MsgId><CreDtTm>2024-01-03T10:00:00</CreDtTm><InitgPty><Nm>Testbank</Nm></InitgPty></GrpHdr>" +
                   "<OrgnlGrpInfAndSts><OrgnlMsgId>PAIN001-7</OrgnlMsgId><OrgnlMsgNmId>pain.001.001.03.ch.02</OrgnlMsgNmId>" +
                   (groupStatus == null ? string.Empty : "<GrpSts>" + groupStatus + "</GrpSts>") +
                   (reason == null ? string.Empty : "<StsRsnInf><Rsn><Cd>" + reason + "</Cd></Rsn></StsRsnInf>") +
                   "</OrgnlGrpInfAndSts>" +
                   string.Concat(System.Array.ConvertAll(paymentStatuses, p => "<OrgnlPmtInfAndSts><OrgnlPmtInfId>P</OrgnlPmtInfId><PmtInfSts>" + p + "</PmtInfSts></OrgnlPmtInfAndSts>")) +
                   "</CstmrPmtStsRpt></Document>";
        }

        [Fact]
        public async Task Pain002_rejection_becomes_html_with_the_reason_text()
        {
            // A group rejection with a reason code. The HTML must name the original message and
            // print the code followed by its text, and it must not fall back to the unknown-code
            // wording.
            var content = Pain002("RJCT", "AC01");

            Assert.True(Pain002Validator.IsResponse(content));
            Assert.Equal(ResponseFormat.Pain002, Pain002Validator.GetResponseFormat(content));
            var html = await Pain002Validator.GetResponseAsHtmlAsync(content);
            Assert.Contains("PAIN001-7", html);
            Assert.Contains("AC01: ", html);
            Assert.DoesNotContain("Unknown return code", html);
            // The report marks the rejection with this exact inline style, so changing the colour
            // breaks this assertion.
            Assert.Contains("background-color: #FFB2B2", html);
        }

        [Theory]
        [InlineData(false, "")]
        [InlineData(true, "<TxSts>RJCT</TxSts><StsRsnInf><AddtlInf>Konto saldiert</AddtlInf></StsRsnInf><OrgnlTxRef><CdtrAcct><Id><IBAN>CH9300762011623852957</IBAN></Id></CdtrAcct></OrgnlTxRef>")]
        [InlineData(true, "<TxSts>RJCT</TxSts>")]
        [InlineData(true, "<TxSts>RJCT</TxSts><OrgnlTxRef><RmtInf><Ustrd>Rechnung 42</Ustrd></RmtInf></OrgnlTxRef>")]
        [InlineData(true, "<TxSts>RJCT</TxSts><OrgnlTxRef><RmtInf><Strd><AddtlRmtInf>Rechnung 42</AddtlRmtInf></Strd></RmtInf></OrgnlTxRef>")]
        public async Task Pain002_without_optional_parts_still_becomes_html(bool withInitiatingParty, string transaction)
        {
            // The one payment block gets a transaction block right after its status. The cases
            // add, in turn, nothing, a reason with a creditor account, a status only, and then
            // unstructured or structured remittance text, so the absence of each optional part is
            // covered.
            var content = Pain002("PART", null, "PART").Replace("</PmtInfSts>", "</PmtInfSts><TxInfAndSts><OrgnlEndToEndId>E2E-1</OrgnlEndToEndId>" + transaction + "</TxInfAndSts>");
            // The first case also drops the initiating party from the header.
            if (!withInitiatingParty)
                content = content.Replace("<InitgPty><Nm>Testbank</Nm></InitgPty>", string.Empty);

            var html = await Pain002Validator.GetResponseAsHtmlAsync(content);
            Assert.Contains("MSG-1", html);
            Assert.Contains("E2E-1", html);
        }

        [Theory]
        [InlineData("ACCP", TransferJournalLogViewType.ValidOrders)]
        [InlineData("ACTC", TransferJournalLogViewType.ValidOrders)]
        [InlineData("PART", TransferJournalLogViewType.PartiallyValidProcessingErrorsAndOrders)]
        [InlineData("RJCT", TransferJournalLogViewType.NotValidProcessingErrorsAndOrders)]
        [InlineData("PDNG", TransferJournalLogViewType.None)]
        public async Task Pain002_verdict_follows_the_group_status(string groupStatus, TransferJournalLogViewType expected)
        {
            // No payment blocks here, so the group status alone decides: ACCP and ACTC are valid,
            // PART is partial, RJCT is not valid, and PDNG gives None.
            Assert.Equal(expected, await Pain002Validator.IsValidResponseAsync(Pain002(groupStatus, null)));
        }

        [Theory]
        [InlineData(new[] { "RJCT" }, TransferJournalLogViewType.NotValidProcessingErrorsAndOrders)]
        [InlineData(new[] { "ACCP", "RJCT" }, TransferJournalLogViewType.PartiallyValidProcessingErrorsAndOrders)]
        [InlineData(new[] { "ACCP" }, TransferJournalLogViewType.ValidOrders)]
        [InlineData(new string[0], TransferJournalLogViewType.None)]
        public async Task Pain002_without_group_status_is_judged_by_its_payment_blocks(string[] paymentStatuses, TransferJournalLogViewType expected)
        {
            // With the group status left out, the payment blocks decide. All rejected is not
            // valid, a mix is partial, all accepted is valid, and no blocks at all gives None.
            Assert.Equal(expected, await Pain002Validator.IsValidResponseAsync(Pain002(null, null, paymentStatuses)));
        }

        [Theory]
        [InlineData("0", TransferJournalLogViewType.Konsolidiert)]
        [InlineData("17", TransferJournalLogViewType.NotValidProcessingErrorsAndOrders)]
        public async Task Postfinance_protocol_verdict_follows_the_error_number(string errorNumber, TransferJournalLogViewType expected)
        {
            // Error number 0 counts as Konsolidiert, and the other number tried here, 17, counts
            // as not valid.
            var content = "BEGIN_HEADER\nPOSTFINANCE\nEND_HEADER\nBEGIN_ERROR_NUMB\n" + errorNumber + "\nEND_ERROR_NUMB\n";

            Assert.Equal(ResponseFormat.Postfinance, Pain002Validator.GetResponseFormat(content));
            Assert.Equal(expected, await Pain002Validator.IsValidResponseAsync(content));
        }

        [Fact]
        public async Task Postfinance_protocol_with_crlf_line_ends_is_read_like_lf()
        {
            // The same protocol with CRLF line ends must still yield error number 0.
            var content = "BEGIN_HEADER\r\nPOSTFINANCE\r\nEND_HEADER\r\nBEGIN_ERROR_NUMB\r\n0\r\nEND_ERROR_NUMB\r\n";

            Assert.Equal(TransferJournalLogViewType.Konsolidiert, await Pain002Validator.IsValidResponseAsync(content));
        }

        [Fact]
        public async Task Unknown_content_is_no_response()
        {
            // Content of neither format is not a response, gets the verdict None, and yields no
            // HTML at all rather than an empty page.
            Assert.False(Pain002Validator.IsResponse("hello"));
            Assert.Equal(TransferJournalLogViewType.None, await Pain002Validator.IsValidResponseAsync("hello"));
            Assert.Null(await Pain002Validator.GetResponseAsHtmlAsync("hello"));
        }
    }
}
