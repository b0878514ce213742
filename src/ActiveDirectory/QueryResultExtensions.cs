using System.Collections.Generic;
using System.Linq;

namespace Enterprise.Common.ActiveDirectory
{
	public static class QueryResultExtensions
	{
		/// <summary>
		/// The attributes that <see cref="GetActiveDirectoryObject"/> reads.
		/// </summary>
		public static readonly string[] ActiveDirectoryObjectAttributes = { "objectGUID", "distinguishedName", "objectSid" };

		public static ActiveDirectoryObject GetActiveDirectoryObject(this IDictionary<string, AdPropertyValue[]> queryResultItem)
		{
			return new ActiveDirectoryObject(
				queryResultItem["objectGUID"].Single().GetGuid(),
				queryResultItem.GetStringAttribute("distinguishedName"),
				queryResultItem["objectSid"].Single().GetSecurityIdentifier());
		}

		/// <summary>
		/// The single value of the attribute as a string, or null when the object has no value of it.
		/// </summary>
		[return: NullIsOk]
		public static string GetStringAttribute(this IDictionary<string, AdPropertyValue[]> queryResultItem, string attributeName)
		{
			return queryResultItem[attributeName].SingleOrDefault()?.GetString();
		}
	}
}
