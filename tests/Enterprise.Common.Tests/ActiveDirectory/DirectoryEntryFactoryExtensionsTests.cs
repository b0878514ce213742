using System;
using System.Linq;
using System.Security.Principal;
using Enterprise.Common.ActiveDirectory;
using Xunit;

namespace Enterprise.Common.Tests.ActiveDirectory
{
	public sealed class DirectoryEntryFactoryExtensionsTests
	{
		private readonly SampleDirectory _sample = new SampleDirectory();
		private readonly TestResources _resources = new TestResources();

		[Fact]
		public void GetDisplayNameWithDomain_GivesDnsDomainAndDisplayNameElseCommonName()
		{
			Assert.Equal(@"corp.example\John Doe", _sample.Directory.GetDisplayNameWithDomain(_sample.User.ObjectGuid));
			Assert.Equal(@"corp.example\Nested", _sample.Directory.GetDisplayNameWithDomain(_sample.Nested.ObjectGuid));
		}

		[Fact]
		public void GetDisplayNameWithDomainOrErrorMessage_ByGuidString_BadOrUnknownGuidGivesResourceMessage()
		{
			Assert.Equal(@"corp.example\John Doe", _sample.Directory.GetDisplayNameWithDomainOrErrorMessage(_sample.User.ObjectGuid.ToString(), _resources));
			Assert.Equal(SampleDirectory.ErrorMessage, _sample.Directory.GetDisplayNameWithDomainOrErrorMessage("not a guid", _resources));
			Assert.Equal(SampleDirectory.ErrorMessage, _sample.Directory.GetDisplayNameWithDomainOrErrorMessage(Guid.NewGuid().ToString(), _resources));
		}

		[Fact]
		public void GetDisplayNameWithDomainOrErrorMessageForSid_UnknownSidGivesResourceMessage()
		{
			Assert.Equal(@"corp.example\John Doe", _sample.Directory.GetDisplayNameWithDomainOrErrorMessageForSid("S-1-5-21-1-2-3-1001", _resources));
			Assert.Equal(SampleDirectory.ErrorMessage, _sample.Directory.GetDisplayNameWithDomainOrErrorMessageForSid("S-1-5-21-1-2-3-9999", _resources));
		}

		[Fact]
		public void GetDisplayNameWithDomainOrErrorMessage_OtherDirectoryErrorsGoThrough()
		{
			_sample.Directory.IsActiveDirectoryAvailable = false;

			Assert.True(ActiveDirectoryExceptionHandler.ContainsServerIsNotOperationalErrorCode(Record.Exception(
				() => _sample.Directory.GetDisplayNameWithDomainOrErrorMessage(_sample.User.ObjectGuid.ToString(), _resources))));
		}

		[Fact]
		public void TryGetUserObjectGuidByDomainAndLogin_FindsUser_FalseWhenAdUnavailableOrUserOrDomainUnknown()
		{
			var directory = _sample.Directory;

			Assert.True(directory.TryGetUserObjectGuidByDomainAndLogin("corp.example", "jdoe", directory, out var userGuid));
			Assert.Equal(_sample.User.ObjectGuid, userGuid);
			Assert.False(directory.TryGetUserObjectGuidByDomainAndLogin("corp.example", "nobody", directory, out userGuid));
			Assert.False(directory.TryGetUserObjectGuidByDomainAndLogin("unknown.example", "jdoe", directory, out userGuid));
			directory.IsActiveDirectoryAvailable = false;
			Assert.False(directory.TryGetUserObjectGuidByDomainAndLogin("corp.example", "jdoe", directory, out userGuid));
			Assert.Equal(Guid.Empty, userGuid);
		}

		[Fact]
		public void GroupLookUps_EscapeLdapSpecialCharactersInTheName()
		{
			var group = _sample.Directory.GetGroupsFromAd("R&D (EU)*").Single();

			Assert.Equal(_sample.Special.ObjectGuid, group.ObjectGuid);
			Assert.Equal(_sample.Special.DistinguishedName, group.DistinguishedName);
			Assert.Equal(new SecurityIdentifier("S-1-5-21-1-2-3-1103"), _sample.Directory.GetGroupSids("R&D (EU)*").Single());
			Assert.Equal(_sample.Special.DistinguishedName, _sample.Directory.GetGroupDistinguishedName("R&D (EU)*"));
			Assert.Empty(_sample.Directory.GetGroupsFromAd("R&D (EU)"));
		}

