/*
 * Chooses which of two domain controller resolvers handles path resolution. The configured
 * controller wins when it has a name and answers; otherwise a controller found by machine
 * discovery is refreshed and used. The choice is made in the constructor and again on each
 * SelectAvailableDomainController call. DcName and TryResolveDc delegate to whichever resolver is
 * current.
 */
using Enterprise.Common.Logging;

namespace Enterprise.Common.ActiveDirectory
{
	public sealed class LdapDcResolverAggregatorWithAvailabilitySelection : ILdapDcResolverWithAvailabilitySelector
	{
		private ILdapDcResolver _currentDcResolver;

		private readonly IComponentLogger _logger;
		private readonly ILdapDcResolver _configurableDcResolver;
		private readonly RefreshableLdapDcResolverWithCalculatedDc _calculatedDcResolver;

		public LdapDcResolverAggregatorWithAvailabilitySelection(
			ILdapDcResolver configurableDcResolver,
			RefreshableLdapDcResolverWithCalculatedDc calculatedDcResolver,
			IComponentLogger logger)
		{
			_calculatedDcResolver = calculatedDcResolver;
			_configurableDcResolver = configurableDcResolver;
			_logger = logger;

			// Selecting here ensures _currentDcResolver is set before any delegating call.
			SelectAvailableDomainController();
		}

		public string DcName => _currentDcResolver.DcName;

		public bool TryResolveDc(string path, out string pathWithResolvedDc)
		{
			return _currentDcResolver.TryResolveDc(path, out pathWithResolvedDc);
		}

		public void SelectAvailableDomainController(bool forceRediscovery = false)
		{
			var selectedResolver = SelectResolver(forceRediscovery);

			// A message is logged only when the resolver object changes. A refresh that gives the
			// calculated resolver a new controller keeps the same reference, so it is not logged.
			if (!ReferenceEquals(_currentDcResolver, selectedResolver))
			{
				_currentDcResolver = selectedResolver;
				_logger.WriteInformation("Ldap path resolver is using '" + _currentDcResolver.DcName + "' Domain Controller");
			}
		}

		private ILdapDcResolver SelectResolver(bool forceRediscovery)
		{
			if (!string.IsNullOrEmpty(_configurableDcResolver.DcName) && ActiveDirectoryHelper.IsDcAvailable(_configurableDcResolver, _logger))
			{
				return _configurableDcResolver;
			}

			// forceRediscovery affects only this refresh.
			_calculatedDcResolver.RefreshDc(forceRediscovery);

			return _calculatedDcResolver;
		}
	}
}
