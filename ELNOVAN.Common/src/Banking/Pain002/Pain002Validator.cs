/*
 * Classifies raw response content as a pain.002 XML status report, a Postfinance text response, or
 * neither. Recognised content is handed to the matching IResponseFormatParser for validation or
 * HTML rendering. Detection tries a full XML deserialization first, so pain.002 content is
 * deserialized once to find its format and again inside the parser.
 */
#region

using System;
using System.Linq;
using System.Threading.Tasks;
using DorsaTo.eBanking.DAL.ISO20022.Pain002;
using ELNOVAN.Common.Banking.Pain002.Parser;

#endregion

namespace ELNOVAN.Common.Banking.Pain002
{
    public static class Pain002Validator
    {
        /// <summary>
        /// True for both recognised formats, pain.002 and Postfinance.
        /// </summary>
        public static bool IsResponse(string fileContent)
        {
            return GetResponseFormat(fileContent) != ResponseFormat.Invalid;
        }

        /// <summary>
        /// Unrecognised content yields None without parsing twice, because no parser exists for
        /// Invalid.
        /// </summary>
        public static async Task<TransferJournalLogViewType> IsValidResponseAsync(string fileContent)
        {
            var parser = GetParser(GetResponseFormat(fileContent));
            return parser != null ? await parser.IsValidResponse(fileContent) : TransferJournalLogViewType.None;
        }

        public static ResponseFormat GetResponseFormat(string fileContent)
        {
            // Versuch einer Fileanalyse
            if (Pain002Parser.Load(fileContent) != null)
                return ResponseFormat.Pain002;

            // Reached only when XML deserialization failed; any content containing the
            // BEGIN_HEADER marker anywhere counts as Postfinance.
            if (fileContent.Contains("BEGIN_HEADER"))
                return ResponseFormat.Postfinance;

            return ResponseFormat.Invalid;
        }

        public static async Task<string> GetResponseAsHtmlAsync(string fileContent)
        {
            string retVal = null;

            // Null is returned both for Invalid content and when the parser's own conversion
            // yields null.
            var parser = GetParser(GetResponseFormat(fileContent));
            if (parser != null)
                retVal = await parser.ConvertToHtmlAsync(fileContent);

            return retVal;
        }

        #region Private Methods

        /// <summary>
        /// A new parser is built on every call, so Pain002Parser's ShowErrorHint flag, which is
        /// only ever set to true, starts false for each request.
        /// </summary>
        private static IResponseFormatParser GetParser(ResponseFormat responseFormat)
        {
            switch (responseFormat)
            {
                case ResponseFormat.Pain002:
                    return new Pain002Parser();
                case ResponseFormat.Postfinance:
                    return new PostfinanceParser();
                default:
                    return null;
            }
        }

        #endregion
    }
}
