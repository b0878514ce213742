namespace Enterprise.Common.ActiveDirectory
{
	/// <summary>
	/// A DC resolver that picks, among the domain controllers it knows, one that answers.
	/// </summary>
	public interface ILdapDcResolverWithAvailabilitySelector : ILdapDcResolver
	{
		void SelectAvailableDomainController(bool forceRediscovery = false);
	}
}
