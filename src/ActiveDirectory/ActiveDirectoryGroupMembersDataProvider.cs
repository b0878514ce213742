/*
 * Loads the members of an Active Directory group identified by its GUID and returns chosen
 * attributes for each member whose object class is user or group. TryGetGroupMembers first binds
 * the group through the Global Catalog to read its distinguished name. It then binds the group
 * again by that name, reads its "member" values and binds each member as its own entry. Every
 * entry is disposed before the method returns, so the result is built eagerly while the entries
 * are still open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Enterprise.Common.Collections;
using Enterprise.Common.Logging;

namespace Enterprise.Common.ActiveDirectory
{
	public sealed class ActiveDirectoryGroupMembersDataProvider : IGroupMembersDataProvider
	{
		private readonly IDirectoryEntryFactory _directoryEntryFactory;
		private readonly IComponentLogger<ActiveDirectoryLoggerEventType> _logger;

		public ActiveDirectoryGroupMembersDataProvider(
			IComponentLogger<ActiveDirectoryLoggerEventType> logger, IDirectoryEntryFactory directoryEntryFactory)
		{
			_logger = logger;
			_directoryEntryFactory = directoryEntryFactory;
		}

		public bool TryGetGroupMembers(Guid groupGuid, string[] membersAttributesToLoad, out QueryResult groupMembers)
		{
			try
			{
				var distinguishedName = GetGroupDistinguishedName(groupGuid);
				groupMembers = GetGroupMembers(distinguishedName, membersAttributesToLoad);

				return true;
			}
			catch (System.DirectoryServices.DirectoryServicesCOMException exception)
			{
				// Directory errors end here as a false return with an empty result.
				// DirectoryServicesCOMException derives from COMException, so this catch must stay
				// ahead of the COMException one, or directory errors would be rethrown.
				_logger.Write(
					string.Format("Error processing AD group with guid = '{0}', error is '{1}'", groupGuid,
					exception.ExtendedErrorMessage),
					ActiveDirectoryLoggerEventType.ProcessingError);
				
				groupMembers = QueryResult.Empty;

				return false;
			}
			catch (COMException exception)
			{
				_logger.Write(
					string.Format("Error processing AD group with guid = '{0}', error is '{1}'", groupGuid, exception.Message),
					ActiveDirectoryLoggerEventType.ProcessingError);

				throw;
			}
		}

		private QueryResult GetGroupMembers(string distinguishedName, string[] membersAttributesToLoad)
		{
			// Each "member" value is a distinguished name that is bound as a separate entry, and
			// the disposable collection releases them all when the block ends.
			using (var directoryEntry = CreateDirectoryEntry(distinguishedName))
			using (var groupMembers = GetGroupMembers(directoryEntry).Select(CreateDirectoryEntry).ToDisposableCollection())
			{
				// ToArray runs inside the using blocks, so every member's properties are read
				// before the entries are disposed.
				return new QueryResult(
					groupMembers
						.Where(IsUserOrGroup)
						.Select(groupMember => GetProperties(membersAttributesToLoad, groupMember)).ToArray());
			}
		}

		private static IEnumerable<string> GetGroupMembers(IDirectoryEntry directoryEntry)
		{
			return directoryEntry.Properties["member"].Values.Select(value => value.GetString());
		}

		private static bool IsUserOrGroup(IDirectoryEntry directoryEntry)
		{
			// objectClass holds several values, so the test looks for either name anywhere among
			// them.
			var objectClass = directoryEntry.Properties["objectClass"].GetStringValues().ToArray();

			return objectClass.Contains("user") || objectClass.Contains("group");
		}

		private static Dictionary<string, AdPropertyValue[]> GetProperties(IEnumerable<string> membersAttributesToLoad, IDirectoryEntry directoryEntry)
		{
			// Keys keep the caller's spelling, while the lookup uses the lowercased name. A name
			// repeated exactly in membersAttributesToLoad makes ToDictionary throw.
			return membersAttributesToLoad.ToDictionary(attribute => attribute,
				attribute => directoryEntry.Properties[attribute.ToLowerInvariant()].Values.ToArray());
		}

		private IDirectoryEntry CreateDirectoryEntry(string memberPath)
		{
			return _directoryEntryFactory.CreateDirectoryEntry(memberPath.ToLdapPath());
		}

		private string GetGroupDistinguishedName(Guid groupGuid)
		{
			using (var directoryEntry = _directoryEntryFactory.SearchInGlobalCatalogByGuid(groupGuid))
			{
				return directoryEntry.Properties["distinguishedName"].Value.GetString();
			}
		}
	}
}
