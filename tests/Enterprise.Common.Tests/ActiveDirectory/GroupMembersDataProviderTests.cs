/*
 * Checks that the group members provider returns the Admins members, a user and a nested group,
 * each carrying the requested cn attribute, and reports success.
 */
using System.Linq;
using Enterprise.Common.ActiveDirectory;
using Enterprise.Common.Tests.Logging;
using Xunit;

namespace Enterprise.Common.Tests.ActiveDirectory
{
	public sealed class GroupMembersDataProviderTests
	{
		private readonly SampleDirectory _sample = new SampleDirectory();
		private readonly RecordingComponentLogger<ActiveDirectoryLoggerEventType> _logger = new RecordingComponentLogger<ActiveDirectoryLoggerEventType>();

		[Fact]
		public void TryGetGroupMembers_GivesUsersAndGroupsWithAskedAttributes()
		{
			var provider = new ActiveDirectoryGroupMembersDataProvider(_logger, _sample.Directory);

			Assert.True(provider.TryGetGroupMembers(_sample.Admins.ObjectGuid, new[] { "cn" }, out var members));
			// The order checked is the order in which the provider returns the members.
			Assert.Equal(new[] { "John Doe", "Nested" }, members.Items.Select(item => item.GetStringAttribute("cn")));
		}
	}
}
