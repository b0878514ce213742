/*
 * Reactive-event logger that writes every event to the support-information log, whatever
 * isEventsCountLimited says.
 */
#region Using Directives


#endregion

namespace Enterprise.Common.Logging.Reactive
{
    public sealed class AlwaysLoggingReactiveEventsProductLogger : IReactiveEventsProductLogger
    {
        #region Constructor

        public AlwaysLoggingReactiveEventsProductLogger(ISupportInformationLogger logger)
        {
            _logger = logger;
        }

        #endregion

        #region Implementation of IReactiveEventsProductLogger

        public void LogReactiveEvent<T>(T eventType, string eventMessage = "", bool isEventsCountLimited = true) where T : struct
        {
            // E.g. type TestEvents, value Started and message "x" give "Reactive event
            // TestEvents::Started; message: x".
            _logger.Log(string.Format("Reactive event {0}::{1}; message: {2}", typeof(T).Name, eventType, eventMessage));
        }

        #endregion

        #region Data

        private readonly ISupportInformationLogger _logger;

        #endregion
    }
}
