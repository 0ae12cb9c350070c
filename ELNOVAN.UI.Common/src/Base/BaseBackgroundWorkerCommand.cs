/*
 * Runs a command's work on a fresh BackgroundWorker created for each Execute call. BeforeExecute
 * runs first on the calling thread and may set ShouldStop to cancel the start. Otherwise
 * ExecuteAsync does the work on the worker, and when it completes ExecuteAsyncCompleted runs and
 * CommandFinished is raised.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace ELNOVAN.UI.Common.Base
{
    [ExcludeFromCodeCoverage]
    public abstract class BaseBackgroundWorkerCommand : BaseCommand
    {
        public abstract void ExecuteAsync(object parameter, DoWorkEventArgs eventArgs);
        public abstract void ExecuteAsyncCompleted(object parameter, RunWorkerCompletedEventArgs e);

        public event EventHandler CommandFinished;

        public bool ShouldStop { get; set; }

        public override void Execute(object parameter)
        {
            // Cleared before BeforeExecute runs, so a stop requested during an earlier run cannot
            // block this one.
            ShouldStop = false;
            var backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += (sender, e) => { ExecuteAsync(parameter, e); };
            backgroundWorker.RunWorkerCompleted += (sender, e) => { ExecuteAsyncCompletedCore(parameter, e); };
            BeforeExecute(parameter);
            // When the start is cancelled here, neither completion method runs and CommandFinished
            // is not raised.
            if (!ShouldStop)
            {
                backgroundWorker.RunWorkerAsync();
            }
        }

        public virtual void BeforeExecute(object parameter)
        {
        }

        private void ExecuteAsyncCompletedCore(object parameter, RunWorkerCompletedEventArgs e)
        {
            ExecuteAsyncCompleted(parameter, e);
            RaiseCommandFinished();
        }

        private void RaiseCommandFinished()
        {
            CommandFinished?.Invoke(this, new EventArgs());
        }
    }
}
