/*
 * Checks that RemoteServiceBasedCurrentTimeProvider returns the service's time and keeps answering
 * with the last value once the host is closed. It also checks that the provider throws a
 * communication failure when the service never answered. FixedTimeService returns a constant, so
 * the equality checks are exact.
 */
using System;
using System.ServiceModel;
using Enterprise.Common.Services;
using Xunit;

namespace Enterprise.Common.Tests.Wcf
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
	public sealed class FixedTimeService : IServiceTimeProvider
	{
		public static readonly DateTime Time = new DateTime(2020, 2, 29, 12, 0, 0, DateTimeKind.Utc);

		public DateTime GetCurrentUtcTime() => Time;
	}

	public sealed class RemoteTimeTests
	{
		[Fact]
		public void GivesTheServiceTime_AndKeepsTheLastOneWhenTheServiceGoesAway()
		{
			using (var host = new WcfTestHost(typeof(IServiceTimeProvider), new FixedTimeService(), false))
			using (var provider = new RemoteServiceBasedCurrentTimeProvider(host))
			{
				Assert.Equal(FixedTimeService.Time, provider.GetCurrentUtcTime());

				host.Close();

				Assert.Equal(FixedTimeService.Time, provider.GetCurrentUtcTime());
			}
		}

		[Fact]
		public void ThrowsTheFirstFailure_WhenTheServiceNeverAnswered()
		{
			var host = new WcfTestHost(typeof(IServiceTimeProvider), new FixedTimeService(), false);
			// Closed before the provider exists, so the provider's first call fails and there is
			// no earlier time to fall back on.
			host.Close();

			using (var provider = new RemoteServiceBasedCurrentTimeProvider(host))
			{
				Assert.ThrowsAny<CommunicationException>(() => provider.GetCurrentUtcTime());
			}
		}
	}
}
