namespace Enterprise.Common.Logging.ExecutionContext
{
    public interface IExecutionContextGetter
    {
        bool IsCurrentExecutionContextDefined { get; }

        string GetCurrentExecutionContext();
    }
}
