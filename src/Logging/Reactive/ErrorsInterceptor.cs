/*
 * Logger decorator that turns Error and Critical writes into reactive Error events raised through
 * the event riser, then writes every message to the wrapped logger.
 */
namespace Enterprise.Common.Logging.Reactive
{
    public sealed class ErrorsInterceptor : ILogger
    {
        #region Constructor

        public ErrorsInterceptor(ILogger wrappedLogger, IEventRiser eventRiser)
        {
            _wrappedLogger = wrappedLogger;
            _eventRiser = eventRiser;
        }

        #endregion

        #region Implementation of ILogger

        public void Write(string message, Logging.EventSeverity eventType, string category, int eventId)
        {
            if (eventType == Logging.EventSeverity.Critical || eventType == Logging.EventSeverity.Error)
            {
                // Messages containing the full name of RemoteCallHandlingStoppedException are
                // still logged but raise no event.
                if (!message.Contains(typeof (Remoting.RemoteCallHandlingStoppedException).FullName))
                {
                    // The log category becomes the descriptor; since the event is raised before
                    // the write, an exception from the riser keeps the message from reaching the
                    // wrapped logger.
                    _eventRiser.RiseEvent(new ReactiveTestsEvent(new ReactiveTestsEventDescriptor(category, EventSeverity.Error.ToString()), EventSeverity.Error, message));
                }
            }

            _wrappedLogger.Write(message, eventType, category, eventId);
        }
        #endregion

        #region Data

        private readonly ILogger _wrappedLogger;
        private readonly IEventRiser _eventRiser;

        #endregion
    }
}
