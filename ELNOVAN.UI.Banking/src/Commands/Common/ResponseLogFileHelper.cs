namespace ELNOVAN.UI.Banking.Commands.Common
{
    using System;
    using System.Threading.Tasks;

    using ELNOVAN.Common.Banking;
    using ELNOVAN.Common.Banking.Pain002;
    using ELNOVAN.UI.Banking.ViewModels.TransferJournal;

    /// <summary>
    /// Fills the transfer journal log view from a stack's bank response log.
    /// </summary>
    public static class ResponseLogFileHelper
    {
        public static async Task PrepareLogAsync(TransferJournalLogViewModel viewModel, StapelLogFile stapelLogFile, Hausbank hausbank)
        {
            viewModel.LogFileContent = string.Empty;
            viewModel.HtmlContent = string.Empty;

            // A missing log is treated as success and shown as no response.
            if (stapelLogFile == null)
            {
                // Datei konnte nicht geladen werden, annehmen dass alles ok ist
                viewModel.IsSuccess = true;
                viewModel.LogViewType = TransferJournalLogViewType.KeineAntwort;
            }
            else
            {
                // The response bytes are decoded as UTF-8 before validation and HTML rendering.
                string content = System.Text.Encoding.UTF8.GetString(stapelLogFile.FileContents);
                viewModel.LogFileContent = content;
                viewModel.HtmlContent = await Pain002Validator.GetResponseAsHtmlAsync(content);
                viewModel.LogViewType = await Pain002Validator.IsValidResponseAsync(content);

                // An accepted pain.002 or an error-free consolidated protocol counts as success;
                // every other view type is a failure.
                viewModel.IsSuccess = viewModel.LogViewType == TransferJournalLogViewType.Konsolidiert || viewModel.LogViewType == TransferJournalLogViewType.ValidOrders;
            }

            // Standard use case only one stapel (trsff, zahlungsountroll) and one log
            viewModel.IsHeaderSelected = true;
            viewModel.Hausbank = hausbank;
            // With a null home bank this yields a string of just the separators.
            viewModel.HausbankAddress = hausbank?.BankInstitut + ", " + hausbank?.BankPLZ + " " + hausbank?.BankOrt;
        }
    }
}
