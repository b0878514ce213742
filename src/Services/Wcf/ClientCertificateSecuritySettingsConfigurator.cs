/*
 * Sets up a WCF client that uses certificate security. The client presents a certificate from the
 * current user's personal store, chosen by thumbprint. It trusts the service's certificate through
 * peer or chain trust and expects the service's DNS identity to be the configured subject name.
 * The constructor also replaces the process-wide ServicePointManager validation callback, so the
 * change reaches every HTTPS connection in the AppDomain.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using Enterprise.Common.Helpers;

namespace Enterprise.Common.Services.Wcf
{
	public sealed class ClientCertificateSecuritySettingsConfigurator : IClientSideSecuritySettingsConfigurator
	{
		public ClientCertificateSecuritySettingsConfigurator(string clientCertificateThumbprint, string serviceCertificateSubjectName)
		{
			_clientCertificateThumbprint = clientCertificateThumbprint;
			_serviceCertificateSubjectName = serviceCertificateSubjectName;
			// && binds tighter than ||. A certificate is accepted when there are no errors, or
			// when the only error is a name mismatch and IsServiceCertificate matches it. A name
			// mismatch combined with a chain error is rejected.
			ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => errors == SslPolicyErrors.None || errors == SslPolicyErrors.RemoteCertificateNameMismatch && IsServiceCertificate(certificate);
		}

		public void ConfigureClientCredentials(ClientCredentials clientCredentials)
		{
			clientCredentials
				.ClientCertificate
				.SetCertificate(
					StoreLocation.CurrentUser,
					StoreName.My,
					X509FindType.FindByThumbprint,
					_clientCertificateThumbprint);
			clientCredentials
				.ServiceCertificate
				.Authentication
				.CertificateValidationMode = X509CertificateValidationMode.PeerOrChainTrust;
		}

		public EndpointIdentity GetEndpointIdentity(string endpointAddress)
		{
			// The address is ignored, so every endpoint expects the same DNS identity.
			return EndpointIdentity.CreateDnsIdentity(_serviceCertificateSubjectName);
		}

		private bool IsServiceCertificate(X509Certificate certificate)
		{
			if (certificate == null || string.IsNullOrEmpty(_serviceCertificateSubjectName))
			{
				return false;
			}

			// Only the certificate's DNS name is compared, ignoring case. A missing certificate or
			// an empty configured name never matches.
			var dnsName = new X509Certificate2(certificate).GetNameInfo(X509NameType.DnsName, false);
			return string.Equals(dnsName, _serviceCertificateSubjectName, StringComparison.OrdinalIgnoreCase);
		}

		private readonly string _clientCertificateThumbprint;
		private readonly string _serviceCertificateSubjectName;
	}
}
