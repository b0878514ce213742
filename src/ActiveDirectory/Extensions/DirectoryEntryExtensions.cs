using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Enterprise.Common.ActiveDirectory
{
	public static class DirectoryEntryExtensions
	{
		/// <summary>
		/// 0x8000500D, E_ADS_PROPERTY_NOT_FOUND: "The directory property cannot be found in the cache."
		/// </summary>
		private const int PropertyNotFoundErrorCode = unchecked((int)0x8000500D);

		private static readonly Regex DistinguishedNameSeparator = new Regex(@"(?<!\\),", RegexOptions.Compiled);

		/// <summary>
		/// "domain\name": the DNS domain of the entry (from the DC= parts of its distinguished name)
		/// and its displayName, or its cn when it has no display name.
		/// </summary>
		public static string GetDisplayName(this IDirectoryEntry directoryEntry)
		{
			var name = (directoryEntry.Properties["displayName"].Value ?? directoryEntry.Properties["cn"].Value)?.GetString();
			var domain = DistinguishedNameSeparator
				.Split(directoryEntry.GetMandatoryPropertyValue("distinguishedName").GetString())
				.Select(part => part.Trim())
				.Where(part => part.StartsWith("DC=", StringComparison.OrdinalIgnoreCase))
				.Select(part => part.Substring("DC=".Length))
				.ToArray();

			return domain.Length == 0 ? name : string.Join(".", domain) + @"\" + name;
		}

		/// <summary>
		/// The value of the attribute; a <see cref="COMException"/> with E_ADS_PROPERTY_NOT_FOUND when the entry has none, as ADSI gives.
		/// </summary>
		public static AdPropertyValue GetMandatoryPropertyValue(this IDirectoryEntry directoryEntry, string propertyName)
		{
			var value = directoryEntry.Properties.Contains(propertyName) ? directoryEntry.Properties[propertyName].Value : null;
			if (value == null)
			{
				throw new COMException($"The directory property '{propertyName}' cannot be found in the cache.", PropertyNotFoundErrorCode);
			}

			return value;
		}

		/// <summary>
		/// The LDAP ADsPath of a distinguished name: "LDAP://" and the name, its '/' escaped as ADsPaths need.
		/// </summary>
		public static string ToLdapPath(this string distinguishedName)
		{
			return "LDAP://" + distinguishedName.Replace("/", @"\/");
		}
	}
}
