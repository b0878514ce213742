/*
 * Captures the current context from IExecutionContextGetter when a job is added, and wraps the
 * action so that IExecutionContextManager restores that context around it when the wrapped
 * executer fires.
 */
using System;
using Enterprise.Common.Logging.ExecutionContext;
using Enterprise.Common.Services;

namespace Enterprise.Common.Threading
{
	/// <summary>
	/// Adds delayed jobs that run in the execution context that was current when they were added.
	/// </summary>
	public sealed class ExecutionContextAwareDelayedJobExecutorWrapper
	{
		private readonly IDelayedJobExecuter _jobExecuter;
		private readonly IExecutionContextGetter _executionContextGetter;
		private readonly IExecutionContextManager _executionContextManager;

		public ExecutionContextAwareDelayedJobExecutorWrapper(IDelayedJobExecuter jobExecuter, IExecutionContextGetter executionContextGetter,
			IExecutionContextManager executionContextManager)
		{
			_jobExecuter = jobExecuter;
			_executionContextGetter = executionContextGetter;
			_executionContextManager = executionContextManager;
		}

		public ICancelableDelayedJob AddDelayedJob(TimeSpan delay, Action action)
		{
			// Read here on the scheduling thread, not inside the lambda; reading it there would
			// pick up whatever context is current when the job fires.
			var executionContext = _executionContextGetter.GetCurrentExecutionContext();
			// The returned handle is the wrapped executer's own, so cancelling it cancels the
			// wrapped job.
			return _jobExecuter.AddDelayedJob(delay, () => _executionContextManager.ExecuteInContext(executionContext, action));
		}
	}
}
