namespace Enterprise.Common.ActiveDirectory
{
	/// <summary>
	/// Finds the Active Directory partitions (domains) this machine can reach.
	/// </summary>
	public interface IActiveDirectoryPartitionResolver
	{
		bool IsActiveDirectoryAvailable { get; }
	}
}
