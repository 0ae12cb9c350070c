using System.Threading.Tasks;

namespace ELNOVAN.Common.Banking.Pain002.Parser
{
    /// <summary>
    /// Parser for one bank response format.
    /// </summary>
    internal interface IResponseFormatParser
    {
        Task<string> ConvertToHtmlAsync(string fileContent);

        /// <summary>
        /// Judges the response: which of its orders the bank accepted.
        /// </summary>
        Task<TransferJournalLogViewType> IsValidResponse(string fileContent);
    }
}
