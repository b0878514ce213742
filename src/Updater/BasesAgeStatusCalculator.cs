/*
 * Classifies antispam or antivirus bases as up to date, outdated or failed to update from their
 * UTC issue date, and measures their age. A static factory picks the expiration checker for the
 * kind of base and gives it the same time provider, so the age and the expiry decision are judged
 * against one clock.
 */
using System;
using Enterprise.Common.Helpers;
using Enterprise.Common.Utilities;

namespace Enterprise.Common.Updater
{
    /// <summary>
    /// Calculator that verifies update status version for antispam / antivirus bases (is outdated/not). 
    /// </summary>
    public sealed class BasesAgeStatusCalculator : IBasesAgeStatusCalculator
    {
        private readonly ICurrentTimeProvider _currentTimeProvider;
        private readonly BasesExpirationChecker _basesExpirationChecker;

        /// <summary>
        /// Private, so instances come only from the two factory methods below.
        /// </summary>
        private BasesAgeStatusCalculator(ICurrentTimeProvider currentTimeProvider, BasesExpirationChecker basesExpirationChecker)
        {
            _currentTimeProvider = currentTimeProvider;
            _basesExpirationChecker = basesExpirationChecker;
        }

        public BasesAgeStatus GetBasesAgeStatus(DateTime? basesIssueDateUtc)
        {
            if (!basesIssueDateUtc.HasValue)
            {
                return BasesAgeStatus.UpdateError;
            }

            return _basesExpirationChecker.AreBasesExpired(basesIssueDateUtc) ? BasesAgeStatus.Outdated : BasesAgeStatus.UpToDate;
        }

        public TimeSpan GetDatabaseAge(DateTime? baseIssueDateUtc)
        {
            // A missing issue date yields TimeSpan.MaxValue, so it ranks as older than any real
            // age; otherwise the age is now minus issue, e.g. bases issued 90 minutes ago give
            // 01:30:00.
            return baseIssueDateUtc == null ? TimeSpan.MaxValue : _currentTimeProvider.GetCurrentUtcTime().Subtract(baseIssueDateUtc.Value);
        }

        public static BasesAgeStatusCalculator CreateAntispamBasesAgeCalculator(ICurrentTimeProvider currentTimeProvider)
        {
            return new BasesAgeStatusCalculator(currentTimeProvider, BasesExpirationChecker.CreateAntispamBasesExpirationChecker(currentTimeProvider));
        }

        public static BasesAgeStatusCalculator CreateAntivirusBasesAgeCalculator(ICurrentTimeProvider currentTimeProvider)
        {
            return new BasesAgeStatusCalculator(currentTimeProvider, BasesExpirationChecker.CreateAntivirusBasesExpirationChecker(currentTimeProvider));
        }
    }
}
