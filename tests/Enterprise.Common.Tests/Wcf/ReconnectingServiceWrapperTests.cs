/*
 * Checks that ReconnectingServiceWrapper replaces a broken channel on the next call. The service
 * object is fetched once and kept, so the reconnect has to happen behind it. CurrentChannel
 * reaches the live channel through the private _serviceWrapper field by reflection, so renaming
 * that field makes GetField return null and the test fail.
 */
using System;
using System.Reflection;
using System.ServiceModel;
using Enterprise.Common.Services.Wcf;
using Xunit;

namespace Enterprise.Common.Tests.Wcf
{
	public sealed class ReconnectingServiceWrapperTests
	{
		[Fact]
		public void CallsReachTheService_AndAfterTheChannelBreaksTheNextCallReconnects()
		{
			using (var host = new WcfTestHost(typeof(IEchoService), new EchoService(), true))
			using (var wrapper = new ReconnectingServiceWrapper(host, typeof(IEchoService), NullClientSideSecuritySettingsConfigurator.Instance))
			{
				var service = (IEchoService)wrapper.GetService();
				Assert.Equal("first", service.Echo("first"));

				// Mono's WCF never faults a client channel (a failed call leaves it Opened), so the test breaks it itself
				var brokenChannel = (ICommunicationObject)CurrentChannel(wrapper);
				brokenChannel.Abort();

				Assert.Equal("again", service.Echo("again"));
				// A different channel object after the call proves a new channel was opened rather
				// than the aborted one reused.
				Assert.NotSame(brokenChannel, CurrentChannel(wrapper));
			}
		}

		private static object CurrentChannel(ReconnectingServiceWrapper wrapper)
		{
			var channelWrapper = (WcfReflectedServiceWrapper)typeof(ReconnectingServiceWrapper)
				.GetField("_serviceWrapper", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wrapper);
			return channelWrapper.GetService();
		}
	}
}
