using System;

namespace Enterprise.Common.Threading
{
	/// <summary>
	/// Runs jobs on the user interface thread.
	/// </summary>
	public interface IUiJobExecuter : IDisposable
	{
		void Add(Job job);
	}
}
