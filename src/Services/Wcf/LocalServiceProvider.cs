using System;

namespace Enterprise.Common.Services.Wcf
{
	/// <summary>
	/// Channels to the services of this machine, one per service type, with Windows security.
	/// </summary>
	public sealed class LocalServiceProvider : ServiceProviderBase
	{
		public LocalServiceProvider(IWcfServiceEndpointDescriber serviceEndpointDescriber)
			: base(serviceEndpointDescriber, new WrapperFactory())
		{
		}

		private sealed class WrapperFactory : IWcfReflectedServiceWrapperFactory
		{
			public IWcfReflectedServiceWrapper Create(Type serviceType, IWcfServiceEndpointDescriber serviceEndpointDescriber)
			{
				return new WcfReflectedServiceWrapper(serviceType, serviceEndpointDescriber, WindowsClientSideSecuritySettingsConfigurator.Instance);
			}
		}
	}
}
