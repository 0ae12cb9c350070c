/*
 * Starts the remote support client. On completion it writes the ISL_Light_Client resource bytes to
 * ISL_Light_Client.exe in the user's temp folder and launches that file as a new process. The
 * command can run only while a module is selected and loaded.
 */
using System.ComponentModel;
using System.Windows;
using System.IO;
using System.Diagnostics;

using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.Cache;
using ELNOVAN.UI.Shell.ViewModels;
using ELNOVAN.Common.ServiceInterface;
using ELNOVAN.UI.Shell.Properties;
using ELNOVAN.Common;

namespace ELNOVAN.UI.Shell.Commands
{
    public class OnlineSupportCommand : BaseBackgroundWorkerCommand
    {
        private MainWindowViewModel _viewModel;

        public OnlineSupportCommand(MainWindowViewModel viewModel)
        {
            this._viewModel = viewModel;
        }

        public override void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs)
        {
            return;
        }

        public override void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e)
        {
            byte[] bytes = Resources.ISL_Light_Client;
            // The file name is fixed, so File.Create overwrites the copy left by an earlier run.
            string file = Path.Combine(Path.GetTempPath(), "ISL_Light_Client.exe");

            using (var stream = File.Create(file))
            {
                stream.Write(bytes, 0, bytes.Length);
                // Closing the stream here releases the written file before the process starts; the
                // using block alone would close it only after Start.
                stream.Close();

                var processInfo = new ProcessStartInfo
                {
                    FileName = file
                };

                var process = new Process();
                process.StartInfo = processInfo;
                process.Start();
                
            }
        }

        public override bool CanExecute(object parameter)
        {
            return this._viewModel != null && this._viewModel.SelectedModule != null && this._viewModel.SelectedModule.Module != null;
        }
    }
}
