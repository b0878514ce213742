using Enterprise.Common.Logging;

namespace Enterprise.Common.ActiveDirectory
{
	/// <summary>
	/// The domain controller that Windows finds for this machine (DsGetDcName), found again on <see cref="RefreshDc"/>.
	/// </summary>
	public sealed class RefreshableLdapDcResolverWithCalculatedDc : LdapDcResolverWithCalculatedDc
	{
		private readonly IComponentLogger _logger;
		private readonly bool _writingRequired;

		public RefreshableLdapDcResolverWithCalculatedDc(IComponentLogger logger, bool writingRequired)
			: base(logger, writingRequired)
		{
			_logger = logger;
			_writingRequired = writingRequired;
		}

		public void RefreshDc(bool forceRediscovery)
		{
			DcName = MachineDomainControllerProvider.CalculateDcNameWithDefaultEmptyResult(_logger, forceRediscovery, true, _writingRequired);
		}
	}
}
