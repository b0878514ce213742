namespace Enterprise.Common.Services
{
	/// <summary>
	/// Reads the execution context (a name of the logical operation) the current call runs in.
	/// </summary>
	public interface IExecutionContextGetter
	{
		bool IsCurrentExecutionContextDefined { get; }

		string GetCurrentExecutionContext();
	}
}
