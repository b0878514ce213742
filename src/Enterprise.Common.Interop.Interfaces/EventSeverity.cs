namespace Enterprise.Common.Interop.Interfaces
{
	/// <summary>
	/// Severity of a message written by interop clients through <see cref="IInteropLogger"/>.
	/// </summary>
	public enum EventSeverity
	{
		Error,
		Warning,
		Information,
		Verbose
	}
}
