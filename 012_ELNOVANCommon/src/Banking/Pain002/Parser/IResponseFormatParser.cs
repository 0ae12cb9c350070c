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
        /// Tells whether the content is a response this parser can read.
        /// </summary>
        Task<bool> IsValidResponse(string fileContent);
    }
}
