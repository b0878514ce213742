using System;
using System.Linq;
using System.Runtime.InteropServices;
using Enterprise.Common.ActiveDirectory;
using Xunit;

namespace Enterprise.Common.Tests.ActiveDirectory
{
	public sealed class GroupMembersDataProviderTests
	{
		private readonly SampleDirectory _sample = new SampleDirectory();
		private readonly TestLogger _logger = new TestLogger();

		[Fact]
		public void TryGetGroupMembers_GivesUsersAndGroupsWithAskedAttributes()
		{
			var provider = new ActiveDirectoryGroupMembersDataProvider(_logger, _sample.Directory);

			Assert.True(provider.TryGetGroupMembers(_sample.Admins.ObjectGuid, new[] { "cn", "sAMAccountName" }, out var members));

			Assert.Equal(new[] { "John Doe", "Nested" }, members.Items.Select(item => item.GetStringAttribute("cn")));
			Assert.Equal(new[] { "jdoe", null }, members.Items.Select(item => item.GetStringAttribute("sAMAccountName")));
		}

		[Fact]
		public void TryGetGroupMembers_DirectoryErrorGivesFalseAndEmptyResult()
		{
			if (Type.GetType("Mono.Runtime") != null)
			{
				return; // Mono's DirectoryServicesCOMException.ExtendedErrorMessage, which this path logs, throws NotImplementedException
			}

			var provider = new ActiveDirectoryGroupMembersDataProvider(_logger, _sample.Directory);

			Assert.False(provider.TryGetGroupMembers(Guid.NewGuid(), new[] { "cn" }, out var members));
			Assert.Same(QueryResult.Empty, members);
		}

		[Fact]
		public void TryGetGroupMembers_OtherComErrorIsLoggedAndThrown()
		{
			var provider = new ActiveDirectoryGroupMembersDataProvider(_logger, _sample.Directory);
			_sample.Directory.IsActiveDirectoryAvailable = false;

			Assert.Throws<COMException>(() => provider.TryGetGroupMembers(_sample.Admins.ObjectGuid, new[] { "cn" }, out _));
			Assert.Contains(_logger.Messages, message => message.StartsWith("ProcessingError: Error processing AD group with guid = '" + _sample.Admins.ObjectGuid));
		}
	}
}
