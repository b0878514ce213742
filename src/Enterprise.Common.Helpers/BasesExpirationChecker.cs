using System;

namespace Enterprise.Common.Helpers
{
	/// <summary>
	/// Decides from the bases' issue date whether the bases are outdated.
	/// </summary>
	public sealed class BasesExpirationChecker
	{
		/// <summary>Anti-spam bases are updated many times a day: they are outdated one day after their issue.</summary>
		private static readonly TimeSpan AntispamBasesMaximumAge = TimeSpan.FromDays(1);

		/// <summary>Anti-virus bases are outdated one week after their issue.</summary>
		private static readonly TimeSpan AntivirusBasesMaximumAge = TimeSpan.FromDays(7);

		private readonly ICurrentTimeProvider _currentTimeProvider;
		private readonly TimeSpan _maximumAge;

		private BasesExpirationChecker(ICurrentTimeProvider currentTimeProvider, TimeSpan maximumAge)
		{
			_currentTimeProvider = currentTimeProvider;
			_maximumAge = maximumAge;
		}

		public bool AreBasesExpired(DateTime? basesIssueDateUtc)
		{
			return !basesIssueDateUtc.HasValue || _currentTimeProvider.GetCurrentUtcTime() - basesIssueDateUtc.Value > _maximumAge;
		}

		public static BasesExpirationChecker CreateAntispamBasesExpirationChecker(ICurrentTimeProvider currentTimeProvider)
		{
			return new BasesExpirationChecker(currentTimeProvider, AntispamBasesMaximumAge);
		}

		public static BasesExpirationChecker CreateAntivirusBasesExpirationChecker(ICurrentTimeProvider currentTimeProvider)
		{
			return new BasesExpirationChecker(currentTimeProvider, AntivirusBasesMaximumAge);
		}
	}
}
