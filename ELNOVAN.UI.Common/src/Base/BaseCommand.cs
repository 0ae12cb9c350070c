/*
 * Base for synchronous commands; CanExecuteChanged is wired to CommandManager.RequerySuggested, so
 * WPF decides when bound controls re-query CanExecute.
 */
using System;
using System.Windows.Input;

namespace ELNOVAN.UI.Common.Base
{
    public abstract class BaseCommand : ICommand
    {
        public abstract bool CanExecute(object parameter);

        public abstract void Execute(object parameter);

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}
