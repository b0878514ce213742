using System;
using System.Net;
using System.Net.Sockets;
using Enterprise.Common.ActiveDirectory;
using Xunit;

namespace Enterprise.Common.Tests.ActiveDirectory
{
	public sealed class DcResolverTests
	{
		[Theory]
		[InlineData("dc1.corp", "GC:", true, "GC://dc1.corp")]
		[InlineData("dc1.corp", "LDAP:", true, "LDAP://dc1.corp")]
		[InlineData("dc1.corp", "LDAP://CN=John Doe,DC=corp", true, "LDAP://dc1.corp/CN=John Doe,DC=corp")]
		[InlineData("dc1.corp", "GC://<GUID=0a0b>", true, "GC://dc1.corp/<GUID=0a0b>")]
		[InlineData("dc1.corp", "LDAP://dc2.corp/CN=John Doe,DC=corp", false, "LDAP://dc2.corp/CN=John Doe,DC=corp")]
		[InlineData("", "LDAP://CN=John Doe,DC=corp", false, "LDAP://CN=John Doe,DC=corp")]
		public void LdapDcResolverWithConfiguredDc_PutsDcIntoPathsWithoutServer(string dc, string path, bool resolved, string expected)
		{
			Assert.Equal(resolved, new LdapDcResolverWithConfiguredDc(dc).TryResolveDc(path, out var result));
			Assert.Equal(expected, result);
		}

		[Fact]
		public void Aggregator_UsesConfiguredDcWhileItIsAvailable_ElseCalculatedOne()
		{
			var logger = new TestLogger();
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var configuredDc = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;

			// DsGetDcName (Netapi32) computes the other DC: a resolver of it can be made on Windows only.
			var calculated = Environment.OSVersion.Platform == PlatformID.Win32NT ? new RefreshableLdapDcResolverWithCalculatedDc(logger, false) : null;
			var aggregator = new LdapDcResolverAggregatorWithAvailabilitySelection(new LdapDcResolverWithConfiguredDc(configuredDc), calculated, logger);

			Assert.Equal(configuredDc, aggregator.DcName);
			Assert.True(aggregator.TryResolveDc("LDAP://RootDSE", out var path));
			Assert.Equal($"LDAP://{configuredDc}/RootDSE", path);
			Assert.Contains($"Ldap path resolver is using '{configuredDc}' Domain Controller", logger.Messages);

			listener.Stop();
			if (calculated != null)
			{
				aggregator.SelectAvailableDomainController();
				Assert.Equal(calculated.DcName, aggregator.DcName);
			}
		}
	}
}
