/*
 * Produces a name for a new execution context on request.
 */
namespace Enterprise.Common.Logging.ExecutionContext
{
    public interface IExecutionContextNameGenerator
    {
        string GenerateContextName();
    }
}
