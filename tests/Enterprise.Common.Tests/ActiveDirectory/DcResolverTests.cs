/*
 * Tests the domain controller resolvers. The configured-DC resolver puts its server only into
 * paths that name none and returns true then; paths that already name a server come back unchanged
 * with false. The aggregator uses the configured DC while a loopback TCP listener answers on its
 * port. After the listener stops, and on Windows only, selecting again must switch to the
 * calculated resolver's DC.
 */
using System;
using System.Net;
using System.Net.Sockets;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Tests.Core;
using Xunit;

namespace Enterprise.Common.Tests.ActiveDirectory
{
	public sealed class DcResolverTests
	{
		[Theory]
		[InlineData("dc1.corp", "GC:", true, "GC://dc1.corp")]
		[InlineData("dc1.corp", "LDAP://CN=John Doe,DC=corp", true, "LDAP://dc1.corp/CN=John Doe,DC=corp")]
		[InlineData("dc1.corp", "LDAP://dc2.corp/CN=John Doe,DC=corp", false, "LDAP://dc2.corp/CN=John Doe,DC=corp")]
		[InlineData("dc1.corp", "LDAP://dc2.corp", false, "LDAP://dc2.corp")]
		public void LdapDcResolverWithConfiguredDc_PutsDcIntoPathsWithoutServer(string dc, string path, bool resolved, string expected)
		{
			Assert.Equal(resolved, new LdapDcResolverWithConfiguredDc(dc).TryResolveDc(path, out var result));
			Assert.Equal(expected, result);
		}

		[Fact]
		public void Aggregator_UsesConfiguredDcWhileItIsAvailable_ElseCalculatedOne()
		{
			var logger = new ListLogger();
			// Port 0 lets the system pick a free port; LocalEndpoint is read after Start to learn
			// which one.
			var listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			var configuredDc = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;

			// DsGetDcName computes the other DC on Windows only.
			var calculated = Environment.OSVersion.Platform == PlatformID.Win32NT ? new RefreshableLdapDcResolverWithCalculatedDc(logger, false) : null;
			var aggregator = new LdapDcResolverAggregatorWithAvailabilitySelection(new LdapDcResolverWithConfiguredDc(configuredDc), calculated, logger);

			Assert.True(aggregator.TryResolveDc("LDAP://RootDSE", out var path));
			Assert.Equal($"LDAP://{configuredDc}/RootDSE", path);

			// With the listener stopped, the configured DC no longer accepts connections, which is
			// what should make the aggregator fall back to the calculated DC.
			listener.Stop();
			if (calculated != null)
			{
				aggregator.SelectAvailableDomainController();
				Assert.Equal(calculated.DcName, aggregator.DcName);
			}
		}
	}
}
