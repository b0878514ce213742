/*
 * Interceptor that starts a new execution context only when none is current, so nested calls keep
 * the context already in place.
 */
using System.Reflection;
using Enterprise.Common.Aop;
using Enterprise.Common.Services;

namespace Enterprise.Common.Logging.ExecutionContext
{
    public sealed class ExecutionContextAwareInterceptor : ExecutionContextDefiningInterceptor
    {
        private readonly IExecutionContextGetter _executionContextGetter;

        public ExecutionContextAwareInterceptor(object wrappedObject, IExecutionContextNameGenerator executionContextNameGenerator, IExecutionContextGetter executionContextGetter)
            : base(wrappedObject, executionContextNameGenerator)
        {
            _executionContextGetter = executionContextGetter;
        }

        public override object Invoke(MethodInfo methodInfo, object[] parameters, IMethodInvocation invocation)
        {
            if (!_executionContextGetter.IsCurrentExecutionContextDefined)
                return base.Invoke(methodInfo, parameters, invocation);

            // Calls the wrapped object directly, leaving the current context as it is and not
            // clearing it afterwards.
            return invocation.Invoke(WrappedObject, parameters);
        }
    }
}
