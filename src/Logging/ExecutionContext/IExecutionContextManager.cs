/*
 * Combines reading and setting of the execution context in one interface.
 */
using Enterprise.Common.Services;

namespace Enterprise.Common.Logging.ExecutionContext
{
    public interface IExecutionContextManager : IExecutionContextGetter, IExecutionContextSetter
    {
    }
}
