/*
 * Adapts an untyped component logger to the typed event-logger interface: typed events are written
 * at the severity fixed in the constructor, prefixed with the event type, while severity-based
 * writes pass straight through.
 */
#region Using Directives

#endregion


namespace Enterprise.Common.Logging
{
    public class ComponentLoggerUntypedWrapper<T> : IComponentIdAwareComponentLogger<T>
        where T: struct
    {
        private readonly IComponentLogger _wrappedLogger;
        private readonly EventSeverity _eventSeverity;


        #region Constructor

        public ComponentLoggerUntypedWrapper(IComponentLogger wrappedLogger, EventSeverity eventSeverity)
        {
            _wrappedLogger = wrappedLogger;
            _eventSeverity = eventSeverity;

            // ComponentId starts as an empty string, not null, and is settable afterwards.
            ComponentId = string.Empty;
        }

        #endregion

        #region Properties

        public string ComponentId { get; set; }

        #endregion
                                
        #region Implementation of IComponentLogger<in TEventType>

        public virtual void Write(string eventMessage, T eventType)
        {
            // E.g. event Started with message "ok" is written as "Started: ok" at the
            // constructor's severity.
            _wrappedLogger.Write(_eventSeverity, string.Format("{0}: {1}", eventType, eventMessage));
        }

        public virtual void Write(EventSeverity severity, string eventMessage)
        {
            _wrappedLogger.Write(severity, eventMessage);
        }

        #endregion
    }
}
