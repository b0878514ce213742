/*
 * Pairs an event to wait for with an optional component name; WaitAnyEvent turns each pair into a
 * descriptor.
 */
#region Using Directives


#endregion

namespace Enterprise.Common.Logging.Reactive
{
    public class EventToWait
    {
        public EventToWait(object @event, string componentName = null)
        {
            Event = @event;
            ComponentName = componentName;
        }

        public object Event { get; }

        public string ComponentName { get; }

    }
}
