/*
 * Adapts a task-returning ExecuteAsync to the synchronous ICommand.Execute: Execute starts the
 * task and returns without awaiting it.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace ELNOVAN.UI.Common.Base
{
    [ExcludeFromCodeCoverage]
    public abstract class BaseAsyncCommand : BaseCommand
    {
        public override void Execute(object parameter)
        {
            ExecuteAsync(parameter);
        }

        public abstract Task ExecuteAsync(object parameter);

        public new event EventHandler CanExecuteChanged;
    }
}
