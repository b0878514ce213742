using System.ServiceModel;
using Enterprise.Common.Services;
using Enterprise.Common.Services.Wcf;
using Xunit;

namespace Enterprise.Common.Tests.Wcf
{
	public sealed class ServiceProviderTests
	{
		[Fact]
		public void LocalServiceProvider_KeepsOneChannelPerServiceType_AndClosesThemOnDispose()
		{
			using (var host = new WcfTestHost(typeof(IEchoService), new EchoService(), false))
			{
				var provider = new LocalServiceProvider(host);

				var service = provider.GetService<IEchoService>();
				Assert.Same(service, provider.GetService<IEchoService>());
				Assert.Equal("hello", service.Echo("hello"));

				provider.Dispose();
				Assert.Equal(CommunicationState.Closed, ((ICommunicationObject)service).State);
			}
		}
	}
}