		[Fact]
		public void GetGroupDistinguishedName_AmbiguousNameThrows_ByCommonNameGivesAll()
		{
			Assert.Equal(
				new[] { "CN=Staff,OU=Groups,DC=corp,DC=example", "CN=Staff,DC=other,DC=example" },
				_sample.Directory.GetGroupDistinguishedNameByCommonName("Staff"));
			Assert.Throws<InvalidOperationException>(() => _sample.Directory.GetGroupDistinguishedName("Staff"));
		}

		[Fact]
		public void EscapeLdapString_EscapesRfc4515Characters()
		{
			Assert.Equal(@"a\2ab\28c\29d\5ce\00f", ActiveDirectoryHelper.EscapeLdapString("a*b(c)d\\e\0f"));
		}

		[Fact]
		public void TryGetObjectBySid_FindsObjectOrGivesFalse()
		{
			Assert.True(_sample.Directory.TryGetObjectBySid(new SecurityIdentifier("S-1-5-21-1-2-3-1001"), out var found));
			Assert.Equal(_sample.User.DistinguishedName, found.DistinguishedName);
			Assert.False(_sample.Directory.TryGetObjectBySid("S-1-5-21-1-2-3-9999", out found));
			Assert.Null(found);
		}

		[Fact]
		public void GetCurrentComputerFromAd_NeedsExactlyOneComputerOfThisMachine()
		{
			var directory = _sample.Directory;
			Assert.Throws<ContractViolationException>(() => directory.GetCurrentComputerFromAd());

			var computer = directory.Add("CN=This,OU=Computers," + SampleDirectory.Domain).With("objectClass", "top", "computer")
				.With("dNSHostName", HostAndDomainEnvironment.FullMachineName).With("objectSid", SampleDirectory.Sid("S-1-5-21-1-2-3-2001"));
			Assert.Equal(computer.ObjectGuid, directory.GetCurrentComputerFromAd().ObjectGuid);

			directory.Add("CN=Clone,OU=Computers," + SampleDirectory.Domain).With("objectClass", "computer")
				.With("dNSHostName", HostAndDomainEnvironment.FullMachineName).With("objectSid", SampleDirectory.Sid("S-1-5-21-1-2-3-2002"));
			Assert.Throws<ContractViolationException>(() => directory.GetCurrentComputerFromAd());
		}

		[Fact]
		public void QueryAdMemberAttributesByParameter_InGlobalCatalogOrGivenDomain()
		{
			var directory = _sample.Directory;
			var attributes = new[] { "mail", "telephoneNumber" };

			var inCatalog = directory.QueryAdMemberAttributesByParameter(directory, attributes, "sAMAccountName", "jdoe", AdMemberType.User);
			Assert.Equal("jdoe@corp.example", inCatalog["mail"].Single().GetString());
			Assert.Empty(inCatalog["telephoneNumber"]);
			Assert.NotNull(directory.QueryAdMemberAttributesByParameter(directory, attributes, "mail", "jdoe@corp.example", AdMemberType.User, "corp.example"));
			Assert.Null(directory.QueryAdMemberAttributesByParameter(directory, attributes, "sAMAccountName", "jdoe", AdMemberType.User, "other.example"));
		}

		[Fact]
		public void Partitions_ComeFromRootDse()
		{
			_sample.Directory.RootDse.With("configurationNamingContext", "CN=Configuration," + SampleDirectory.Domain);

			Assert.Equal("CN=Configuration,DC=corp,DC=example", _sample.Directory.GetConfigurationPartition());
			Assert.Equal("CN=Services,CN=Configuration,DC=corp,DC=example", _sample.Directory.GetServicesPartition());
		}

		[Fact]
		public void CheckConfigurationPartitionAvailability_TrueOnlyWhenThePartitionIsThere()
		{
			var directory = _sample.Directory;
			var logger = new TestLogger();
			Assert.False(directory.CheckConfigurationPartitionAvailability(logger)); // RootDSE names no configuration partition

			directory.RootDse.With("configurationNamingContext", "CN=Configuration," + SampleDirectory.Domain);
			Assert.False(directory.CheckConfigurationPartitionAvailability(logger));
			Assert.Contains("Configuration partition does not exist.", logger.Messages);

			directory.Add("CN=Configuration," + SampleDirectory.Domain);
			Assert.True(directory.CheckConfigurationPartitionAvailability(logger));

			directory.IsActiveDirectoryAvailable = false;
			Assert.False(directory.CheckConfigurationPartitionAvailability(logger));
		}
	}
}
