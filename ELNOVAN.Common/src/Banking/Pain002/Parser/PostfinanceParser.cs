/*
 * Turns a PostFinance response file into an HTML status table and classifies the file as
 * consolidated or not. Both methods split the content into non-empty lines and look for three-line
 * blocks: a BEGIN marker, one value line, and the matching END marker exactly two lines later.
 * ConvertToHtmlAsync renders every error-number, data and error-message block as a green or red
 * table row and HTML-encodes the values taken from the file. IsValidResponse looks only at the
 * first complete error-number block.
 */
using System.Text;
using System.Threading.Tasks;
using ELNOVAN.Common.Localization;

namespace ELNOVAN.Common.Banking.Pain002.Parser
{
    /// <summary>
    /// Parsing for posfinance specific payment order response files.
    /// </summary>
    class PostfinanceParser : IResponseFormatParser
    {
        /// <summary>
        /// Awaits nothing, so the HTML is built synchronously in a single pass before the task is
        /// returned.
        /// </summary>
        public async Task<string> ConvertToHtmlAsync(string fileContent)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<html>");
            sb.AppendLine("<head>");
            sb.AppendLine("<style type=\"text/css\">");
            sb.AppendLine("body, p, tr {font-family:Arial; font-size:0.95em; font-weight:normal}");
            sb.AppendLine("html, body { height: 100 %; }");
            sb.AppendLine("html { display: table; width: 100 %; }");
            sb.AppendLine("body { display: table - cell; text - align:center; vertical - align:middle; }");
            sb.AppendLine("</style>");
            sb.AppendLine("</head>");
            sb.AppendLine("<body>");
            sb.AppendLine("<table style=\"margin: 50px auto;\">");

            // Splits on '\r' and '\n', so CRLF and LF input give the same lines.
            string[] lines = fileContent.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                // The i + 2 bound keeps the lookahead inside the array, and a block whose END
                // marker is missing or not exactly two lines on is skipped. Example:
                // BEGIN_ERROR_NUMB, 0, END_ERROR_NUMB starting at i = 0 gives one green row.
                if (i + 2 < lines.Length && line == "BEGIN_ERROR_NUMB" && lines[i + 2] == "END_ERROR_NUMB")
                {
                    string errorNr = lines[i + 1];
                    // Only the exact string "0" counts as success; "00" or "0 " with a trailing
                    // space falls through to the red row.
                    if (errorNr == "0")
                    {
                        sb.AppendLine("<tr style=\"background-color:lightgreen;\">");
                        sb.AppendLine($"<td>{BankingLocalization.ErrorCode}</td><td>{BankingLocalization.Postfinance0}</td>");
                    }
                    else
                    {
                        sb.AppendLine("<tr style=\"background-color:red;\">");
                        // The error number is HTML-encoded before it is formatted into the
                        // localized text, so markup in the file cannot change the page.
                        sb.AppendLine($"<td>{BankingLocalization.ErrorCode}</td><td>{string.Format(BankingLocalization.PostfinanceOther, System.Net.WebUtility.HtmlEncode(errorNr))}</td>");
                    }

                    sb.AppendLine("</tr>");
                }

                // Each block type is checked separately, so a file holding data and error blocks
                // gets one row per block, in file order.
                if (i + 2 < lines.Length && line == "BEGIN_DATA" && lines[i + 2] == "END_DATA")
                {
                    string containted = lines[i + 1];
                    sb.AppendLine("<tr style=\"background-color:lightgreen;\">");
                    sb.AppendLine($"<td>{BankingLocalization.PostfinanceOkMessage}</td><td>{System.Net.WebUtility.HtmlEncode(containted)}</td>");
                    sb.AppendLine("</tr>");
                }

                if (i + 2 < lines.Length && line == "BEGIN_ERROR_MSG" && lines[i + 2] == "END_ERROR_MSG")
                {
                    string errMsg = lines[i + 1];
                    sb.AppendLine("<tr style=\"background-color:red;\">");
                    sb.AppendLine($"<td>{BankingLocalization.PostfinanceErrorMessage}</td><td>{System.Net.WebUtility.HtmlEncode(errMsg)}</td>");
                    sb.AppendLine("</tr>");
                }
            }

            sb.AppendLine("</table>");
            sb.AppendLine("</body>");
            sb.AppendLine("</html>");

            return sb.ToString();
        }

        /// <summary>
        /// Konsolidiert only if the first complete error-number block holds "0"; later blocks are
        /// never examined.
        /// </summary>
        public async Task<TransferJournalLogViewType> IsValidResponse(string fileContent)
        {
            // Null or empty content counts as invalid before Split is ever reached.
            if (string.IsNullOrEmpty(fileContent))
            {
                return TransferJournalLogViewType.NotValidProcessingErrorsAndOrders;
            }

            // Splits the same way as ConvertToHtmlAsync, so both methods see identical lines.
            string[] lines = await Task.Run(() => fileContent.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i];
                if (i + 2 < lines.Length && line == "BEGIN_ERROR_NUMB" && lines[i + 2] == "END_ERROR_NUMB")
                {
                    string errorNr = lines[i + 1];
                    if (errorNr == "0")
                    {
                        return TransferJournalLogViewType.Konsolidiert;
                    }

                    return TransferJournalLogViewType.NotValidProcessingErrorsAndOrders;
                }
            }

            // Reached when there is no complete error-number block, for example when the content
            // holds only line breaks.
            return TransferJournalLogViewType.NotValidProcessingErrorsAndOrders;
        }
    }
}
