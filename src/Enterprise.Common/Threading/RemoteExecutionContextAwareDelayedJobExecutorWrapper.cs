/*
 * Delayed job executor that runs jobs through ExecutionContextAwareDelayedJobExecutorWrapper,
 * using an IExecutionContextGetter obtained from a remote service endpoint.
 */
using System;
using Enterprise.Common.Logging.ExecutionContext;
using Enterprise.Common.Services;
using Enterprise.Common.Services.Wcf;
using Enterprise.Common.Threading;

namespace Enterprise.Common
{
	/// <summary>
	/// Обертка для delayedJobExecuter, которая переносит контекст на указанное время
	/// </summary>
	public sealed class RemoteExecutionContextAwareDelayedJobExecutorWrapper : IDelayedJobExecuter
	{
		private readonly ExecutionContextAwareDelayedJobExecutorWrapper _delayedJobExecuter;
		private readonly LocalServiceProvider _serviceProvider;

		public RemoteExecutionContextAwareDelayedJobExecutorWrapper(IDelayedJobExecuter jobExecuter, IWcfServiceEndpointDescriber endpointDescriber)
		{
			// This class owns the LocalServiceProvider and releases it in Dispose. The passed-in
			// jobExecuter is not disposed here, so its caller keeps ownership of it.
			_serviceProvider = new LocalServiceProvider(endpointDescriber);
			var executionContextGetter = _serviceProvider.GetService<IExecutionContextGetter>();
			_delayedJobExecuter = new ExecutionContextAwareDelayedJobExecutorWrapper(jobExecuter, executionContextGetter, new ExecutionContextManager());
		}

		public ICancelableDelayedJob AddDelayedJob(TimeSpan delay, Action action)
		{
			// Pure delegation: the delay and action reach the inner wrapper unchanged.
			return _delayedJobExecuter.AddDelayedJob(delay, action);
		}

		public void Dispose()
		{
			_serviceProvider.Dispose();
		}
	}
}
