/*
 * View model for a dialog that reports a created payment file and lets the user open Explorer with
 * that file selected; the caller sets FileName before the command runs.
 */
using ELNOVAN.UI.Common.Base;
using ELNOVAN.UI.Common.ViewModels;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ELNOVAN.UI.Banking.ViewModels.Zahlungen.ShowPaymentFileCreatedDialog
{
    public class ShowPaymentFileCreatedDialogViewModel : BaseViewModel
    {
        #region Fields

        private string fileName;
        private ICommand openExplorerCommand;

        #endregion Fields

        #region Constructors

        public ShowPaymentFileCreatedDialogViewModel()
        {
            this.OpenExplorerCommand = new RelayCommand(async p => await this.OpenExplorerAsync());
        }

        #endregion Constructors

        #region Properties

        public string FileName
        {
            get { return this.fileName; }
            set { this.Set(ref this.fileName, value); }
        }

        public ICommand OpenExplorerCommand { get; }

        #endregion Properties

        #region Methods

        private async Task OpenExplorerAsync()
        {
            // File.Exists returns false for a null, empty or missing path, so the command does
            // nothing in those cases.
            if (!File.Exists(FileName))
                return;

            // For C:\Out\pay.xml this builds /select, "C:\Out\pay.xml"; the quotes keep paths with
            // spaces as one argument.
            var args = "/select, \"" + FileName + "\"";

            Process.Start("explorer.exe", args);
        }

        #endregion Methods
    }
}
