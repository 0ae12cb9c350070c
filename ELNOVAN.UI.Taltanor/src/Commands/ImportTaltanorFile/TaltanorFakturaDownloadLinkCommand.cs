/*
 * Opens the invoice download link taken from the localized resources with the system's default
 * handler. The background work is empty, so everything happens in ExecuteAsyncCompleted, and the
 * command is always enabled.
 */
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Taltanor.Localization;
using ELNOVAN.UI.Taltanor.ViewModels.ImportTaltanorFile;
using System.ComponentModel;
using System.Diagnostics;

namespace ELNOVAN.UI.Taltanor.Commands.ImportTaltanorFile
{
    public class TaltanorFakturaDownloadLinkCommand : BaseBackgroundWorkerCommand
    {
        private ImportTaltanorFileViewModel _viewModel;
        public TaltanorFakturaDownloadLinkCommand(ImportTaltanorFileViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            var taltanorFakturaDownloadLink = TaltanorLocalization.TaltanorDownloadLink;
            // Nothing is opened when the link is empty or "about:blank", and a failure to start
            // the handler is swallowed, so the command then ends without any message.
            if (!taltanorFakturaDownloadLink.Equals("about:blank") && !string.IsNullOrEmpty(taltanorFakturaDownloadLink))
            {
                try
                {
                    Process.Start(taltanorFakturaDownloadLink);
                }
                catch (System.Exception)
                {
                }
            }
        }
    }
}
