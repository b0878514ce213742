/*
 * Component logger that sends each event both to a reactive tests logger and to the rate-limited
 * reactive events product logger, identified by the given component name.
 */
namespace Enterprise.Common.Logging.Reactive
{
    public sealed class ReactiveTestsUntypedComponentLogger<T> : IComponentIdAwareComponentLogger<T> where T : struct
    {
        private readonly IReactiveEventsProductLogger _productLogger;
        private readonly IComponentLogger<T> _reactiveTestsLogger;

        public ReactiveTestsUntypedComponentLogger(IReactiveEventsProductLogger productLogger, string componentName, IComponentLogger<T> reactiveTestsLogger)
        {
            ComponentId = componentName;
            _productLogger = productLogger;
            _reactiveTestsLogger = reactiveTestsLogger;
        }

        public string ComponentId { get; }

        public void Write(string eventMessage, T eventType)
        {
            // Typed events are count-limited by default in the product logger.
            _reactiveTestsLogger.Write(eventMessage, eventType);
            _productLogger.LogReactiveEvent(eventType, eventMessage);
        }

        public void Write(EventSeverity severity, string eventMessage)
        {
            // Only Verbose severity is count-limited here; messages of any other severity reach
            // the product logger without throttling.
            _productLogger.LogReactiveEvent(severity, eventMessage, severity == EventSeverity.Verbose);
            _reactiveTestsLogger.Write(severity, eventMessage);
        }
    }
}
