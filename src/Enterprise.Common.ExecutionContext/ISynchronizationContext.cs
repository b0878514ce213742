using System;

namespace Enterprise.Common.ExecutionContext
{
	/// <summary>
	/// A message queue (WPF or WinForms) that runs posted actions on its own thread.
	/// </summary>
	public interface ISynchronizationContext
	{
		void Post(Action action);
	}
}
