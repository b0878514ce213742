/*
 * Exercises the directory extension methods against an in-memory directory filled by
 * SampleDirectory. xUnit creates a new class instance per test, so a test that switches the
 * directory to unavailable or adds entries leaves other tests untouched. The tests cover display
 * names by GUID and SID, where failures give the resource error message instead of throwing, and
 * user lookup by domain and login. They also cover group lookups with LDAP special characters,
 * lookup by SID, the current-computer query, attribute queries by domain and configuration
 * partition discovery through RootDSE.
 */
using System;
using System.Linq;
using System.Security.Principal;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Tests.Core;
using Xunit;

namespace Enterprise.Common.Tests.ActiveDirectory
{
	public sealed class DirectoryEntryFactoryExtensionsTests
	{
		private readonly SampleDirectory _sample = new SampleDirectory();
		private readonly TestResources _resources = new TestResources();

		[Fact]
		public void GetDisplayNameWithDomain_ByGuidOrSid_BadOrUnknownObjectGivesResourceMessage()
		{
			var directory = _sample.Directory;

			Assert.Equal(@"corp.example\Nested", directory.GetDisplayNameWithDomain(_sample.Nested.ObjectGuid));
			Assert.Equal(@"corp.example\John Doe", directory.GetDisplayNameWithDomainOrErrorMessage(_sample.User.ObjectGuid.ToString(), _resources));
			// A string that does not parse as a GUID still gives the message rather than an
			// exception.
			Assert.Equal(SampleDirectory.ErrorMessage, directory.GetDisplayNameWithDomainOrErrorMessage("not a guid", _resources));
			// A new GUID names no entry, so the lookup fails with object-not-found and the method
			// turns that into the message.
			Assert.Equal(SampleDirectory.ErrorMessage, directory.GetDisplayNameWithDomainOrErrorMessage(Guid.NewGuid().ToString(), _resources));
			Assert.Equal(@"corp.example\John Doe", directory.GetDisplayNameWithDomainOrErrorMessageForSid("S-1-5-21-1-2-3-1001", _resources));
			Assert.Equal(SampleDirectory.ErrorMessage, directory.GetDisplayNameWithDomainOrErrorMessageForSid("S-1-5-21-1-2-3-9999", _resources));
		}

		[Fact]
		public void TryGetUserObjectGuidByDomainAndLogin_FindsUser_FalseWhenUserUnknownOrAdUnavailable()
		{
			var directory = _sample.Directory;

			Assert.True(directory.TryGetUserObjectGuidByDomainAndLogin("corp.example", "jdoe", directory, out var userGuid));
			Assert.Equal(_sample.User.ObjectGuid, userGuid);
			Assert.False(directory.TryGetUserObjectGuidByDomainAndLogin("corp.example", "nobody", directory, out userGuid));
			directory.IsActiveDirectoryAvailable = false;
			// With the directory unavailable, the lookup throws "server is not operational"
			// inside, and the method answers false instead of throwing.
			Assert.False(directory.TryGetUserObjectGuidByDomainAndLogin("corp.example", "jdoe", directory, out userGuid));
		}

		[Fact]
		public void GroupLookUps_EscapeLdapSpecialCharacters_AmbiguousNameThrows_ByCommonNameGivesAll()
		{
			// The name holds &, (, ) and *, which are special in LDAP filters; the lookup must
			// escape them, or * would act as a wildcard and the parentheses would break the
			// filter.
			Assert.Equal(_sample.Special.ObjectGuid, _sample.Directory.GetGroupsFromAd("R&D (EU)*").Single().ObjectGuid);
			Assert.Equal(new SecurityIdentifier("S-1-5-21-1-2-3-1103"), _sample.Directory.GetGroupSids("R&D (EU)*").Single());
			Assert.Equal(_sample.Special.DistinguishedName, _sample.Directory.GetGroupDistinguishedName("R&D (EU)*"));
			// Without the trailing star nothing matches, which shows the star was matched as a
			// literal character.
			Assert.Empty(_sample.Directory.GetGroupsFromAd("R&D (EU)"));
			Assert.Equal(
				new[] { "CN=Staff,OU=Groups,DC=corp,DC=example", "CN=Staff,DC=other,DC=example" },
				_sample.Directory.GetGroupDistinguishedNameByCommonName("Staff"));
			// Two groups share the common name Staff in different partitions, so the single-result
			// lookup refuses the ambiguity.
			Assert.Throws<InvalidOperationException>(() => _sample.Directory.GetGroupDistinguishedName("Staff"));
		}

