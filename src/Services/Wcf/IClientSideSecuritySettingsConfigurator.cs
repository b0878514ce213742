using System.ServiceModel;
using System.ServiceModel.Description;

namespace Enterprise.Common.Services.Wcf
{
	/// <summary>
	/// The client side of a channel's security: the credentials it presents and the identity it expects from the service.
	/// </summary>
	public interface IClientSideSecuritySettingsConfigurator
	{
		void ConfigureClientCredentials(ClientCredentials clientCredentials);

		/// <summary>
		/// The identity the service at <paramref name="endpointAddress"/> must prove; null for the binding's default.
		/// </summary>
		EndpointIdentity GetEndpointIdentity(string endpointAddress);
	}
}
