/*
 * Publishes an event object under an event type value of T.
 */
namespace Enterprise.Common.Logging.Reactive
{
    public interface IReactiveEventPublisher<in T>
        where T : struct
    {
        void Publish(T eventType, object eventObject);
    }
}
