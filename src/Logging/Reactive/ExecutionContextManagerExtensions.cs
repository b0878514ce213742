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
            var context1 = contextManager.GetCurrentExecutionContext();
            var context2 = uniqueContext ? string.Format("{0} - {1}", context, Guid.NewGuid()) : context;
            if (appendContext)
            {
                contextManager.SetExecutionContext(context1 + "-" +context2 );
            }
            else
            {
                contextManager.SetExecutionContext(context2);
            }

            try
            {
                action();
            }
            finally
            {
                contextManager.SetExecutionContext(context1);
            }
        }
    }
}
