/*
 * Shows the help PDF in the language of the current culture. The embedded resource is written to a
 * file in the temp folder and that file is started as a separate process. The background step is
 * empty, so everything happens on completion.
 */
using ELNOVAN.UI.Common.Base;
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Windows;

namespace ELNOVAN.UI.Shell.Commands
{
    public class HelpCommand : BaseBackgroundWorkerCommand
    {
        private ViewModels.MainWindowViewModel _viewModel;

        public HelpCommand(ViewModels.MainWindowViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            // Only a French two-letter culture code picks Help_fr; every other culture, such as en
            // or it, gets Help_de.
            byte[] helpFile = CultureInfo.CurrentCulture.TwoLetterISOLanguageName.Equals("fr", StringComparison.InvariantCultureIgnoreCase)
                ? global::ELNOVAN.UI.Shell.Properties.Resources.Help_fr
                : global::ELNOVAN.UI.Shell.Properties.Resources.Help_de;

            // The fixed name means each run overwrites the previous copy.
            string tempFilePath = Path.Combine(Path.GetTempPath(), "Help.pdf");

            using (FileStream f = File.Create(tempFilePath))
            {
                f.Write(helpFile, 0, helpFile.Length);
                new System.Diagnostics.Process
                {
                    StartInfo = new System.Diagnostics.ProcessStartInfo() { FileName = tempFilePath }
                }.Start();
            }
        }

        public override bool CanExecute(object parameter)
        {
            return _viewModel != null
                && _viewModel.SelectedModule != null
                && _viewModel.SelectedModule.Module != null;
        }
    }
}
