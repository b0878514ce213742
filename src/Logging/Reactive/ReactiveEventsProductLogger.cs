/*
 * Logs reactive events to a support logger while limiting how many events of each enum type reach
 * it. Each enum type gets its own EventDescriptor, created on first use in a synchronized
 * dictionary and wrapping a leaky bucket. Events are dropped while the bucket reports overflow,
 * and the first event accepted afterwards carries the number dropped. Verbose mode or an unlimited
 * call bypasses the bucket entirely.
 */
using System;
using Enterprise.Common.Threading.SynchronizedCollections;

namespace Enterprise.Common.Logging.Reactive
{
    public class ReactiveEventsProductLogger : IReactiveEventsProductLogger
    {
        private readonly ISupportInformationLogger _logger;
        private readonly ICurrentTimeProvider _currentTimeProvider;
        /// <summary>
        /// Invoked on every call, so verbose mode can change at run time.
        /// </summary>
        private readonly Func<bool> _isVerboseLoggingEnabled;

        public ReactiveEventsProductLogger(IComponentLogger logger)
            : this(new SupportInformationLoggerAdapter(logger))
        {
        }

        /// <summary>
        /// Passes Functions.GetFalse as the verbose check and keeps the default bucket size of 100
        /// and leakage of 60 items per hour.
        /// </summary>
        public ReactiveEventsProductLogger(ISupportInformationLogger logger)
            : this(logger, new CurrentTimeProvider(), Functions.GetFalse)
        {
        }

        private readonly int _bucketSize;
        private readonly int _leakageSpeedInItemsPerHour;
        private readonly bool _shouldLogRtEventsOnProd;

        /// <summary>
        /// Keyed by the enum type, not the value, so all values of one enum share a bucket and a
        /// skip count.
        /// </summary>
        private readonly SynchronizedDictionary<Type, EventDescriptor> _events = new SynchronizedDictionary<Type, EventDescriptor>();

        public ReactiveEventsProductLogger(ISupportInformationLogger logger, ICurrentTimeProvider currentTimeProvider, Func<bool> isVerboseLoggingEnabled, int bucketSize = 100, int leakageSpeedInItemsPerHour = 60, bool shouldLogRtEventsOnProd = true)
        {
            _logger = logger;
            _currentTimeProvider = currentTimeProvider;
            _bucketSize = bucketSize;
            _leakageSpeedInItemsPerHour = leakageSpeedInItemsPerHour;
            _shouldLogRtEventsOnProd = shouldLogRtEventsOnProd;
            _isVerboseLoggingEnabled = isVerboseLoggingEnabled;
        }

        /// <param name="eventType">events type, will be used a prefix key</param>
        /// <param name="eventMessage">some additional message string, can be empty</param>
        /// <param name="isEventsCountLimited">true if you ant to check events per hours for particular event</param>
        public void LogReactiveEvent<T>(T eventType, string eventMessage = "", bool isEventsCountLimited = true) where T : struct
        {
            // Example: EventSeverity.Error with message x gives "Reactive event
            // EventSeverity::Error; message: x".
            var eventDescription = $"Reactive event {typeof(T).Name}::{eventType}; message: {eventMessage}";

            if (_isVerboseLoggingEnabled() || !isEventsCountLimited)
            {
                _logger.Log(eventDescription);
                return;
            }
            
            // With this flag off, only verbose or unlimited events are written; limited ones are
            // dropped without being counted as skipped.
            if (!_shouldLogRtEventsOnProd)
                return;

            var checkResult = _events.GetOrCreateValue(typeof(T), () => new EventDescriptor(_currentTimeProvider, _bucketSize, _leakageSpeedInItemsPerHour)).CheckEvent();
            if (!checkResult.EventCanBeLogged)
                return;

            // Example: if five events were dropped while the bucket was overflown, the next
            // accepted one ends with "; 5 events were skipped".
            if (checkResult.SkippedEventsCount > 0)
                eventDescription += $"; {checkResult.SkippedEventsCount} events were skipped";

            _logger.Log(eventDescription);
        }

        /// <summary>
        /// Rate state for one enum type; the lock makes the bucket registration and the changes to
        /// the skip counter happen together.
        /// </summary>
        private class EventDescriptor
        {
            private readonly LeakyBucket _leakyBucket;
            private int _skippedItems;
            private bool _isOverflown;
            private readonly object _syncRoot = new object();

            public EventDescriptor(ICurrentTimeProvider currentTimeProvider, int bucketSize, int leakageSpeedInItemsPerHour)
            {
                _leakyBucket = new LeakyBucket(currentTimeProvider, bucketSize, leakageSpeedInItemsPerHour, TimeSpan.FromHours(1));
            }

            public EventCheckResult CheckEvent()
            {
                lock (_syncRoot)
                {
                    // The bucket is consulted on every check, whether or not the event ends up
                    // logged.
                    if (_leakyBucket.RegisterItemEndGetIfOverflown())
                    {
                        _isOverflown = true;
                        _skippedItems++;
                        return new EventCheckResult(false, 0);
                    }

                    // First accepted event after an overflow: the skip count is reported and
                    // reset, so it is reported only once.
                    if (_isOverflown)
                    {
                        _isOverflown = false;
                        var messagesToReport = _skippedItems;
                        _skippedItems = 0;
                        return new EventCheckResult(true, messagesToReport);
                    }

                    return new EventCheckResult(true, 0);
                }
            }
        }

        private class EventCheckResult
        {
            public EventCheckResult(bool eventCanBeLogged, int skippedEventsCount)
            {
                EventCanBeLogged = eventCanBeLogged;
                SkippedEventsCount = skippedEventsCount;
            }

            public bool EventCanBeLogged { get; }
            public int SkippedEventsCount { get; }
        }
    }
}
