/*
 * Fixes its controller at construction by discovering a Global Catalog server, writable if
 * requested. A failed discovery leaves the name empty.
 */
using Enterprise.Common.Logging;

namespace Enterprise.Common.ActiveDirectory
{
	public class LdapDcResolverWithCalculatedDc : LdapDcResolverWithDcInjection
	{
		public LdapDcResolverWithCalculatedDc(
			IComponentLogger logger, bool writingRequired)
			: base(MachineDomainControllerProvider.CalculateDcNameWithDefaultEmptyResult(logger, false, true, writingRequired))
		{
		}
	}
}
