/*
 * Read-only holder of a directory object's GUID, distinguished name and SID, all set in the
 * constructor; GetActiveDirectoryObject builds one from a search result item.
 */
using System;
using System.Security.Principal;

namespace Enterprise.Common.ActiveDirectory
{
	public sealed class ActiveDirectoryObject
	{
		public ActiveDirectoryObject(Guid objectGuid, string distinguishedName, SecurityIdentifier securityIdentifier)
		{
			ObjectGuid = objectGuid;
			DistinguishedName = distinguishedName;
			SecurityIdentifier = securityIdentifier;
		}

		public Guid ObjectGuid { get; }

		public string DistinguishedName { get; }

		public SecurityIdentifier SecurityIdentifier { get; }
	}
}
