/*
 * Implements ICommand directly, with an async ExecuteAsync that Execute awaits as an async void
 * method, so Execute returns to its caller at the first incomplete await inside ExecuteAsync.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ELNOVAN.UI.Common.Base
{
    [ExcludeFromCodeCoverage]
    public abstract class BaseAsyncProgressCommand : ICommand
    {
        public abstract bool CanExecute(object parameter);

        public abstract Task ExecuteAsync(object parameter);

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool ShouldStop { get; set; }

        public async void Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }

        /// <summary>
        /// Makes the CommandManager re-query every bound command, not just this one, because
        /// CanExecuteChanged is forwarded to RequerySuggested.
        /// </summary>
        protected void RaiseCanExecuteChanged()
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
