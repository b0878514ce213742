namespace Enterprise.Common.Logging.ExecutionContext
{
    public interface IExecutionContextManager : IExecutionContextGetter, IExecutionContextSetter
    {
    }
}
