/*
 * Extension methods on IDirectoryEntryFactory that turn common Active Directory questions into
 * GUID bindings or Global Catalog queries. They resolve display names, find users by domain and
 * login, find groups, SIDs and the local computer, and read the configuration and services
 * partitions. Most lookups build an LDAP filter with the value escaped by
 * ActiveDirectoryHelper.EscapeLdapString and map the result rows to ActiveDirectoryObject. The Try
 * and OrErrorMessage variants turn expected failures such as a missing object into false or a
 * localized message, while other errors propagate. Entries bound only for a method's own use are
 * disposed before it returns.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Enterprise.Common.Collections;
using Enterprise.Common.ExtensionAlgorithms;
using Enterprise.Common.Localizing;
using Enterprise.Common.Logging;

namespace Enterprise.Common.ActiveDirectory
{
	public static class DirectoryEntryFactoryExtensions
	{
		/// <summary>
		/// GetServicesPartition puts this in front of the configuration partition, so
		/// "CN=Configuration,DC=corp" becomes "CN=Services,CN=Configuration,DC=corp".
		/// </summary>
		internal const string ServicesPartitionDirectory = "CN=Services";

		#region SearchInGlobalCatalogByGuid

		public static IDirectoryEntry SearchInGlobalCatalogByGuid(this IDirectoryEntryFactory directoryEntryFactory, Guid guid)
		{
			// The caller owns the returned entry and must dispose it. Binding by GUID does not
			// depend on the object's current name or location.
			return directoryEntryFactory.CreateDirectoryEntry($"GC://<GUID={guid}>");
		}

		#endregion

		#region GetDisplayNameWithDomain

		public static string GetDisplayNameWithDomain(this IDirectoryEntryFactory directoryEntryFactory, Guid guid)
		{
			using (var entry = directoryEntryFactory.SearchInGlobalCatalogByGuid(guid))
			{
				return entry.GetDisplayName();
			}
		}

		public static string GetDisplayNameWithDomainOrErrorMessage(
			this IDirectoryEntryFactory directoryEntryFactory, string guidString, IResourceProvider resourceProvider)
		{
			// The message is fetched before any check, so it is read even when the name resolves.
			var errorMessageAdObjectCannotBeResolved = resourceProvider.GetString_AdObjectsList_ObjectCannotBeResolved();

			// A string that is not a GUID returns the message without touching the directory.
			if (!Guid.TryParse(guidString, out var itemGuid))
			{
				return errorMessageAdObjectCannotBeResolved;
			}

			return GetDisplayNameWithDomainOrErrorMessage(() => directoryEntryFactory.SearchInGlobalCatalogByGuid(itemGuid), resourceProvider);
		}

		public static string GetDisplayNameWithDomainOrErrorMessageForSid(
			this IDirectoryEntryFactory directoryEntryFactory, string sidString, IResourceProvider resourceProvider)
		{
			var errorMessageAdObjectCannotBeResolved = resourceProvider.GetString_AdObjectsList_ObjectCannotBeResolved();

			ActiveDirectoryObject activeDirectoryObject;
			// The SID is first resolved to an object through a Global Catalog query. That object's
			// GUID then goes through the same binding path the GUID overload uses.
			if (!directoryEntryFactory.TryGetObjectBySid(sidString, out activeDirectoryObject))
			{
				return errorMessageAdObjectCannotBeResolved;
			}

			return GetDisplayNameWithDomainOrErrorMessage(
				() => directoryEntryFactory.SearchInGlobalCatalogByGuid(activeDirectoryObject.ObjectGuid),
				resourceProvider);
		}

		private static string GetDisplayNameWithDomainOrErrorMessage(Func<IDirectoryEntry> getDirectoryEntry, IResourceProvider resourceProvider)
		{
			var errorMessageAdObjectCannotBeResolved = resourceProvider.GetString_AdObjectsList_ObjectCannotBeResolved();

			// Only errors carrying the object-not-found code are swallowed, so an unreachable
			// server or any other failure still reaches the caller.
			try
			{
				using (var entry = getDirectoryEntry())
				{
					// A null entry counts as unresolved rather than as an error.
					if (entry != null)
					{
						return entry.GetDisplayName();
					}
				}
			}
			catch (Exception exception) when (ActiveDirectoryExceptionHandler.ContainsObjectNotFoundInAdErrorCode(exception))
			{
			}

			return errorMessageAdObjectCannotBeResolved;
		}

		#endregion

		#region TryGetUserObjectGuidByDomainAndLogin

		public static bool TryGetUserObjectGuidByDomainAndLogin(
			this IDirectoryEntryFactory directoryEntryFactory,
			string domain,
			string login,
			IActiveDirectoryPartitionResolver adPartitionResolver,
			out Guid userGuid)
		{
			// When no directory is reachable, the method reports failure at once without querying.
			if (!adPartitionResolver.IsActiveDirectoryAvailable)
			{
				userGuid = Guid.Empty;
				return false;
			}

			try
			{
				userGuid = directoryEntryFactory.GetAdMemberObjectGuidByDomainAndLogin(domain, login, adPartitionResolver, AdMemberType.User);
				return true;
			}
			catch (Exception exception) when (exception is ActiveDirectoryUserNotFoundException || ActiveDirectoryExceptionHandler.ContainsServerIsNotOperationalErrorCode(exception))
			{
				// This filtered catch comes before the COMException catch. As a result, a
				// server-not-operational COM error becomes false rather than being wrapped.
				// Non-COM exceptions other than these two propagate unchanged.
				userGuid = Guid.Empty;
				return false;
			}
			catch (COMException exception)
			{
				// Any other COM error is wrapped, with its code printed in uppercase hex. For
				// example, an ErrorCode of -1 prints as FFFFFFFF.
				throw new HumanReadableException(string.Format(CultureInfo.CurrentCulture, "Cannot get user object. Error code: {0:X}.", exception.ErrorCode), exception);
			}
		}

		#endregion

		#region GetGroupsFromAd

		public static ActiveDirectoryObject[] GetGroupsFromAd(this IDirectoryEntryFactory directoryEntryFactory, string groupName)
		{
			// Several groups can share a common name, so every match is returned.
			return directoryEntryFactory.QueryInGlobalCatalog(
				$"(&(objectCategory=group)(objectClass=group)(cn={ActiveDirectoryHelper.EscapeLdapString(groupName)}))",
				QueryResultExtensions.ActiveDirectoryObjectAttributes)
				.Items
				.Select(queryResult => queryResult.GetActiveDirectoryObject())
				.ToArray();
		}

		#endregion

		#region TryGetObjectBySid

		public static bool TryGetObjectBySid(this IDirectoryEntryFactory directoryEntryFactory, SecurityIdentifier objectSid,
			out ActiveDirectoryObject activeDirectoryObject)
		{
			return directoryEntryFactory.TryGetObjectBySid(objectSid.ToString(), out activeDirectoryObject);
		}

		public static bool TryGetObjectBySid(this IDirectoryEntryFactory directoryEntryFactory, string objectSid, out ActiveDirectoryObject activeDirectoryObject)
		{
			// A null SID string becomes an empty filter value. SingleOrDefault yields null when
			// nothing matches and throws InvalidOperationException when more than one object
			// matches.
			activeDirectoryObject = directoryEntryFactory.QueryInGlobalCatalog($"objectSid={ActiveDirectoryHelper.EscapeLdapString(objectSid ?? string.Empty)}", QueryResultExtensions.ActiveDirectoryObjectAttributes).Items.Select(queryResult => queryResult.GetActiveDirectoryObject()).SingleOrDefault();
			return activeDirectoryObject != null;
		}

		#endregion

		public static ActiveDirectoryObject GetCurrentComputerFromAd(this IDirectoryEntryFactory directoryEntryFactory)
		{
			// The machine is matched by its fully qualified DNS host name.
			var computers = directoryEntryFactory.QueryInGlobalCatalog(
				$"(&(objectClass=computer)(dNSHostName={ActiveDirectoryHelper.EscapeLdapString(HostAndDomainEnvironment.FullMachineName)}))",
				QueryResultExtensions.ActiveDirectoryObjectAttributes)
				.Items
				.Select(queryResult => queryResult.GetActiveDirectoryObject())
				.ToArray();

			// Both zero and several matches fail. The message joins the distinguished names found
			// with ";", so it is empty when nothing matched.
			if (computers.Length != 1)
			{
				throw new ContractViolationException("Unexpected computers in AD :" + computers.Select(item => item.DistinguishedName).JoinToString(";"));
			}

			return computers.Single();
		}

		#region QueryAdMemberAttribute

		/// <summary>
		/// Builds (&amp;(objectCategory=T)(objectClass=T)(name=value)), where T is the enum
		/// member's name and only the value is escaped. An empty domain queries the Global Catalog;
		/// otherwise the partition resolver targets that domain. The method returns null when
		/// nothing matches and throws when several rows match.
		/// </summary>
		[return: NullIsOk]
		public static Dictionary<string, AdPropertyValue[]> QueryAdMemberAttributesByParameter(this IDirectoryEntryFactory directoryEntryFactory, IActiveDirectoryPartitionResolver adPartitionResolver,
			string[] attributes, string parameterName, string parameterValue, AdMemberType adMemberType, string domain = "")
		{
			string filter = $"(&(objectCategory={adMemberType})(objectClass={adMemberType})({parameterName}={ActiveDirectoryHelper.EscapeLdapString(parameterValue)}))";
			var queryResult = string.IsNullOrEmpty(domain) ? 
				directoryEntryFactory.QueryInGlobalCatalog(filter, attributes) :
				directoryEntryFactory.QueryInSpecifiedDomain(adPartitionResolver, filter, attributes, domain);
			return queryResult.Items.SingleOrDefault();
		}

		private static AdPropertyValue QueryAdMemberAttribute(IDirectoryEntryFactory directoryEntryFactory,
			IActiveDirectoryPartitionResolver adPartitionResolver, string attribute, string domain, string login, AdMemberType adMemberType)
			{
				// Looks the member up by sAMAccountName in the given domain, or in the whole
				// Global Catalog when domain is empty.
				var result = directoryEntryFactory.QueryAdMemberAttributesByParameter(adPartitionResolver, new[] {attribute}, "sAMAccountName", login, adMemberType, domain);
				// Either no match, or an attribute with zero or several values, raises
				// ActiveDirectoryUserNotFoundException, whatever the member type.
				// TryGetUserObjectGuidByDomainAndLogin turns that exception into false.
				if (result == null || result[attribute].Length != 1)
				{
					throw new ActiveDirectoryUserNotFoundException(domain, login);
				}
				return result[attribute].Single();
			}

		private static Guid GetAdMemberObjectGuidByDomainAndLogin(
			this IDirectoryEntryFactory directoryEntryFactory, string domain, string login, IActiveDirectoryPartitionResolver adPartitionResolver, AdMemberType adMemberType)
		{
			var result = QueryAdMemberAttribute(directoryEntryFactory, adPartitionResolver, "objectGUID", domain, login, adMemberType);
			// The raw objectGUID attribute value is converted through GetGuid.
			return result.GetGuid();
		}

		#endregion

		public static string GetConfigurationPartition(this IDirectoryEntryFactory directoryEntryFactory)
		{
			// RootDSE exposes the naming contexts, and configurationNamingContext holds the
			// distinguished name of the configuration partition.
			return directoryEntryFactory.GetPartition("LDAP://RootDSE", "configurationNamingContext");
		}

		public static string GetServicesPartition(this IDirectoryEntryFactory directoryEntryFactory)
		{
			var configurationPartition = directoryEntryFactory.GetConfigurationPartition();

			return $"{ServicesPartitionDirectory},{configurationPartition}";
		}

		public static string GetPartition(this IDirectoryEntryFactory directoryEntryFactory, string path, string namingContext)
		{
			using (var entry = directoryEntryFactory.CreateDirectoryEntry(path))
			{
				// The entry is disposed once the value is read. A missing value is handled by
				// GetMandatoryPropertyValue.
				return entry.GetMandatoryPropertyValue(namingContext).GetString();
			}
		}

		#region checkConfigurationPartitionAvailability

		/// <summary>
		/// Method tries to connect to a configuration partition by it's name.
		/// </summary>
		/// <returns>True if the configuration partition is available for connection.
		/// <br/> False if the partition is not found or not reachable, or a COM or Active Directory operation exception occurred.
		/// </returns>
		public static bool CheckConfigurationPartitionAvailability(this IDirectoryEntryFactory directoryEntryFactory, IComponentLogger logger)
		{
			try
			{
				var configurationPartition = directoryEntryFactory.GetConfigurationPartition();
				if (configurationPartition == null)
				{
					logger.WriteInformation("Can't find configuration partition.");
					return false;
				}

				// Reading the name from RootDSE does not show that the partition itself can be
				// bound, so the method also checks its LDAP path.
				if (!directoryEntryFactory.DoesDirectoryEntryExist(configurationPartition.ToLdapPath()))
				{
					logger.WriteInformation("Configuration partition does not exist.");
					return false;
				}

				return true;
			}
			catch (COMException exception)
			{
				// The failure is logged at information level and reported as false. Exceptions of
				// other types still propagate.
				logger.WriteInformation("An exception occurred when checking availability. " + exception.ConvertToString());
				return false;
			}
			catch (ActiveDirectoryOperationException exception)
			{
				logger.WriteInformation("An exception occurred when checking availability. " + exception.ConvertToString());
				return false;
			}
		}

		#endregion

		public static SecurityIdentifier[] GetGroupSids(this IDirectoryEntryFactory directoryEntryFactory, string groupName)
		{
			// The array holds one SID per group sharing the name, so it can be empty or hold
			// several.
			return directoryEntryFactory.GetGroupsFromAd(groupName).Select(group => group.SecurityIdentifier).ToArray();
		}

		/// <summary>
		/// Gets group distinguished name from Global Catalog. Will be exception if group name is ambitious.
		/// </summary>
		public static string GetGroupDistinguishedName(this IDirectoryEntryFactory directoryEntryFactory, string groupName)
		{
			var groupDistinguishedNames = directoryEntryFactory.GetGroupDistinguishedNameByCommonName(groupName);
			// Single throws InvalidOperationException when several groups match, and also when no
			// group does.
			return groupDistinguishedNames.Single();
		}

		/// <summary>
		/// Gets group distinguished name from Global Catalog
		/// </summary>
		public static string[] GetGroupDistinguishedNameByCommonName(this IDirectoryEntryFactory directoryEntryFactory, string groupName)
		{
			// Uses the same filter as GetGroupsFromAd but loads only distinguishedName, giving one
			// entry per matching group.
			return directoryEntryFactory.QueryInGlobalCatalog(
					$"(&(objectCategory=group)(objectClass=group)(cn={ActiveDirectoryHelper.EscapeLdapString(groupName)}))", new[] { "distinguishedName" })
					.Items.Select(item => item.GetStringAttribute("distinguishedName")).ToArray();
		}
	}
}
