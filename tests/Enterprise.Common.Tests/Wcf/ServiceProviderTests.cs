/*
 * Checks that LocalServiceProvider hands out one cached channel per contract type and closes its
 * channels on Dispose. It also checks that a ServiceTimeout attribute on a contract limits the
 * call. The attribute's value of 1 is shorter than the 2.5-second sleep of SlowService, so the
 * call must end in a TimeoutException.
 */
using System;
using System.ServiceModel;
using System.Threading;
using Enterprise.Common.Services;
using Enterprise.Common.Services.Wcf;
using Xunit;

namespace Enterprise.Common.Tests.Wcf
{
	[ServiceContract, ServiceTimeout(1)]
	public interface ISlowService
	{
		[OperationContract]
		void Wait();
	}

	public sealed class SlowService : ISlowService
	{
		public void Wait() => Thread.Sleep(2500);
	}

	public sealed class ServiceProviderTests
	{
		[Fact]
		public void LocalServiceProvider_KeepsOneChannelPerServiceType_AndClosesThemOnDispose()
		{
			using (var host = new WcfTestHost(typeof(IEchoService), new EchoService(), false))
			{
				// Not in a using block because the test disposes it part-way through and then
				// inspects the channel state.
				var provider = new LocalServiceProvider(host);

				var service = provider.GetService<IEchoService>();
				// The same proxy object comes back for the same contract, showing the channel is
				// cached.
				Assert.Same(service, provider.GetService<IEchoService>());
				Assert.Equal("hello", service.Echo("hello"));

				provider.Dispose();
				Assert.Equal(CommunicationState.Closed, ((ICommunicationObject)service).State);
			}
		}

		[Fact]
		public void ServiceTimeoutOfTheContract_LimitsTheCall()
		{
			using (var host = new WcfTestHost(typeof(ISlowService), typeof(SlowService), false))
			using (var provider = new LocalServiceProvider(host))
			{
				Assert.Throws<TimeoutException>(() => provider.GetService<ISlowService>().Wait());
			}
		}
	}
}
