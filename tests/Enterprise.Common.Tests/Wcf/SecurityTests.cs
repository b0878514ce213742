/*
 * Covers the WCF security helpers on the service side and the client side, plus the
 * certificate-based authorization manager. Every certificate check uses TestCertificate, which
 * puts its certificate into the user store so the configurators can find it by thumbprint. The
 * client test changes the process-wide ServicePointManager validation callback and restores it in
 * finally. The authorization test builds the message, security context and OperationContext by
 * hand. It then runs both the usage validator and the manager against that context.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IdentityModel.Claims;
using System.IdentityModel.Policy;
using System.IdentityModel.Selectors;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using Enterprise.Common.Services.Wcf;
using Enterprise.Common.Tests.Core;
using Xunit;

namespace Enterprise.Common.Tests.Wcf
{
	public sealed class SecurityTests
	{
		/// <summary>
		/// Verbose logging audits both successes and failures; otherwise only failures are audited.
		/// </summary>
		[Theory]
		[InlineData(true, AuditLevel.SuccessOrFailure)]
		[InlineData(false, AuditLevel.Failure)]
		public void ServiceCredentialsBehaviorConfigurator_TakesTheServiceCertificateFromTheStore_AndSetsValidatorAndAudit(bool logVerboseEvents, AuditLevel auditLevel)
		{
			using (var certificate = new TestCertificate())
			{
				// The host is never opened; it only supplies a behaviors collection for the
				// configurator to fill.
				var behaviors = new ServiceHost(typeof(EchoService)).Description.Behaviors;

				// The service certificate is looked up by thumbprint, which works only while
				// TestCertificate holds it in the store.
				new ServiceCredentialsBehaviorConfigurator(certificate.Certificate.Thumbprint, logVerboseEvents, X509CertificateValidator.None).Configure(behaviors);

				var credentials = behaviors.Find<ServiceCredentials>();
				Assert.Equal(certificate.Certificate.Thumbprint, credentials.ServiceCertificate.Certificate.Thumbprint);
				Assert.Equal(X509CertificateValidationMode.Custom, credentials.ClientCertificate.Authentication.CertificateValidationMode);
				Assert.Same(X509CertificateValidator.None, credentials.ClientCertificate.Authentication.CustomCertificateValidator);
				var audit = behaviors.Find<ServiceSecurityAuditBehavior>();
				Assert.Equal(auditLevel, audit.ServiceAuthorizationAuditLevel);
				Assert.Equal(auditLevel, audit.MessageAuthenticationAuditLevel);
			}
		}

		[Fact]
		public void ClientCertificateConfigurator_SetsTheClientCertificateAndDnsIdentity_AndAcceptsOnlyTheNamedServiceCertificate()
		{
			// The configurator's constructor installs a process-wide callback, so the previous one
			// is saved here and put back in finally.
			var previousCallback = ServicePointManager.ServerCertificateValidationCallback;
			try
			{
				using (var certificate = new TestCertificate())
				{
					var configurator = new ClientCertificateSecuritySettingsConfigurator(certificate.Certificate.Thumbprint, TestCertificate.DnsName);
					var credentials = new ClientCredentials();

					configurator.ConfigureClientCredentials(credentials);

					Assert.Equal(certificate.Certificate.Thumbprint, credentials.ClientCertificate.Certificate.Thumbprint);
					Assert.Equal(X509CertificateValidationMode.PeerOrChainTrust, credentials.ServiceCertificate.Authentication.CertificateValidationMode);
					// The endpoint identity is a DNS claim built from the configured name,
					// whatever the address.
					Assert.Equal(TestCertificate.DnsName, configurator.GetEndpointIdentity("net.tcp://host/service").IdentityClaim.Resource);

					var validate = ServicePointManager.ServerCertificateValidationCallback;
					// The certificate is named for the configured DNS name, so a name mismatch is
					// forgiven, but a chain error is not; with no certificate, only a call with no
					// errors passes.
					Assert.True(validate(this, certificate.Certificate, null, SslPolicyErrors.RemoteCertificateNameMismatch));
					Assert.False(validate(this, certificate.Certificate, null, SslPolicyErrors.RemoteCertificateChainErrors));
					Assert.True(validate(this, null, null, SslPolicyErrors.None));
					Assert.False(validate(this, null, null, SslPolicyErrors.RemoteCertificateChainErrors));
					// Building a second configurator replaces the callback; with "other.test"
					// configured, the same name mismatch is now refused.
					new ClientCertificateSecuritySettingsConfigurator(certificate.Certificate.Thumbprint, "other.test");
					Assert.False(ServicePointManager.ServerCertificateValidationCallback(this, certificate.Certificate, null, SslPolicyErrors.RemoteCertificateNameMismatch));
				}
			}
			finally
			{
				ServicePointManager.ServerCertificateValidationCallback = previousCallback;
			}
		}

		[Fact]
		public void NullConfigurator_LeavesTheCredentialsAndGivesNoIdentity()
		{
			var credentials = new ClientCredentials();

			NullClientSideSecuritySettingsConfigurator.Instance.ConfigureClientCredentials(credentials);

			Assert.Null(credentials.ClientCertificate.Certificate);
			// The null configurator adds no certificate and supplies no endpoint identity.
			Assert.Null(NullClientSideSecuritySettingsConfigurator.Instance.GetEndpointIdentity("http://host/service"));
		}

		private sealed class CertificatePolicy : IAuthorizationPolicy
		{
			private readonly X509Certificate2 _certificate;

			public CertificatePolicy(X509Certificate2 certificate) => _certificate = certificate;

			public string Id => "test";

			public ClaimSet Issuer => ClaimSet.System;

			/// <summary>
			/// Adds the certificate's claim set to the evaluation; returning true marks the policy
			/// as finished.
			/// </summary>
			public bool Evaluate(EvaluationContext evaluationContext, ref object state)
			{
				evaluationContext.AddClaimSet(this, new X509CertificateClaimSet(_certificate));
				return true;
			}
		}

		/// <summary>
		/// A call is admitted only if the certificate carries every required usage: the first set
		/// is accepted, while the second set, which asks for KeyCertSign, is refused.
		/// </summary>
		[Theory]
		[InlineData(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, true)]
		[InlineData(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyCertSign, false)]
		public void AuthorizationManager_AdmitsAClientCertificateCarryingTheRequiredKeyUsages(X509KeyUsageFlags requiredUsages, bool admitted)
		{
			// Mono's WCF does not carry a client certificate to a service, so the call's security context is made here
			using (var certificate = new TestCertificate())
			{
				// The message carries a security context whose only policy yields the test
				// certificate's claims.
				var message = Message.CreateMessage(MessageVersion.Soap11, "test");
				message.Properties.Security = new SecurityMessageProperty
				{
					ServiceSecurityContext = new ServiceSecurityContext(AuthorizationContext.CreateDefaultAuthorizationContext(
						new List<IAuthorizationPolicy> { new CertificatePolicy(certificate.Certificate) }))
				};
				// The channel is never opened; it only gives the OperationContext a channel to be
				// created over.
				var channel = (IContextChannel)new ChannelFactory<IEchoService>(new BasicHttpBinding(), "http://127.0.0.1:1/unused").CreateChannel();
				var operationContext = new OperationContext(channel);
				// NonPublic is in the flags so the IncomingMessage setter can be reached, letting
				// the manager read the hand-made security context.
				typeof(OperationContext).GetProperty("IncomingMessage", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.SetValue(operationContext, message);

				var logger = new ListLogger();
				var validator = new X509CertificateUsagesValidator(requiredUsages);
				var manager = new CertificatesBasedServiceAuthorizationManager(validator, logger);

				Assert.Equal(admitted, validator.IsValid(certificate.Certificate));
				// Mono's base ServiceAuthorizationManager.CheckAccessCore refuses every call (.NET's admits), so here the manager stops there
				var baseAdmits = Type.GetType("Mono.Runtime") == null;
				// The manager admits only if both the base check and the usage validator admit;
				// the log entry appears only when the base check refused.
				Assert.Equal(baseAdmits && admitted, manager.CheckAccess(operationContext));
				Assert.Equal(baseAdmits ? new string[0] : new[] { "Base ServiceAuthorizationManager checks failed." }, logger.Messages);
			}
		}
	}
}
