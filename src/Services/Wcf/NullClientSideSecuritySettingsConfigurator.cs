/*
 * Client security configurator that does nothing. It leaves credentials unchanged and returns no
 * endpoint identity. Instance is the shared instance.
 */
using System.ServiceModel.Description;

namespace Enterprise.Common.Services.Wcf
{
	public sealed class NullClientSideSecuritySettingsConfigurator : IClientSideSecuritySettingsConfigurator
	{
		public void ConfigureClientCredentials(ClientCredentials clientCredentials)
		{
		}

		public System.ServiceModel.EndpointIdentity GetEndpointIdentity(string endpointAddress)
		{
			return null;
		}

		public static NullClientSideSecuritySettingsConfigurator Instance { get; } = new NullClientSideSecuritySettingsConfigurator();
	}
}
