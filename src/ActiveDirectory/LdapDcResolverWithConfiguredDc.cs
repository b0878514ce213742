/*
 * A resolver bound to a controller name supplied by the caller. An empty name leaves every path
 * unresolved.
 */
namespace Enterprise.Common.ActiveDirectory
{
	public sealed class LdapDcResolverWithConfiguredDc : LdapDcResolverWithDcInjection
	{
		public LdapDcResolverWithConfiguredDc(string domainController)
			: base(domainController)
		{
		}
	}
}
