/*
 * Reactive event publisher whose Publish discards the event and its object.
 */
#region Using Directives

#endregion

namespace Enterprise.Common.Logging.Reactive
{
    public class EmptyReactiveEventPublisher<T> : IReactiveEventPublisher<T>
        where T : struct
    {
        #region Implementation of IReactiveEventPublisher

        public void Publish(T eventType, object eventObject)
        {
        }

        #endregion
    }
}
