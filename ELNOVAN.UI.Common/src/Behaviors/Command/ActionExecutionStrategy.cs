/*
 * Passes the parameter straight to Behavior.Action; Behavior must be assigned before Execute is
 * called.
 */
namespace ELNOVAN.UI.Common.Behaviors.Command
{
    public class ActionExecutionStrategy : IExecutionStrategy
    {
        public CommandBehaviorBinding Behavior { get; set; }

        public void Execute(object parameter)
        {
            Behavior.Action(parameter);
        }
    }
}
