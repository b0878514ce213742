using System;
using Enterprise.Common.ExecutionContext;

namespace Enterprise.Common.Threading
{
	/// <summary>
	/// Wraps WPF or WinForms message queue.
	/// IMPORTANT: Passes ExecutionContainer to job without saving
	/// </summary>
	[Concurrent]
	public sealed class JobExecuterWithSynchronizationContext : IUiJobExecuter
	{
		private readonly ISynchronizationContext _synchronizationContext;

		public JobExecuterWithSynchronizationContext(
			ISynchronizationContext synchronizationContext)
		{
			_synchronizationContext = synchronizationContext;
		}

		public void Add(Job job)
		{
			// Queues the job and returns at once without waiting for it to run.
			_synchronizationContext.Post(job.Action);
		}

		/// <summary>
		/// The synchronization context is not owned here, so there is nothing to release.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