		[Fact]
		public void TryGetObjectBySid_FindsObjectOrGivesFalse()
		{
			Assert.True(_sample.Directory.TryGetObjectBySid(new SecurityIdentifier("S-1-5-21-1-2-3-1001"), out var found));
			Assert.Equal(_sample.User.DistinguishedName, found.DistinguishedName);
			Assert.False(_sample.Directory.TryGetObjectBySid("S-1-5-21-1-2-3-9999", out found));
		}

		[Fact]
		public void GetCurrentComputerFromAd_NeedsExactlyOneComputerOfThisMachine()
		{
			var computer = AddComputer("This", "S-1-5-21-1-2-3-2001");
			Assert.Equal(computer.ObjectGuid, _sample.Directory.GetCurrentComputerFromAd().ObjectGuid);

			AddComputer("Clone", "S-1-5-21-1-2-3-2002");
			// A second computer with the same dNSHostName makes the match ambiguous, and the
			// method requires exactly one.
			Assert.Throws<ContractViolationException>(() => _sample.Directory.GetCurrentComputerFromAd());
		}

		[Fact]
		public void QueryAdMemberAttributesByParameter_InGlobalCatalogOrGivenDomain()
		{
			var directory = _sample.Directory;
			var attributes = new[] { "mail" };

			var inCatalog = directory.QueryAdMemberAttributesByParameter(directory, attributes, "sAMAccountName", "jdoe", AdMemberType.User);
			Assert.Equal("jdoe@corp.example", inCatalog["mail"].Single().GetString());
			// A query scoped to other.example does not find jdoe and gives null instead of a
			// result.
			Assert.Null(directory.QueryAdMemberAttributesByParameter(directory, attributes, "sAMAccountName", "jdoe", AdMemberType.User, "other.example"));
		}

		[Fact]
		public void Partitions_ComeFromRootDse_AndAreAvailableOnlyWhenThere()
		{
			var directory = _sample.Directory;
			var logger = new ListLogger();
			// configurationNamingContext on RootDSE is where the partition names are read from;
			// Services is derived by prefixing CN=Services.
			directory.RootDse.With("configurationNamingContext", "CN=Configuration," + SampleDirectory.Domain);

			Assert.Equal("CN=Configuration,DC=corp,DC=example", directory.GetConfigurationPartition());
			Assert.Equal("CN=Services,CN=Configuration,DC=corp,DC=example", directory.GetServicesPartition());
			// The partition is named in RootDSE, but no entry with that distinguished name exists
			// yet, so the check fails and logs.
			Assert.False(directory.CheckConfigurationPartitionAvailability(logger));
			Assert.Contains("Configuration partition does not exist.", logger.Messages);

			// Adding the entry lets the directory find the partition path, so the check now
			// passes.
			directory.Add("CN=Configuration," + SampleDirectory.Domain);
			Assert.True(directory.CheckConfigurationPartitionAvailability(logger));
			directory.IsActiveDirectoryAvailable = false;
			Assert.False(directory.CheckConfigurationPartitionAvailability(logger));
		}

		private ActiveDirectoryStub.InMemoryDirectoryEntry AddComputer(string name, string sid)
		{
			// dNSHostName is set to this machine's full name so that the current-computer query
			// matches it; objectSid is stored as raw bytes built by SampleDirectory.Sid.
			return _sample.Directory.Add($"CN={name},OU=Computers," + SampleDirectory.Domain).With("objectClass", "computer")
				.With("dNSHostName", HostAndDomainEnvironment.FullMachineName).With("objectSid", SampleDirectory.Sid(sid));
		}
	}
}
