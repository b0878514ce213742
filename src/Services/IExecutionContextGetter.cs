using System.ServiceModel;

namespace Enterprise.Common.Services
{
	/// <summary>
	/// Reads the execution context (a name of the logical operation) the current call runs in.
	/// </summary>
	[ServiceContract]
	public interface IExecutionContextGetter
	{
		/// <summary>
		/// Check this before GetCurrentExecutionContext; the event decorator reads the context only
		/// when defined.
		/// </summary>
		bool IsCurrentExecutionContextDefined { [OperationContract] get; }

		[OperationContract]
		string GetCurrentExecutionContext();
	}
}
