/*
 * Checks that an execution context crosses a WCF call. The host, with
 * PropagadeExecutionContextBehavior, exposes ExecutionContextManager as IExecutionContextGetter,
 * so the service reports the context it sees. Each test clears the current context first because
 * the context reported by the service is shared across manager instances rather than held per
 * object.
 */
using System;
using Enterprise.Common.Logging.ExecutionContext;
using Enterprise.Common.Services;
using Enterprise.Common.Services.Wcf;
using Enterprise.Common.Threading;
using Xunit;

namespace Enterprise.Common.Tests.Wcf
{
	public sealed class ExecutionContextPropagationTests
	{
		private sealed class StoringJobExecuter : IDelayedJobExecuter
		{
			/// <summary>
			/// The action captured by AddDelayedJob; it is never scheduled, and the test runs it by
			/// hand later, outside any context.
			/// </summary>
			public Action Job;

			public ICancelableDelayedJob AddDelayedJob(TimeSpan delay, Action action)
			{
				Job = action;
				return EmptyCancelableDelayedJob.Instance;
			}

			public void Dispose()
			{
			}
		}

		private readonly ExecutionContextManager _manager = new ExecutionContextManager();

		private static WcfTestHost HostWithPropagation()
		{
			return new WcfTestHost(typeof(IExecutionContextGetter), typeof(ExecutionContextManager), false, new PropagadeExecutionContextBehavior());
		}

		[Fact]
		public void TheCallersExecutionContextReachesTheService()
		{
			_manager.ClearExecutionContext();
			using (var host = HostWithPropagation())
			using (var provider = new LocalServiceProvider(host))
			{
				var service = provider.GetService<IExecutionContextGetter>();

				// Inside ExecuteInContext the service sees the caller's operation; outside any
				// context it answers "-".
				Assert.Equal("caller-operation", _manager.ExecuteInContext("caller-operation", () => service.GetCurrentExecutionContext()));
				Assert.Equal("-", service.GetCurrentExecutionContext());
			}
		}

		[Fact]
		public void RemoteExecutionContextAwareWrapper_RunsTheDelayedJobInTheCallersContext()
		{
			_manager.ClearExecutionContext();
			var jobExecuter = new StoringJobExecuter();
			string jobContext = null;
			using (var host = HostWithPropagation())
			using (var wrapper = new RemoteExecutionContextAwareDelayedJobExecutorWrapper(jobExecuter, host))
			{
				_manager.ExecuteInContext("caller-operation",
					() => wrapper.AddDelayedJob(TimeSpan.FromMinutes(1), () => jobContext = _manager.GetCurrentExecutionContext()));

				// Runs the job outside the caller's context; the wrapper still makes the job see
				// "caller-operation", and the current context is undefined again afterwards.
				jobExecuter.Job();

				Assert.Equal("caller-operation", jobContext);
				Assert.False(_manager.IsCurrentExecutionContextDefined);
			}
		}
	}
}
