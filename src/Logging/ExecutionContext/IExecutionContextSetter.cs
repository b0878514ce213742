/*
 * Sets the execution context by name, or clears it.
 */
namespace Enterprise.Common.Logging.ExecutionContext
{
    public interface IExecutionContextSetter
    {
        void SetExecutionContext(string executionContext);

        void ClearExecutionContext();
    }
}
