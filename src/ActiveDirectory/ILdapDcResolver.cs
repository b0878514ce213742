namespace Enterprise.Common.ActiveDirectory
{
	/// <summary>
	/// Puts a domain controller into ADsPaths that name no server.
	/// </summary>
	public interface ILdapDcResolver
	{
		/// <summary>
		/// The domain controller, or empty when there is none.
		/// </summary>
		string DcName { get; }

		bool TryResolveDc(string path, out string pathWithResolvedDc);
	}
}
