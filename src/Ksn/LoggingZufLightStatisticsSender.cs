/*
 * Decorates another IZufLightStatisticsSender with event publishing. TrySend first delegates the
 * send, then publishes an event that depends on the failure kind. It publishes
 * StatisticsWasAllowedByConfiguration only when the inner sender returned true. The inner result
 * is returned unchanged.
 */
using Enterprise.Common.Logging.Reactive;
using Enterprise.Eka.Interfaces.ZufLight;

namespace Enterprise.Common.Ksn
{
    public sealed class LoggingZufLightStatisticsSender : IZufLightStatisticsSender
    {
        private readonly IZufLightStatisticsSender _zufLightStatisticsSender;
        private readonly IReactiveEventPublisher<ZufLightStatisticsEvents> _zufLightStatisticsEventPublisher;

        public LoggingZufLightStatisticsSender(IZufLightStatisticsSender zufLightStatisticsSender, IReactiveEventPublisher<ZufLightStatisticsEvents> zufLightStatisticsEventPublisher)
        {
            _zufLightStatisticsSender = zufLightStatisticsSender;
            _zufLightStatisticsEventPublisher = zufLightStatisticsEventPublisher;
        }

        public bool TrySend(ZufLightStatistics statistics)
        {
            // The send happens before any event is published, so a mapping exception below is
            // raised only after the inner sender has already run.
            var result = _zufLightStatisticsSender.TrySend(statistics);

            // Published whatever the result is, so a "...Sent" event marks an attempt and not a
            // delivery.
            _zufLightStatisticsEventPublisher.Publish(GetZufLightStatisticsEventByFailureKind(statistics.FailureKind), statistics);

            // For example, FK_HANG with a true result publishes HangStatisticsSent and then
            // StatisticsWasAllowedByConfiguration. With a false result it publishes only
            // HangStatisticsSent.
            if (result)
                _zufLightStatisticsEventPublisher.Publish(ZufLightStatisticsEvents.StatisticsWasAllowedByConfiguration, statistics);

            return result;
        }

        /// <summary>
        /// Each listed FailureKind maps to exactly one event. Any other value throws
        /// InvalidEnumValueException, so a new failure kind needs a case here before it can be sent
        /// through this class.
        /// </summary>
        private static ZufLightStatisticsEvents GetZufLightStatisticsEventByFailureKind(FailureKind failureKind)
        {
            switch (failureKind)
            {
                case FailureKind.FK_CRASH: return ZufLightStatisticsEvents.CrashStatisticsSent;
                case FailureKind.FK_HANG: return ZufLightStatisticsEvents.HangStatisticsSent;
                case FailureKind.FK_LONG_SHUTDOWN: return ZufLightStatisticsEvents.LongShutdownStatisticsSent;
                case FailureKind.FK_LONG_START: return ZufLightStatisticsEvents.LongStartStatisticsSent;
                case FailureKind.FK_MEMORYRES_LIMIT_EXCEEDED: return ZufLightStatisticsEvents.MemoryUsageLimitExceededStatisticsSent;
                case FailureKind.FK_ProductSettings: return ZufLightStatisticsEvents.ProductSettingsStatisticsSent;
                case FailureKind.FK_SQLCacheMode: return ZufLightStatisticsEvents.SqlCacheModeStatisticsSent;
                case FailureKind.FK_SQLIdleMode: return ZufLightStatisticsEvents.SqlIdleModStatisticsSent;
                case FailureKind.FK_VSAPI_INFO: return ZufLightStatisticsEvents.VsapiInfoStatisticsSent;
                default: throw new InvalidEnumValueException(failureKind);
            }
        }
    }
}
