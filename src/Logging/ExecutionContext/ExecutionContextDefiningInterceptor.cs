/*
 * Method interceptor that runs each call on the wrapped object inside a freshly named execution
 * context, then clears the context when the call ends, whether it returns or throws.
 */
using System.Reflection;
using Enterprise.Common.Aop;

namespace Enterprise.Common.Logging.ExecutionContext
{
    public class ExecutionContextDefiningInterceptor : IMethodInterceptor
    {
        protected readonly object WrappedObject;
        private readonly IExecutionContextNameGenerator _executionContextNameGenerator;
        private readonly IExecutionContextSetter _executionContextSetter;

        public ExecutionContextDefiningInterceptor(object wrappedObject, IExecutionContextNameGenerator executionContextNameGenerator)
        {
            WrappedObject = wrappedObject;
            _executionContextNameGenerator = executionContextNameGenerator;
            // Always uses its own ExecutionContextManager; only the name generator is injected.
            _executionContextSetter = new ExecutionContextManager();
        }

        public virtual object Invoke(MethodInfo methodInfo, object[] parameters, IMethodInvocation invocation)
        {
            
            var executionContextName = _executionContextNameGenerator.GenerateContextName();
            _executionContextSetter.SetExecutionContext(executionContextName);

            try
            {
                return invocation.Invoke(WrappedObject, parameters);
            }
            finally
            {
                // Clears rather than restores, so a context defined before the call does not
                // survive it; ExecutionContextAwareInterceptor takes a different path when a
                // context already exists.
                _executionContextSetter.ClearExecutionContext();
            }
        }
    }
}
