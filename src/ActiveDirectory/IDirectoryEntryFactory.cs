namespace Enterprise.Common.ActiveDirectory
{
	/// <summary>
	/// Opens directory entries and runs searches in Active Directory.
	/// </summary>
	public interface IDirectoryEntryFactory
	{
		/// <summary>
		/// The entry at an ADsPath (<c>LDAP://&lt;dn&gt;</c>, <c>GC://&lt;GUID=…&gt;</c>, <c>LDAP://RootDSE</c>);
		/// a path that names no object fails with a COM error (object not found).
		/// </summary>
		IDirectoryEntry CreateDirectoryEntry(string path);

		/// <summary>
		/// Whether an entry exists at the ADsPath.
		/// </summary>
		bool DoesDirectoryEntryExist(string path);

		/// <summary>
		/// Searches the whole forest (global catalog) with the LDAP filter; each found object gives a dictionary
		/// of the asked attributes (an attribute the object lacks has no values).
		/// </summary>
		QueryResult QueryInGlobalCatalog(string filter, string[] attributes);

		/// <summary>
		/// Searches the partition of the given domain, as <paramref name="adPartitionResolver"/> resolves it, with the LDAP filter.
		/// </summary>
		QueryResult QueryInSpecifiedDomain(IActiveDirectoryPartitionResolver adPartitionResolver, string filter, string[] attributes, string domain);
	}
}
