using System;

namespace Enterprise.Common.Threading
{
	/// <summary>
	/// Runs an action once, after a delay.
	/// </summary>
	public interface IDelayedJobExecuter : IDisposable
	{
		ICancelableDelayedJob AddDelayedJob(TimeSpan delay, Action action);
	}
}
