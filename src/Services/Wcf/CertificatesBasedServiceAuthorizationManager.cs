/*
 * Authorizes WCF calls by client certificate. The standard ServiceAuthorizationManager checks run
 * first, and a failure there is logged and denied. On success, the caller's single X.509
 * certificate claim set is found, and its certificate is passed to the usages validator, whose
 * answer is the result.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using Enterprise.Common.Logging;

namespace Enterprise.Common.Services.Wcf
{
	public sealed class CertificatesBasedServiceAuthorizationManager : ServiceAuthorizationManager
	{
		public CertificatesBasedServiceAuthorizationManager(X509CertificateUsagesValidator x509CertificateUsagesValidator, IComponentLogger logger)
		{
			_x509CertificateUsagesValidator = x509CertificateUsagesValidator;
			_logger = logger;
		}

		protected override bool CheckAccessCore(OperationContext operationContext)
		{
			if (!base.CheckAccessCore(operationContext))
			{
				_logger.WriteError("Base ServiceAuthorizationManager checks failed.");
				return false;
			}

			// Single throws if the security context holds no X.509 certificate claim set, or more
			// than one.
			var clientCertificate = operationContext.ServiceSecurityContext.AuthorizationContext.ClaimSets
				.OfType<System.IdentityModel.Claims.X509CertificateClaimSet>().Single()
				.X509Certificate;

			return _x509CertificateUsagesValidator.IsValid(clientCertificate);
		}

		private readonly IComponentLogger _logger;
		private readonly X509CertificateUsagesValidator _x509CertificateUsagesValidator;
	}
}
