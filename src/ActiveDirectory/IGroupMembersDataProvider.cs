using System;

namespace Enterprise.Common.ActiveDirectory
{
	public interface IGroupMembersDataProvider
	{
		/// <summary>
		/// The users and groups among the members of the group, each with the asked attributes; false when the directory fails.
		/// </summary>
		bool TryGetGroupMembers(Guid groupGuid, string[] membersAttributesToLoad, out QueryResult groupMembers);
	}
}
