using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Enterprise.Common.Services.Wcf
{
	/// <summary>
	/// Windows security for local services: the service may impersonate the calling user; it proves the default Windows identity of its address.
	/// </summary>
	public sealed class WindowsClientSideSecuritySettingsConfigurator : IClientSideSecuritySettingsConfigurator
	{
		private WindowsClientSideSecuritySettingsConfigurator()
		{
		}

		public void ConfigureClientCredentials(ClientCredentials clientCredentials)
		{
			clientCredentials.Windows.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
		}

		public EndpointIdentity GetEndpointIdentity(string endpointAddress)
		{
			return null;
		}

		public static WindowsClientSideSecuritySettingsConfigurator Instance { get; } = new WindowsClientSideSecuritySettingsConfigurator();
	}
}
