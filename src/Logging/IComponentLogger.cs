/*
 * Component loggers: a base write by severity, a variant taking an event type value, and one that
 * also exposes its component id.
 */
namespace Enterprise.Common.Logging
{
    public interface IComponentLogger
    {
        void Write(EventSeverity severity, string eventMessage);
    }

    public interface IComponentLogger<in TEventType> : IComponentLogger
        where TEventType : struct
    {
        void Write(string eventMessage, TEventType eventType);
    }

    public interface IComponentIdAwareComponentLogger<in TEventType> : IComponentLogger<TEventType>
        where TEventType : struct
    {
        string ComponentId { get; }
    }
}
