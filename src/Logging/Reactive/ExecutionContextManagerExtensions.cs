/*
 * Runs an action under a temporary execution context and restores the previous one afterwards,
 * even when the action throws.
 */
#region Using Directives

using System;
using Enterprise.Common.Logging.ExecutionContext;

#endregion

namespace Enterprise.Common.Logging.Reactive
{
    public static class ExecutionContextManagerExtensions
    {
        public static void ExecuteUsingContext(this IExecutionContextManager contextManager, string context, Action action, bool appendContext = false, bool uniqueContext = false)
        {
            var previousContext = contextManager.GetCurrentExecutionContext();
            // E.g. previous Test and context Step, with appendContext and uniqueContext both true,
            // give "Test-Step - " followed by a new Guid.
            var newContext = uniqueContext ? string.Format("{0} - {1}", context, Guid.NewGuid()) : context;
            if (appendContext)
            {
                contextManager.SetExecutionContext(previousContext + "-" +newContext );
            }
            else
            {
                contextManager.SetExecutionContext(newContext);
            }

            try
            {
                action();
            }
            finally
            {
                // Restores exactly the value read before the change.
                contextManager.SetExecutionContext(previousContext);
            }
        }
    }
}
