// Stand-in for an Active Directory server (its domain controllers and global catalog), which this machine lacks.
// It holds entries with attributes in memory, finds them by the ADsPaths the library builds (GC://<GUID=…>, LDAP://<dn>,
// LDAP://RootDSE, with or without a server) and searches them with the LDAP filters the library builds ((a=b), a=b, (&…)).
// A path it does not hold fails as a directory does: a DirectoryServicesCOMException with the object-not-found code
// 0x80072030; while it is "unavailable", and for a domain it does not know, calls fail with "server is not operational" 0x8007203A.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Enterprise.Common.ActiveDirectory;

namespace ActiveDirectoryStub
{
	public sealed class InMemoryDirectory : IDirectoryEntryFactory, IActiveDirectoryPartitionResolver
	{
		private static readonly Regex PathPattern = new Regex(@"^(LDAP|GC)://([^=/<]+/)?(?'target'.+)$", RegexOptions.IgnoreCase);
		private static readonly Regex GuidTarget = new Regex(@"^<GUID=(?'guid'[^>]+)>$", RegexOptions.IgnoreCase);

		private readonly List<InMemoryDirectoryEntry> _entries = new List<InMemoryDirectoryEntry>();
		private readonly Dictionary<string, string> _domainPartitions = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// The entry of LDAP://RootDSE (configurationNamingContext and the like).
		/// </summary>
		public InMemoryDirectoryEntry RootDse { get; } = new InMemoryDirectoryEntry();

		public bool IsActiveDirectoryAvailable { get; set; } = true;

		/// <summary>
		/// Adds an object with its distinguishedName and a new objectGUID; further attributes go on with <see cref="InMemoryDirectoryEntry.With"/>.
		/// </summary>
		public InMemoryDirectoryEntry Add(string distinguishedName)
		{
			var entry = new InMemoryDirectoryEntry()
				.With("distinguishedName", distinguishedName)
				.With("objectGUID", Guid.NewGuid().ToByteArray());
			_entries.Add(entry);
			return entry;
		}

		/// <summary>
		/// Makes a domain name (DNS or NetBIOS) known, with the distinguished name of its partition ("DC=corp,DC=example").
		/// </summary>
		public void AddDomain(string domain, string partitionDistinguishedName)
		{
			_domainPartitions[domain] = partitionDistinguishedName;
		}

		public IDirectoryEntry CreateDirectoryEntry(string path)
		{
			return new InMemoryDirectoryEntryView(Find(path) ?? throw DirectoryErrors.ObjectNotFound(path));
		}

		public bool DoesDirectoryEntryExist(string path)
		{
			return Find(path) != null;
		}

		public QueryResult QueryInGlobalCatalog(string filter, string[] attributes)
		{
			CheckAvailable("global catalog");
			return Query(_entries, filter, attributes);
		}

		public QueryResult QueryInSpecifiedDomain(IActiveDirectoryPartitionResolver adPartitionResolver, string filter, string[] attributes, string domain)
		{
			if (!adPartitionResolver.IsActiveDirectoryAvailable || !_domainPartitions.TryGetValue(domain, out var partition))
			{
				throw DirectoryErrors.ServerIsNotOperational(domain);
			}

			CheckAvailable(domain);
			return Query(_entries.Where(entry => IsInPartition(entry.DistinguishedName, partition)), filter, attributes);
		}

		private static QueryResult Query(IEnumerable<InMemoryDirectoryEntry> entries, string filter, string[] attributes)
		{
			var matches = LdapFilter.Parse(filter);

			return new QueryResult(entries
				.Where(matches)
				.Select(entry => attributes.ToDictionary(
					attribute => attribute,
					attribute => entry.GetValues(attribute).Select(value => new AdPropertyValue(value)).ToArray(),
					StringComparer.OrdinalIgnoreCase))
				.ToArray());
		}

		private static bool IsInPartition(string distinguishedName, string partition)
		{
			return distinguishedName.Equals(partition, StringComparison.OrdinalIgnoreCase)
				|| distinguishedName.EndsWith("," + partition, StringComparison.OrdinalIgnoreCase);
		}

		private InMemoryDirectoryEntry Find(string path)
		{
			CheckAvailable(path);

			var match = PathPattern.Match(path);
			if (!match.Success)
			{
				return null;
			}

			var target = match.Groups["target"].Value;
			if (target.Equals("RootDSE", StringComparison.OrdinalIgnoreCase))
			{
				return RootDse;
			}

			var guidMatch = GuidTarget.Match(target);
			if (guidMatch.Success)
			{
				var guid = Guid.Parse(guidMatch.Groups["guid"].Value);
				return _entries.FirstOrDefault(entry => entry.ObjectGuid == guid);
			}

			var distinguishedName = target.Replace(@"\/", "/");
			return _entries.FirstOrDefault(entry => entry.DistinguishedName.Equals(distinguishedName, StringComparison.OrdinalIgnoreCase));
		}

		private void CheckAvailable(string target)
		{
			if (!IsActiveDirectoryAvailable)
			{
				throw DirectoryErrors.ServerIsNotOperational(target);
			}
		}
	}
}
