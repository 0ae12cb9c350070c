/*
 * Runs a binding's Command after checking CanExecute, and throws InvalidOperationException when
 * Behavior is unset.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace ELNOVAN.UI.Common.Behaviors.Command
{
    [ExcludeFromCodeCoverage]
    public class CommandExecutionStrategy : IExecutionStrategy
    {
        public CommandBehaviorBinding Behavior { get; set; }

        public void Execute(object parameter)
        {
            if (Behavior == null)
            {
                throw new InvalidOperationException("Behavior property cannot be null when executing a strategy");
            }

            // Both calls use Behavior.CommandParameter, and the parameter given to Execute is
            // ignored. If CanExecute returns false, nothing runs.
            if (Behavior.Command.CanExecute(Behavior.CommandParameter))
            {
                Behavior.Command.Execute(Behavior.CommandParameter);
            }
        }
    }
}
