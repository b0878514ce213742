using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace Enterprise.Common.Services.Wcf
{
	/// <summary>
	/// Accepts a certificate whose key usage extension carries all the required key usages.
	/// </summary>
	public sealed class X509CertificateUsagesValidator
	{
		public X509CertificateUsagesValidator(X509KeyUsageFlags requiredKeyUsages)
		{
			_requiredKeyUsages = requiredKeyUsages;
		}

		public bool IsValid(X509Certificate2 certificate)
		{
			// SingleOrDefault throws if the certificate carries more than one key usage extension.
			var keyUsageExtension = certificate.Extensions.OfType<X509KeyUsageExtension>().SingleOrDefault();
			// A certificate without the key usage extension fails; every required flag must be
			// present, and extra flags do not matter.
			return keyUsageExtension != null && (keyUsageExtension.KeyUsages & _requiredKeyUsages) == _requiredKeyUsages;
		}

		private readonly X509KeyUsageFlags _requiredKeyUsages;
	}
}
