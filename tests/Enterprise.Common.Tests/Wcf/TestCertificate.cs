/*
 * Loads a password-protected PKCS#12 certificate from embedded base64 text and adds it to the
 * current user's personal store. It is removed from the store again on Dispose. Each add or remove
 * opens the store for writing and closes it even when the change throws.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace Enterprise.Common.Tests.Wcf
{
	/// <summary>A self-signed certificate for "svc.test" (key usages: digital signature, key encipherment), kept in the current user's store while in use.</summary>
	internal sealed class TestCertificate : IDisposable
	{
		/// <summary>
		/// Expected by the security tests as the endpoint DNS identity and as the name the
		/// validation callback accepts.
		/// </summary>
		public const string DnsName = "svc.test";

		private const string Pfx = "MIIGIQIBAzCCBecGCSqGSIb3DQEHAaCCBdgEggXUMIIF0DCCAs8GCSqGSIb3DQEHBqCCAsAwggK8AgEAMIICtQYJKoZIhvcNAQcBMBwGCiqGSIb3DQEMAQMwDgQIpld/VQk8g1oCAggAgIICiEfqGTNFBf42v4DESRegMnpr/7IVLPG6QrviYtMSdqQupQk/NXa3Jpx+8199snk72St1fkzHvy5wEveGZo3zMZ+aqsrferMDez1/4Gghv5/I/xM/r8cETSLJwGDPWJgeQbtIhhR38OjjFtl9xJdA7ja1Xy9wYEFrwLRPN7lhAA26FWplDlB2PK1aAQPxkVtrGmN7FR/1T643iFb5Ff4B8W7dInU9F9UWktvWTRnfqFcwvSCGyd+ekQzOCo5EpmbP5QQf3hQRSgrCCQfxYZ2NylAHKq8nczQly1QeWb7z6vBBXaBBWW0dKrx/i550NFElBlDAM8Qjwz2WCJGnmJB0BKm7qQHhT18PEe9B3gP+sR656GCfp7Oz8B7QYGI0o9wQ9kNiwdDOIDjp1L6HV2Nw1eTs6UOZCIeFDdOmzL0s+tb7cB/u31pKBJtKJgn7CSC6Q/EvxOM+t4Y7kwnOYWgXEgkTt7WuQL2a0UwwGSFWjdXmmimUebFsCqb3OtMN6NQzWWHbYZseCSPcl7LBlOZoDd8pLUfnfJlLbyn2dLDnBt2W3/faYw6z6j4u0MXLu4CNTPAcPy+lt6RGrNKK6nwZ8x3GqmFeRJ4oQfIg5qIqiaE1D5gR6BJ5GelA238YC/pLaB+A9F104rwvMcoar2Og+XW6QmiQ21aiIx0QVnujHc2TIDIY15CoYwrHKyMJql/fLE7YG6K1r75OAoYs1yp03jdNdRlsYuY+FApf92UxzvBIbQ95Cez7yHpX1EL91T1MK0P7Ejn/OMiEqKTKAoZD2Bl49hrT8SCJ6MZU4A4n1x+GMtA0RR4ZIL7y81N4Hm1MjGc1M8a0MbeZ0u93jp8nFOZxGyFqlNjNZTCCAvkGCSqGSIb3DQEHAaCCAuoEggLmMIIC4jCCAt4GCyqGSIb3DQEMCgECoIICpjCCAqIwHAYKKoZIhvcNAQwBAzAOBAjSb6B7ql/iDwICCAAEggKAn3uopCKPljOrnMPaKiyamoZiwmLDKKqznyQWpscqS0VRlBDlVjg29Rqeq8CauEDIvlMZywK6fEboBe/kFbYFWeXfmlRvyufxap2unF/QXsNFf3fEYIBmy7iqplZvTGIMKSU0Sffn0c4hQ+RkM+jHXbJ1/FPeoXNA9birOOLgjSoDNY6oaR6QSSsirDTHLqZubbICM8FpgbJDC/On3GXp8W2n6SSDoQucV7eoJP02XlCSLFpktXy1q+yIASplAJho/Q5F6NiN8H5iQqkmGMSCwd2p3dx0AqwlD+LRKcdr4kdrqvoCaOdTyrmSxQC09L6WYXyDX/OGi4JWpIeU7beG1ZBz1lfgeMTF9kBLmIXM6txGBh/7n1XmGjmZID9xVIya0NPMLWyBtZ1QlWIcpVXXTNMvkVaBki6oKjGhCNVcYMKTpP/dUUQJwU4tjeMBHLGyklsk4gHZSCWaGhPm4C8xvQHeWbga9uREcoW6JJkkTqp4CVp8YmOIZ2PcZ2HM4L5h32TmDcSqfYOdem3Ldt4hB9aFdLw6gLSY1H9Mb4F6oTXncJxAWCsyaHwgSi/4lrOzb62a2RP5nLO/cP50SsTMuoQIEb7JHIqscqThHjCHEwOPUtoY0GskgXupiPebVtxGHYthJvDsWbNKaPc8WxWrfhnlhk6s3aIszRcr32/H1uMI5yRXUF87e81cQ8vui5zpLVIM5Zd5mkihvkIX32sH+hWQLIKJXZ1SY2aEWw9y1blfkyGgD5UEXVT6SiqXmfFNDWJcO3QvW6XZpUuBSy8eaKYJ9nFwASYleMz9XxS5gCLw+fx4CfumquBV4uTMvJTKpRQKb45OpFOelLXVZIYNxjElMCMGCSqGSIb3DQEJFTEWBBTx02fxXhPPBB8klFUMAZuHIK+9XDAxMCEwCQYFKw4DAhoFAAQUASgHDgoyCNb1uzsGW6z9ZMNhlgcECIMrES+b3omsAgIIAA==";

		public TestCertificate()
		{
			// PersistKeySet keeps the private key in its key container instead of deleting it when
			// the object is released, so the stored copy keeps its key.
			Certificate = new X509Certificate2(Convert.FromBase64String(Pfx), "test", X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable);
			// Added while the object exists so that code looking the certificate up by thumbprint
			// in the store can find it.
			Change(store => store.Add(Certificate));
		}

		public X509Certificate2 Certificate { get; }

		public void Dispose() => Change(store => store.Remove(Certificate));

		/// <summary>
		/// Opens the CurrentUser My store for writing, applies the change, and closes the store in
		/// finally.
		/// </summary>
		private static void Change(Action<X509Store> change)
		{
			var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
			store.Open(OpenFlags.ReadWrite);
			try
			{
				change(store);
			}
			finally
			{
				store.Close();
			}
		}
	}
}
