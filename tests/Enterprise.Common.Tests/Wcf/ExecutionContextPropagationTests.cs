using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using Enterprise.Common.Logging.ExecutionContext;
using Enterprise.Common.Services;
using Enterprise.Common.Services.Wcf;
using Enterprise.Common.Threading;
using Xunit;

namespace Enterprise.Common.Tests.Wcf
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
	public sealed class ExecutionContextService : IExecutionContextGetter
	{
		private readonly ExecutionContextManager _manager = new ExecutionContextManager();

		public bool IsCurrentExecutionContextDefined => _manager.IsCurrentExecutionContextDefined;

		public string GetCurrentExecutionContext() => _manager.GetCurrentExecutionContext();
	}

	public sealed class ExecutionContextPropagationTests
	{
		private sealed class StoringJobExecuter : IDelayedJobExecuter
		{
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
			// the service side gets the same (internal) behaviour that the client wrappers add
			var behavior = (IEndpointBehavior)Activator.CreateInstance(
				typeof(ExecutionContextManager).Assembly.GetType("Enterprise.Common.Logging.ExecutionContext.PropagadeExecutionContextBehavior"), true);
			return new WcfTestHost(typeof(IExecutionContextGetter), new ExecutionContextService(), false, behavior);
		}

		[Fact]
		public void TheCallersExecutionContextReachesTheService()
		{
			_manager.ClearExecutionContext();
			using (var host = HostWithPropagation())
			using (var provider = new LocalServiceProvider(host))
			{
				var service = provider.GetService<IExecutionContextGetter>();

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

				jobExecuter.Job();

				Assert.Equal("caller-operation", jobContext);
				Assert.False(_manager.IsCurrentExecutionContextDefined);
			}
		}
	}
}
