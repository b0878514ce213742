/*
 * Configures a WCF service's behaviors for certificate security and auditing. The service presents
 * a certificate from the current user's personal store, chosen by thumbprint. Client certificates
 * are accepted or rejected by the supplied custom validator alone. Security audits go to the
 * Application event log. They record failures only, or both successes and failures when verbose
 * logging is on.
 */
using System.Collections.Generic;
using System.IdentityModel.Selectors;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using Enterprise.Common.ServiceInfrastructure;

namespace Enterprise.Common.Services.Wcf
{
	public sealed class ServiceCredentialsBehaviorConfigurator : IAdditionalServiceBehaviorConfigurator
	{
		public ServiceCredentialsBehaviorConfigurator(string serverCertificateThumbprint, bool logVerboseEvents, X509CertificateValidator customCertificateValidator)
		{
			_serverCertificateThumbprint = serverCertificateThumbprint;
			_logVerboseEvents = logVerboseEvents;
			_customCertificateValidator = customCertificateValidator;
		}

		public void Configure(KeyedByTypeCollection<IServiceBehavior> behaviors)
		{
			ConfigureServiceCredentialsBehavior(behaviors);

			ConfigureServiceSecurityAuditBehavior(behaviors);
		}

		private void ConfigureServiceCredentialsBehavior(KeyedByTypeCollection<IServiceBehavior> behaviors)
		{
			// ServiceCredentials is obtained from behaviors through GetOrCreate, then filled in
			// below.
			var serviceCredentialsBehavior = behaviors.GetOrCreate<ServiceCredentials>();
			serviceCredentialsBehavior.ServiceCertificate.SetCertificate(
				StoreLocation.CurrentUser,
				StoreName.My,
				X509FindType.FindByThumbprint,
				_serverCertificateThumbprint);
			// With Custom mode, chain and peer trust are not checked; only the custom validator
			// decides.
			serviceCredentialsBehavior.ClientCertificate.Authentication.CertificateValidationMode = X509CertificateValidationMode.Custom;
			serviceCredentialsBehavior.ClientCertificate.Authentication.CustomCertificateValidator = _customCertificateValidator;
		}

		private void ConfigureServiceSecurityAuditBehavior(KeyedByTypeCollection<IServiceBehavior> behaviors)
		{
			var auditLevel = _logVerboseEvents ? AuditLevel.SuccessOrFailure : AuditLevel.Failure;
			var securityAuditBehaviour = behaviors.GetOrCreate<ServiceSecurityAuditBehavior>();
			securityAuditBehaviour.AuditLogLocation = AuditLogLocation.Application;
			// A failure to write an audit entry does not fail the request.
			securityAuditBehaviour.SuppressAuditFailure = true;
			// The same level applies to both authorization and message-authentication audits.
			securityAuditBehaviour.ServiceAuthorizationAuditLevel = auditLevel;
			securityAuditBehaviour.MessageAuthenticationAuditLevel = auditLevel;
		}

		private readonly string _serverCertificateThumbprint;
		private readonly bool _logVerboseEvents;
		private readonly X509CertificateValidator _customCertificateValidator;
	}
}
