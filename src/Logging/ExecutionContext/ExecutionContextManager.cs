/*
 * Keeps the current execution context name in the logical call context under one named slot, so
 * the name flows with the logical call. The dash string stands for "no context" in both
 * directions: reading an empty slot returns the dash, and setting the dash frees the slot. This
 * lets ExecuteInContext save whatever GetCurrentExecutionContext returns and set it back
 * afterwards, restoring either an earlier name or the empty state.
 */
using System;
using System.Runtime.Remoting.Messaging;
using Enterprise.Common.Aop;
using Enterprise.Common.Services;

namespace Enterprise.Common.Logging.ExecutionContext
{
    public sealed class ExecutionContextManager : IExecutionContextManager
    {
        private const string ContextIdDataSlotName = "ContextId";
        private const string EmptyContext = "-";

        public bool IsCurrentExecutionContextDefined => CallContext.LogicalGetData(ContextIdDataSlotName) != null;

        public void SetExecutionContext([NotEmpty]string executionContext)
        {
            if (executionContext.Equals(EmptyContext))
            {
                CallContext.FreeNamedDataSlot(ContextIdDataSlotName);
                return;
            }

            CallContext.LogicalSetData(ContextIdDataSlotName, executionContext);
        }

        public void ClearExecutionContext()
        {
            CallContext.FreeNamedDataSlot(ContextIdDataSlotName);
        }

        public string GetCurrentExecutionContext()
        {
            var rawExecutionContext = CallContext.LogicalGetData(ContextIdDataSlotName);
            return rawExecutionContext != null ? rawExecutionContext.ToString() : EmptyContext;
        }
    }

    public static class ExecutionContextManagerExtensions
    {
        public static void ExecuteInContext(this IExecutionContextManager executionContextManager, string executionContext, Action operation)
        {
            // Wraps the action as a function returning 0, so both overloads share one
            // save-and-restore path.
            executionContextManager.ExecuteInContext(executionContext, () =>
            {
                operation();
                return 0;
            });
        }

        [return: NullIsOk]
        public static TResult ExecuteInContext<TResult>(this IExecutionContextManager executionContextManager, string executionContext, Func<TResult> operation)
        {
            // Example: with no context, previousContext is the dash; after running in ECXT5, the
            // finally block sets the dash, which frees the slot again. With ECXT2 current, ECXT2
            // is restored.
            var previousContext = executionContextManager.GetCurrentExecutionContext();
            executionContextManager.SetExecutionContext(executionContext);

            try
            {
                return operation();
            }
            finally
            {
                executionContextManager.SetExecutionContext(previousContext);
            }
        }
    }
}
